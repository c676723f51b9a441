#pragma warning disable 1591

public partial class Admin_Statistics_YX_ProSale {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.HyperLink start;

    protected global::System.Web.UI.WebControls.HyperLink prev;

    protected global::System.Web.UI.WebControls.HyperLink next;

    protected global::System.Web.UI.WebControls.HyperLink max;

    protected global::System.Web.UI.WebControls.DropDownList iPage;

    protected global::System.Web.UI.WebControls.DataGrid dg1;
}

#pragma warning restore 1591
