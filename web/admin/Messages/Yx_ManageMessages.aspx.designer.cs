#pragma warning disable 1591

public partial class Admin_Messages_Yx_ManageMessages {

    protected global::System.Web.UI.WebControls.GridView GridView1;
}

#pragma warning restore 1591
