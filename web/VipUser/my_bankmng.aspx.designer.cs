#pragma warning disable 1591

public partial class VipUser_my_bankmng : global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::VipUser_Top_vip top_vip1;

    protected global::VipUser_Left_vip left_vip2;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.Button Button1;

    protected global::System.Web.UI.WebControls.Panel pnl1;

    protected global::System.Web.UI.WebControls.DropDownList ddl1;

    protected global::System.Web.UI.WebControls.TextBox account;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfv1;

    protected global::System.Web.UI.WebControls.TextBox Text_name;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

    protected global::System.Web.UI.WebControls.Button add;

    protected global::System.Web.UI.WebControls.Panel pnl2;

    protected global::VipUser_Foot_vip foot_vip3;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetWebProjectView", "16.0.0.0")]
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("AspNetWebProjectView", "16.0.0.0")]
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}

#pragma warning restore 1591
