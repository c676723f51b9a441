#pragma warning disable 1591

public partial class VipUser_YX_sell_type {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.DropDownList ddl;

    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;

    protected global::System.Web.UI.WebControls.Label Error;

    protected global::System.Web.UI.WebControls.Image Image1;

    protected global::System.Web.UI.WebControls.Panel aprice;

    protected global::System.Web.UI.WebControls.HiddenField yx_gmfs;

    protected global::System.Web.UI.WebControls.TextBox dwNum;

    protected global::System.Web.UI.WebControls.Panel Auction;

    protected global::System.Web.UI.WebControls.HiddenField yx_classid;

    protected global::System.Web.UI.WebControls.Label classroot;

    protected global::VipUser_shopclass Shopclass1;

    protected global::System.Web.UI.WebControls.Panel selectype;

    protected global::System.Web.UI.WebControls.Panel insertpro;

    protected global::System.Web.UI.WebControls.Panel pp;

    protected global::System.Web.UI.WebControls.Panel sx;

    protected global::System.Web.UI.WebControls.Panel panel3;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink2;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;

    protected global::System.Web.UI.WebControls.FileUpload photo;
}

#pragma warning restore 1591
