#pragma warning disable 1591

public partial class YX_labe_Yx_labewrite {

    protected global::System.Web.UI.WebControls.DropDownList DropDown_name;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

    protected global::System.Web.UI.WebControls.Button Button1;
}

#pragma warning restore 1591
