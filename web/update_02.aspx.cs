/*
 * One-time schema update that adds a default of 'YX_UpFile/Small/no.JPG' to yx_pinpai.yx_pinpaipic
 * and reports success or failure.
 */
using System;
using System.Web;
using System.Data.SqlClient;

public partial class update_02 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The first run takes the constraint name, so running the page again fails and shows the
        // error message.
        string sql = "alter   table  yx_pinpai  add  constraint   yx_pinpaipic   default  'YX_UpFile/Small/no.JPG'  for   yx_pinpaipic";
        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        try 
        {
             Exsql.Executesql(sql);
             Response.Write("<font color=red>升级执行成功，请删除本文件</a>");
        }
        catch
        {
          Response.Write("<font color=blue>升级执行出错,请确定数据库链接正确!</a>");
        }
    }
}
