#pragma warning disable 1591

public partial class VipUser_yx_cerditedit {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.DataGrid DataG;

    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;
}

#pragma warning restore 1591
