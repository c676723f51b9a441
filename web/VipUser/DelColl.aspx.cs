/*
 * Deletes one saved item from YX_Collection, then returns the browser to the page it came from.
 * Only the matching row of the member named in the session is touched.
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
public partial class VipUser_DelColl : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["id"] != null)
        {
            DelColl(Request.QueryString["id"].ToString());
        }
    }
    /// <summary>
    /// Both filters are bound as parameters, so an id from another member's collection matches no
    /// row. A missing session name becomes an empty string through Convert.ToString.
    /// </summary>
    private void DelColl(string id)
    {
        //连接到数据库
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败!<br>"+ex.Message);
        }
        string sql = "delete from YX_Collection where YX_ID=@YX_ID and YX_CollUser=@YX_CollUser";
        SqlCommand ccom = new SqlCommand(sql, Exsql.con);
        ccom.Parameters.AddWithValue("@YX_ID", id);
        ccom.Parameters.AddWithValue("@YX_CollUser", Convert.ToString(Session["username"]));
        try
        {
            ccom.ExecuteNonQuery();
        }
        catch(Exception ex)
        {
            Response.Write("删除收藏时出错！<br>"+ex.Message);
        }
        Exsql.Close();
        // Falls back to the collection list page when the request has no Referer header.
        Response.Redirect(Request.ServerVariables["HTTP_REFERER"] ?? "Yx_VipCollection.aspx");
        
    }
}
