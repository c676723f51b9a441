/*
 * On the first, non-postback request, redirects to index.aspx whenever DrabeTra_fc.Exec_check()
 * returns true; otherwise, and on every postback, the page renders unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

using System.Data.SqlClient;
using DrabeTra;   //数据库访问层
using CHP.Pages;
/// <summary>
/// 功能：直接定向到系统中第一个模块的栏目位置
/// </summary>


public class Admin_YX_AdminWeb : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            if (DrabeTra.DrabeTra_fc.Exec_check())
                Response.Redirect("index.aspx");
        }
    }
}
