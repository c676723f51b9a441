#pragma warning disable 1591

public partial class Admin_YX_labe_yx_labeupdat {

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.TextBox TextBox4;
}

#pragma warning restore 1591
