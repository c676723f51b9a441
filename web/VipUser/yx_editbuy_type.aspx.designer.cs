#pragma warning disable 1591

public partial class VipUser_yx_editbuy_type {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.HiddenField yx_id;

    protected global::System.Web.UI.WebControls.Label Error;

    protected global::System.Web.UI.WebControls.Panel selectype;

    protected global::System.Web.UI.WebControls.Panel insertpro;

    protected global::System.Web.UI.WebControls.TextBox sTitle;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea content;

    protected global::System.Web.UI.WebControls.TextBox dwNum;

    protected global::System.Web.UI.HtmlControls.HtmlInputText dwPrice_bin;

    protected global::System.Web.UI.WebControls.Image Image2;

    protected global::System.Web.UI.WebControls.Label classroot;

    protected global::System.Web.UI.WebControls.HiddenField yx_classid;

    protected global::System.Web.UI.WebControls.Panel pp;

    protected global::System.Web.UI.WebControls.Panel sx;

    protected global::System.Web.UI.WebControls.Panel panel3;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink2;

    protected global::System.Web.UI.WebControls.FileUpload photo;

    protected global::System.Web.UI.WebControls.RadioButtonList cNewType;

    protected global::System.Web.UI.WebControls.DropDownList dwValidDuration;
}

#pragma warning restore 1591
