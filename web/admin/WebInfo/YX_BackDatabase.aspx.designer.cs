#pragma warning disable 1591

public partial class Admin_WebInfo_YX_BackDatabase {

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.TextBox TextBox5;
}

#pragma warning restore 1591
