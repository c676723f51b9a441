#pragma warning disable 1591

public partial class VipUser_YX_ShopBasis {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.Image Image1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList3;

    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton bannerradio1;

    protected global::System.Web.UI.HtmlControls.HtmlInputRadioButton bannerradio2;

    protected global::System.Web.UI.WebControls.TextBox Xiangmu;

    protected global::System.Web.UI.WebControls.Image img1;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;

    protected global::System.Web.UI.HtmlControls.HtmlInputText zpwz;

    protected global::System.Web.UI.HtmlControls.HtmlInputText lxfs;

    protected global::System.Web.UI.HtmlControls.HtmlInputText xcy;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea content2;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea content;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.FileUpload file;

    protected global::System.Web.UI.WebControls.TextBox shopusername;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.WebControls.Panel Panel5;

    protected global::System.Web.UI.WebControls.Panel Panel6;

    protected global::System.Web.UI.WebControls.Panel Panel7;

    protected global::System.Web.UI.WebControls.Panel Panel8;

    protected global::System.Web.UI.WebControls.DataList DataList1;

    protected global::System.Web.UI.WebControls.DataList DataList2;

    protected global::System.Web.UI.WebControls.DataList DataList3;

    protected global::System.Web.UI.WebControls.DataList DataList4;

    protected global::Standny.WebControls.WebPager WebPager1;

    protected global::Standny.WebControls.WebPager WebPager2;

    protected global::Standny.WebControls.WebPager WebPager3;
}

#pragma warning restore 1591
