#pragma warning disable 1591

public partial class Admin_YX_labe_Yx_edit {

    protected global::System.Web.UI.WebControls.DropDownList DropDown_name;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.Button But_xg;

    protected global::System.Web.UI.WebControls.DataGrid DataG;
}

#pragma warning restore 1591
