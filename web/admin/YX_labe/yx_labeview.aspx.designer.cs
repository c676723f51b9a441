#pragma warning disable 1591

public partial class Admin_YX_labe_yx_labeview {

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.DataGrid DataGrid1;

    protected global::System.Web.UI.HtmlControls.HtmlSelect lclass;

    protected global::System.Web.UI.HtmlControls.HtmlSelect sclass;

    protected global::System.Web.UI.WebControls.TextBox sj;
}

#pragma warning restore 1591
