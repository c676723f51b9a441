#pragma warning disable 1591

public partial class Admin_YX_Product_Edit_Num {

    protected global::System.Web.UI.WebControls.TextBox Edit_Num;
}

#pragma warning restore 1591
