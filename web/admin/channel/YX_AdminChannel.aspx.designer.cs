#pragma warning disable 1591

public partial class Admin_channel_YX_AdminChannel {

    protected global::System.Web.UI.WebControls.DataGrid dg1;
}

#pragma warning restore 1591
