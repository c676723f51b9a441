#pragma warning disable 1591

public partial class YX_labe_Yx_labeadd {

    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

    protected global::System.Web.UI.WebControls.TextBox Name;

    protected global::System.Web.UI.WebControls.TextBox value;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
}

#pragma warning restore 1591
