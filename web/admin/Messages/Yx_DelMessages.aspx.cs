/*
 * Deletes one Yx_Messages row chosen by the id query-string value, then answers with a script that
 * alerts and sends the browser to Yx_ManageMessages.aspx; without an id it alerts and steps back
 * in history instead. The delete is a parameterized command on the connection held by the YX_sql
 * instance, which is opened before the command and closed after it.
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

public partial class Admin_Messages_Yx_DelMessages : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["id"] != null)
        {
            DelMessages(Request.QueryString["id"].ToString());
            Response.Write("<script>alert('删除成功！');location.href='Yx_ManageMessages.aspx';</script>");
            // Response.End stops the page here, so no page markup follows the script.
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('参数传递错误！');history.back(-1);</script>");
            Response.End();
        }
    }
    private void DelMessages(string no)
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string sql = "DELETE  FROM Yx_Messages WHERE Yx_ID=@id";
        SqlCommand comm = new SqlCommand(sql, Exsql.con);
        comm.Parameters.AddWithValue("@id", no);
        try
        {
            comm.ExecuteNonQuery();
        }
        catch (Exception ex)
        {
            Response.Write("删除在线消息时出错！"+ex.Message);
        }
        Exsql.Close();
    }
}
