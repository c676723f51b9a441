/*
 * Upgrades the site database. Every load of the page makes sure yx_webinfo has a varchar(20)
 * yx_edition column and stamps every row with a fixed edition string. The button handler then runs
 * two SQL script files from the DataBaseUpdate folder, the first with the application path
 * formatted into it. It reports success with the edition read back by getsysedition, or reports
 * failure.
 */
using DrabeTra;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class index : System.Web.UI.Page
{
DrabeTra_CMS cms=new DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        string strSql = "select 1 from syscolumns where id=object_id('yx_webinfo') and name='yx_edition'";
        // The syscolumns lookup yields 1 when the column exists; any other result adds the column
        // with its default.
        if (Exsql.YX_Execint(strSql) !=1)
        {
           strSql = "Alter table yx_webinfo add yx_edition varchar (20) default 'V2008_2.2'";
           Exsql.Executesql(strSql);
        }
        else
        {
            strSql = "Alter table yx_webinfo alter column yx_edition varchar (20)";
            Exsql.Executesql(strSql);
        }
        // This runs on every request, including the button's postback, because Page_Load precedes
        // the click handler.
        strSql = "update yx_webinfo set yx_edition='V2008_2.2'";
        Exsql.Executesql(strSql);
    }
    //取得系统版本号
    public static string getsysedition()
    {
        string strSql = "select top 1 yx_edition from yx_webinfo";
        string yx_edition = "";
        YX_sql Exsql = new YX_sql();
        SqlDataReader TempReader_cm = Exsql.Re_dr(strSql);
        // If yx_webinfo has no rows, the edition stays an empty string.
        if (TempReader_cm.Read())
        {
            yx_edition =TempReader_cm[0].ToString();
        }
        TempReader_cm.Close();
        Exsql.Close();
        return yx_edition;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
       
        // && short-circuits, so the template script runs only after the table script succeeds.
        if (updatetable() && UpdateTemplet())
        {
            DrabeTra_fc.Show_Msg("恭喜，你的系统已成功升级到" + getsysedition() + "版本 ！", cms.Hope_SitUrl + "default.aspx");         
        }
        else
        {
            DrabeTra_fc.Show_Msg("对不起，升级失败，请与易想技术客服联系！电话：000-00000000。");    
        }
    }
    /// <summary>
    /// 升级
    /// </summary>

    protected bool updatetable()
    {
        YX_sql Exsql = new YX_sql();
        StringBuilder SbCmd = new StringBuilder();

        try
        {
            using (StreamReader sr = new StreamReader(Server.MapPath("DataBaseUpdate\\v2.2.txt"), System.Text.Encoding.Default))
            {
                SbCmd.Append(sr.ReadToEnd());
                sr.Close();
            }
            SqlConnection Conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["YXPath"]);
            Conn.Open();
           
            // string.Format puts the application path into the script's {0} placeholders. Literal
            // braces in the script must be doubled, or Format throws and the catch returns false.
            SqlCommand cmd = new SqlCommand(string.Format(SbCmd.ToString(), GetAppPath(HttpContext.Current)), Conn);
            cmd.ExecuteNonQuery();
            Conn.Close();
            return true;
        }
        catch (Exception e)
        {
            // The exception text is written with prefix 1 here and 2 in UpdateTemplet, so the
            // failing step can be told apart.
            Response.Write("1."+e.ToString());
            return false;
        }
    }

    /// <summary>
    /// 升级模板表
    /// </summary>
    /// <returns></returns>
    private bool UpdateTemplet()
    {
        YX_sql Exsql = new YX_sql();
        StringBuilder SbCmd = new StringBuilder();

        try
        {
            using (StreamReader sr = new StreamReader(Server.MapPath("DataBaseUpdate\\templet.sql"), System.Text.Encoding.Default))
            {
                SbCmd.Append(sr.ReadToEnd());
                sr.Close();
            }
            SqlConnection Conn = new SqlConnection(System.Configuration.ConfigurationSettings.AppSettings["YXPath"]);
            Conn.Open();
         
            SqlCommand cmd = new SqlCommand(SbCmd.ToString(), Conn);
            cmd.ExecuteNonQuery();
            Conn.Close();
            return true;
        }
        catch (Exception e)
        {
            Response.Write("2."+e.ToString());
            return false;
        }
    }

    /// <summary>
    /// 获得程序所在的完整路径，辅助方法
    /// </summary>
    /// <param name="context">HTTP上下文，可以传递HttpContext.Current</param>
    /// <returns>完整路径</returns>
    public static String GetAppPath(HttpContext context)
    {
        // "/" is returned as is; "/shop" becomes "/shop/".
        String path = context.Request.ApplicationPath;

        /* 处理根目录的情况 */
        if (path == "/")
        {
            path = path;
        }
        else
        {
            /* 在目录尾部加 “/” */
            path = path + "/";
        }
        //返回的结果形式如 "/eWebEditor/";
        return path;
    }
}
