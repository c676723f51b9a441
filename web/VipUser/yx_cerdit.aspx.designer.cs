#pragma warning disable 1591

public partial class VipUser_yx_cerdit {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.DataGrid DataG;
}

#pragma warning restore 1591
