#pragma warning disable 1591

public partial class Admin_Ad_YX_Upfile5 {

    protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
}

#pragma warning restore 1591
