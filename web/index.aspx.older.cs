/*
 * Upgrades the site database from this page. Every load makes sure yx_webinfo has a varchar(20)
 * yx_edition column and sets it to a fixed edition string. The button then runs a table script
 * from upgradesql.txt as one batch, followed by a procedure script from upgradesql1.txt split on
 * '~'. On success it shows the edition read back by getsysedition. Each step opens its own
 * connection.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
public partial class index : System.Web.UI.Page
{
    DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.YX_sql ss = new DrabeTra.YX_sql();
        // The query returns 1 only when yx_edition already exists in yx_webinfo, so any other
        // result takes the add-column branch.
        string exeSql = "select 1 from syscolumns where id=object_id('yx_webinfo') and name='yx_edition'";

        if (ss.YX_Execint(exeSql) != 1)
        {
            exeSql = "Alter table yx_webinfo add yx_edition varchar (20) default 'V2008_2.1'";
            ss.Executesql(exeSql);



        }
        else
        {
            // An existing column is resized to varchar(20) so the edition string fits.
            exeSql = "Alter table yx_webinfo alter column yx_edition varchar (20)";
            ss.Executesql(exeSql);

        }

        // The update has no WHERE clause, so every row of yx_webinfo receives the edition, on both
        // branches.
        exeSql = "update yx_webinfo set yx_edition='V2008_2.1'";
        ss.Executesql(exeSql);

    }
    public static  string getsysedition()
    { 
        
        // Without an ORDER BY, any row may come back; an empty table leaves the result as "".
        string sql = "select top 1 yx_edition from yx_webinfo";
        String edition = "";
        DrabeTra.YX_sql ss = new DrabeTra.YX_sql();
        SqlDataReader rs = ss.Re_dr(sql);
        if (rs.Read())
        {
            edition = rs[0].ToString();
            

        }
        rs.Close();
        ss.Close();
        return edition;
    
    
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Because && short-circuits, updateProc runs only after updatetable returns true, and
        // either one returning false shows the failure message.
        if (updatetable() && updateProc())
        {
            DrabeTra.DrabeTra_fc.Show_Msg("恭喜，你的系统已成功升级到" + getsysedition() + "版本 ！", cms.Hope_SitUrl+"default.aspx");
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("对不起，升级失败，请与技术客服联系！电话：555-0100。");
        }
    }

    protected bool updatetable()
    {
        DrabeTra.YX_sql ss = new DrabeTra.YX_sql();
        StringBuilder FromCode = new StringBuilder();
        try
        {
            // Encoding.Default reads the script in the server's default ANSI code page.
            using (StreamReader sr = new StreamReader(Server.MapPath("upgradesql.txt"), Encoding.Default))
            {
                FromCode.Append(sr.ReadToEnd());
                sr.Close();
            }
            SqlConnection Conn = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]);
            Conn.Open();
            SqlCommand Cmd = new SqlCommand(FromCode.ToString(), Conn);
            // The whole file goes to the server as one batch; any exception is caught and turned
            // into false.
            Cmd.ExecuteNonQuery();
            Conn.Close();         

                return true;
        }
        catch
        {

            return false;
        }

    }
    protected bool updateProc()
     {
        StringBuilder FromCode = new StringBuilder();
        try
        {
            using (StreamReader sr = new StreamReader(Server.MapPath("upgradesql1.txt"), Encoding.Default))
            {
                FromCode.Append(sr.ReadToEnd());
                sr.Close();
            }

            SqlConnection Conn = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]);
            
            Conn.Open();
            //执行sql语句
            string[] sqlstr = FromCode.ToString().Trim().Split('~');
            
            for (int i=0;i<sqlstr.Length;i++)
            {
                string strname = sqlstr[i];
               
                SqlCommand Cmd = new SqlCommand(strname, Conn);
                Cmd.ExecuteNonQuery();
            
            }
           Conn.Close();
           return true;
        }
        catch
        {

            return false;
        }




    }
}
