public partial class Admin_YX_Shop_YX_AdminShop
{
    protected Admin_YX_CheckLogin chk1;
    protected System.Web.UI.WebControls.HyperLink HyperLink1;
    protected System.Web.UI.WebControls.HyperLink HyperLink2;
    protected System.Web.UI.WebControls.DataGrid dg1;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.HyperLink start;
    protected System.Web.UI.WebControls.HyperLink prev;
    protected System.Web.UI.WebControls.HyperLink next;
    protected System.Web.UI.WebControls.HyperLink max;
    protected System.Web.UI.WebControls.DropDownList iPage;
    protected System.Web.UI.WebControls.DropDownList DropDownList1;
    protected System.Web.UI.WebControls.Button Button2;
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected Admin_Admin_Btm raltafen1;
}
