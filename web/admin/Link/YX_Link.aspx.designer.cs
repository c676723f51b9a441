#pragma warning disable 1591

public partial class Admin_YX_Link {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.HyperLink start;

    protected global::System.Web.UI.WebControls.HyperLink prev;

    protected global::System.Web.UI.WebControls.HyperLink next;

    protected global::System.Web.UI.WebControls.HyperLink max;

    protected global::System.Web.UI.WebControls.DropDownList iPage;

    protected global::System.Web.UI.WebControls.HiddenField HiddenField1;

    protected global::System.Web.UI.WebControls.TextBox YX_fcname;

    protected global::System.Web.UI.WebControls.TextBox YX_fcurl;

    protected global::System.Web.UI.WebControls.TextBox imgUrl;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton1;

    protected global::System.Web.UI.WebControls.RadioButton RadioButton2;

    protected global::System.Web.UI.WebControls.CheckBox tj;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;
}

#pragma warning restore 1591
