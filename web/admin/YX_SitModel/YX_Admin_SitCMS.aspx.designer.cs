#pragma warning disable 1591

public partial class Admin_YX_SitModel_YX_Admin_SitCMS {

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList2;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox4;

    protected global::System.Web.UI.WebControls.TextBox TextBox5;

    protected global::System.Web.UI.WebControls.DataGrid dg1;
}

#pragma warning restore 1591
