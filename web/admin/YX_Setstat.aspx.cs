using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_Setstat : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {

        this.Page.Title = Application["http"].ToString();

        string strSql=null;
        string YX_MID = Request.QueryString["YX_MID"];
        if (Convert.ToInt16(YX_MID) == 1)
        {
            Response.Write("<script>alert('超级管理员不能冻结');history.back()</script>");
            Response.End();
        }
       
        string YX_Stat = Request.QueryString["YX_Stat"];
        DrabeTra_fc.RteNum(YX_Stat);
        DrabeTra_fc.RteNum(YX_MID);
        Exsql.Open();

        if (Convert.ToInt16(YX_Stat) == 0)
        {
            strSql = "update YX_Manage set YX_Stat=1 where YX_ID="+Convert.ToInt16(YX_MID)+"";
        }
        else
        {
            strSql = "update YX_Manage set YX_Stat=0 where YX_ID=" + Convert.ToInt16(YX_MID) + "";
        }
        SolsaLio_DB Change = new SolsaLio_DB();
        try
        {
            Change.YX_ExecSql(strSql);
            Server.Transfer("YX_SystemMaster.aspx", false);
        }
        catch (Exception)
        {
        }
        finally
        {
            Exsql.Close();
        }

    }
}
