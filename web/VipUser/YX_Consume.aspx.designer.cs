#pragma warning disable 1591

public partial class VipUser_YX_Consume {

    protected global::System.Web.UI.WebControls.Panel p1;

    protected global::System.Web.UI.WebControls.Panel p2;

    protected global::System.Web.UI.WebControls.Panel p3;

    protected global::System.Web.UI.WebControls.Panel p4;

    protected global::System.Web.UI.WebControls.Label Label_type;

    protected global::System.Web.UI.WebControls.Label Label_money;
}

#pragma warning restore 1591
