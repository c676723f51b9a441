#pragma warning disable 1591

public partial class Admin_YX_shop_YX_ShopGrade {

    protected global::System.Web.UI.WebControls.RadioButtonList rblShopGrade;
}

#pragma warning restore 1591
