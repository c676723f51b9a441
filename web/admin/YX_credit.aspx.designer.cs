#pragma warning disable 1591

public partial class Admin_YX_credit {

    protected global::System.Web.UI.WebControls.DataGrid DataG;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.Image Image2;

    protected global::System.Web.UI.WebControls.FileUpload photo;

    protected global::System.Web.UI.WebControls.Button But_xg;

    protected global::System.Web.UI.WebControls.Button But_sc;
}

#pragma warning restore 1591
