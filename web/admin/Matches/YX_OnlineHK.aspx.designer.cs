#pragma warning disable 1591

public partial class Admin_Matches_YX_OnlineHK {

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.TextBox TextBox1;

    protected global::System.Web.UI.WebControls.TextBox TextBox2;

    protected global::System.Web.UI.WebControls.TextBox TextBox3;

    protected global::System.Web.UI.WebControls.TextBox TextBox4;

    protected global::System.Web.UI.WebControls.TextBox TextBox5;

    protected global::System.Web.UI.WebControls.TextBox TextBox6;

    protected global::System.Web.UI.WebControls.TextBox TextBox7;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox1;

    protected global::System.Web.UI.WebControls.CheckBox CheckBox2;
}

#pragma warning restore 1591
