#pragma warning disable 1591

public partial class VipUser_YX_Entrust : global::System.Web.SessionState.IRequiresSessionState {
    
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::VipUser_Top_vip top_vip1;

    protected global::VipUser_Left_vip left_vip2;

    protected global::System.Web.UI.WebControls.Label Label2;

    protected global::System.Web.UI.WebControls.TextBox Text_moenys;

    protected global::System.Web.UI.WebControls.Button ButtCz;

    protected global::System.Web.UI.WebControls.Panel Panel2;

    protected global::System.Web.UI.WebControls.Label Label3;

    protected global::System.Web.UI.WebControls.DropDownList DropDdj;

    protected global::System.Web.UI.WebControls.TextBox Text_money;

    protected global::System.Web.UI.WebControls.TextBox Text_num;

    protected global::System.Web.UI.WebControls.DropDownList DropDDate;

    protected global::System.Web.UI.WebControls.DropDownList DropDMs;

    protected global::System.Web.UI.WebControls.Button Butdj;

    protected global::System.Web.UI.WebControls.Panel Panel3;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Button But_del;

    protected global::System.Web.UI.WebControls.Panel Panel1;

    protected global::System.Web.UI.WebControls.Label Label4;

    protected global::System.Web.UI.WebControls.TextBox Text_Rui;

    protected global::System.Web.UI.WebControls.Button But_Rui;

    protected global::System.Web.UI.WebControls.DataGrid dg1;

    protected global::System.Web.UI.WebControls.Label L1;

    protected global::System.Web.UI.WebControls.Label L2;

    protected global::System.Web.UI.WebControls.HyperLink start;

    protected global::System.Web.UI.WebControls.HyperLink prev;

    protected global::System.Web.UI.WebControls.HyperLink next;

    protected global::System.Web.UI.WebControls.HyperLink max;

    protected global::System.Web.UI.WebControls.DropDownList iPage;

    protected global::System.Web.UI.WebControls.Panel rui;

    protected global::System.Web.UI.WebControls.Panel Panel4;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::VipUser_Foot_vip foot_vip3;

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
