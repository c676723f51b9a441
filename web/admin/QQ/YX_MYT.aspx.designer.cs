#pragma warning disable 1591

public partial class Admin_QQ_YX_MYT {

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.GridView GridView1;
}

#pragma warning restore 1591
