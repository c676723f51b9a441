#pragma warning disable 1591

public partial class Admin_YX_Product_YX_Upfile {

    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}

#pragma warning restore 1591
