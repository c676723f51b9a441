#pragma warning disable 1591

public partial class Admin_YX_Product_YX_EditClaas {

    protected global::System.Web.UI.WebControls.TextBox ClassName;

    protected global::System.Web.UI.WebControls.TextBox Keys_Words;

    protected global::System.Web.UI.HtmlControls.HtmlTextArea content1;
}

#pragma warning restore 1591
