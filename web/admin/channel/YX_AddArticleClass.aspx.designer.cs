#pragma warning disable 1591

public partial class Admin_channel_YX_AddArticleClass {

    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.TextBox ClassName;

    protected global::System.Web.UI.WebControls.TextBox Keys_Words;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
}

#pragma warning restore 1591
