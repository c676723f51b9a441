#pragma warning disable 1591

public partial class Admin_Link_tsmng {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.HyperLink start;

    protected global::System.Web.UI.WebControls.HyperLink prev;

    protected global::System.Web.UI.WebControls.HyperLink next;

    protected global::System.Web.UI.WebControls.HyperLink max;

    protected global::System.Web.UI.WebControls.DropDownList iPage;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.DataGrid dg2;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

    protected global::System.Web.UI.WebControls.TextBox sj;

    protected global::System.Web.UI.HtmlControls.HtmlSelect sclass;

    protected global::System.Web.UI.WebControls.TextBox sj1;

    protected global::System.Web.UI.HtmlControls.HtmlSelect sclass1;
}

#pragma warning restore 1591
