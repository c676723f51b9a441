#pragma warning disable 1591

public partial class Admin_Messages_Yx_ManageMessagesH {

    protected global::System.Web.UI.WebControls.TextBox TextBox2;
}

#pragma warning restore 1591
