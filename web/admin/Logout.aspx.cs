/*
 * Logs an administrator out by dropping the adminlogin cookie that the login page sets, then
 * redirects to index.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_Logout : System.Web.UI.Page
{
    //退出
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc cfc = new DrabeTra_fc();
        cfc.DropCookie("adminlogin");
        Response.Redirect("index.aspx");
    }
}
