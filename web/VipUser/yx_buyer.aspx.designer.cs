#pragma warning disable 1591

public partial class VipUser_yx_buyer {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::Standny.WebControls.WebPager WebPager1;
}

#pragma warning restore 1591
