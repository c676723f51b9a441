#pragma warning disable 1591

public partial class Admin_Messages_Yx_SendVip {

    protected global::System.Web.UI.WebControls.DropDownList username;

    protected global::System.Web.UI.WebControls.RadioButtonList kind;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.TextBox title1;

    protected global::System.Web.UI.WebControls.TextBox content1;

    protected global::System.Web.UI.WebControls.TextBox title2;

    protected global::System.Web.UI.WebControls.TextBox content2;
}

#pragma warning restore 1591
