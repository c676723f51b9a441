public partial class Admin_YX_Product_add
{
    protected Admin_YX_CheckLogin chk1;
    protected System.Web.UI.WebControls.HyperLink HyperLink1;
    protected System.Web.UI.WebControls.HyperLink HyperLink2;
    protected Admin_Class_list Pc;
    protected System.Web.UI.WebControls.TextBox ClassName;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.TextBox Keys_Words;
    protected System.Web.UI.WebControls.TextBox YX_Cs;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.DataGrid dg1;
    protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Label lm;
    protected System.Web.UI.WebControls.Label sslm;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.HiddenField HiddenField1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Panel Panel3;
    protected System.Web.UI.WebControls.HiddenField YX_id;
    protected System.Web.UI.WebControls.Button Button3;
    protected System.Web.UI.WebControls.Panel panel4;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Admin_Admin_Btm chp1;
}
