/*
 * Shows one message from Yx_Messages and marks it read. The id comes from the query string and
 * must be present, or the page alerts and ends. BindNews and UpdateIsRead both also require
 * Yx_SendID to equal Session["userid"], so a message with another sender shows empty fields and
 * stays unchanged. BindNews runs before UpdateIsRead, and the template is rendered only on
 * non-postback requests.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;
using CHP.ProductPages;

public partial class VipUser_Yx_VipNews : System.Web.UI.Page
{
    public string content = "";
    public string title = "";
    public string hfcontent="";
    YX_sql Exsql = new YX_sql();
   
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.QueryString["id"] != null)
        {
            // Loading the message and updating the read flag happen on every request, postbacks
            // included.
            BindNews(Request.QueryString["id"].ToString());
            UpdateIsRead(Request.QueryString["id"].ToString());
        }
        else 
        {
            Response.Write("<script>alert('参数传递错误！');history.back(-1);</script>");
            Response.End();
        }
        if (!Page.IsPostBack)
        {
            string temp = "";
            StringBuilder strContent = new StringBuilder();
            DrabeTra_CMS DrabeTra_Skin = new DrabeTra_CMS(); 
                temp= DrabeTra_Skin.GetAllTag("Yx_VipNews");
            temp = DrabeTra_Skin.GetUserTag(temp);
            temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
            temp = DrabeTra_Skin.GetStaticTag(temp);
            temp = DrabeTra_Skin.GetStaticTag(temp);
            strContent.Append(temp);
            // These fields are filled by BindNews and are empty when no row matched.
            strContent.Replace("{$Hope_UserInfo_title$}", title);
            strContent.Replace("{$Hope_UserInfo_Content$}", content);
            strContent.Replace("{$Hope_UserHFContent$}", hfcontent);
            strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
            temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
            Response.Write(strContent.ToString());
        }
    }

    /// <summary>
    /// 将读取在线留言表的数据
    /// </summary>
    private void BindNews(string noNews)
    {
        try 
        {
            Exsql.Open();
        }
        catch (Exception e) 
        {
            Response.Write("数据库连接失败！<br>" + e.Message);
        }
        string strNews = "select * from Yx_Messages where Yx_ID=@Yx_ID and Yx_SendID=@Yx_SendID";
        SqlCommand commNews = new SqlCommand(strNews, Exsql.con);
        commNews.Parameters.AddWithValue("@Yx_ID", noNews);
        // Convert.ToInt32 of a missing session value gives 0, so the filter then matches only rows
        // whose Yx_SendID is 0.
        commNews.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
        SqlDataReader drNews=null ;
        try
        {
            // CloseConnection lets drNews.Close also close Exsql's connection.
            drNews = commNews.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception e) 
        {
            // On a query error the fields keep their empty initial values.
            Response.Write("数据库查询在线信息时出错！" + e.Message);
            Exsql.Close();
            return;
        }
        if (drNews.Read())
        {
            content = drNews["Yx_Content"].ToString();
            title = drNews["Yx_Title"].ToString();
            hfcontent = drNews["Yx_Back"].ToString();

        }
        else 
        {
            content = "";
            title = "";
            hfcontent = "";
        }
        drNews.Close();
    }
    /// <summary>
    /// 更改短信息的是否被读取状态
    /// </summary>
    private void UpdateIsRead(string no)
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败!"+e.Message);
        }
        // Setting Yx_IsRead to 1 is idempotent, so reloading the page leaves the row unchanged.
        string strIsRead = "UPDATE Yx_Messages SET Yx_IsRead=1 where Yx_ID=@Yx_ID and Yx_SendID=@Yx_SendID";
        SqlCommand commUpdatetIsRead = new SqlCommand(strIsRead, Exsql.con);
        commUpdatetIsRead.Parameters.AddWithValue("@Yx_ID", no);
        commUpdatetIsRead.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
        try 
        {
         commUpdatetIsRead.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            // An update error is only written out, and the connection is still closed below.
            Response.Write("数据库操作在线信息时出错！"+e.Message);
        }
        Exsql.Close();
    }
}
