#pragma warning disable 1591

public partial class YX_AddMaster {

    protected global::System.Web.UI.WebControls.Panel P1;

    protected global::System.Web.UI.WebControls.Panel P2;

    protected global::System.Web.UI.WebControls.TextBox YX_Manage;

    protected global::System.Web.UI.WebControls.TextBox YX_Pwd;

    protected global::System.Web.UI.WebControls.TextBox Tb1;

    protected global::System.Web.UI.WebControls.TextBox tb2;

    protected global::System.Web.UI.WebControls.TextBox tb3;
}

#pragma warning restore 1591
