#pragma warning disable 1591

public partial class VipUser_Default_vip {

    protected global::VipUser_Top_vip top_vip1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.Label Label3;

    protected global::System.Web.UI.WebControls.Label Label4;

    protected global::System.Web.UI.WebControls.Label Label5;

    protected global::System.Web.UI.WebControls.Label Label6;

    protected global::System.Web.UI.WebControls.Label Label7;

    protected global::System.Web.UI.WebControls.Label Label8;

    protected global::System.Web.UI.WebControls.Label Label9;

    protected global::System.Web.UI.WebControls.Label Label10;

    protected global::System.Web.UI.WebControls.Label Label11;

    protected global::System.Web.UI.WebControls.Label Label12;

    protected global::System.Web.UI.WebControls.Label Label13;

    protected global::System.Web.UI.WebControls.Label Label14;
}

#pragma warning restore 1591
