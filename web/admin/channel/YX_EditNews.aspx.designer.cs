#pragma warning disable 1591

public partial class Admin_channel_YX_EditNews {

    protected global::System.Web.UI.WebControls.HyperLink HyperLink1;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink2;

    protected global::FreeTextBoxControls.FreeTextBox FreeTextBox1;

    protected global::Admin_NewsClass news;

    protected global::System.Web.UI.WebControls.TextBox CH2;

    protected global::System.Web.UI.WebControls.CheckBox CH14;

    protected global::System.Web.UI.WebControls.CheckBox CH16;

    protected global::System.Web.UI.WebControls.CheckBox CH15;

    protected global::System.Web.UI.WebControls.CheckBox Checkbox2;

    protected global::System.Web.UI.HtmlControls.HtmlInputText imgUrl;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
}

#pragma warning restore 1591
