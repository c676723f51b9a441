/*
 * Lists the messages the logged-in member has sent and lets them delete one. Page_Load requires
 * Session["userid"]. A YX_MID query value must pass DrabeTra_fc.RteNum before Del removes that
 * message, and only among rows the member sent. The page then fills the Yx_Messages template,
 * replacing {$Hope_MessagesBind$} with the table from MessagesBind, which uses IsR and StateShow
 * to turn the read and handled flags into display text.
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

public partial class VipUser_Yx_Messages : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userid"] != null)//登录后才显示信息
        {
            // With no YX_MID the page just renders. A value that fails the numeric check gets a
            // message instead of reaching the delete.
            if (Request.QueryString["YX_MID"] == null) { } else if (DrabeTra_fc.RteNum(Request.QueryString["YX_MID"]))//有删除编号时进行数字判断
            {
                // When Del reaches its redirect, the request ends there, because Response.Redirect
                // with one argument ends the response; the message call below runs only if Del
                // skipped its work.
                Del();
                DrabeTra_fc.Show_Msg("操作成功", "Yx_Messages.aspx");
            }
            else
            {
                DrabeTra_fc.Show_Msg("非法操作！");
            }
            string sb = "";
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            sb = cms.GetAllTag("Yx_Messages");
            sb = cms.GetUserTag(sb);
            sb = cms.ReplaceHtmlTag(sb);
            sb = cms.GetStaticTag(sb);
            sb = cms.GetStaticTag(sb);
            strhtml.Append(sb);
            strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
            strhtml.Replace("{$Hope_MessagesBind$}", MessagesBind());
            sb = cms.ReplaceHtmlTag(sb);
            Response.Write(strhtml.ToString());
        }
        else
        {
            Response.Write("<script>alert('请重新登陆！');location.href='../Default.aspx';</script>");
            Response.End();
        }
    }
    /// <summary>
    /// 消息绑定
    /// </summary>
    /// <returns></returns>
    protected string MessagesBind()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        string strA = "";
         
        //表格的开头
        sb.Append("<table cellspacing='0' cellpadding='3' rules='all' border='0' id='ctl00_ContentPlaceHolder1_Yx_Messages' style='background-color:White;border-color:#CCCCCC;border-width:0px;border-style:None;height:30px;width:600px;border-collapse:collapse;'>\r\n\t\t");
        sb.Append("<tr style='color:Gray;background-color:#F4F3EE;border-color:#F4F3EE;border-style:None;font-weight:bold;height:25px;'>\r\n\t\t\t<th scope='col'>编号</th><th scope='col'>标题</th><th scope='col'>发送时间</th><th scope='col'>是否阅读</th><th scope='col'>是否处理</th><th>删除</th>\r\n\t\t</tr>");
        //连接数据库
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败！<br>"+ex.Message);
        }
        // The user id is converted to an int before it is joined into the statement, so only a
        // number enters the SQL text.
        string sql = "SELECT * FROM Yx_Messages WHERE Yx_SendID=" + Convert.ToInt32(Session["userid"])+" ORDER BY Yx_Time DESC";
        //执行SQL语句
        try
        {
            SqlCommand com = new SqlCommand(sql, Exsql.con);
            SqlDataReader cmread = com.ExecuteReader(CommandBehavior.CloseConnection);
            while (cmread.Read())
            {
                // Rows come newest first. Each becomes one table row with a link to
                // Yx_VipNews.aspx for that message and a delete link back to this page carrying
                // YX_MID.
                strA +=" <tr style='color:#000066;height:20px;'><td align=center>"+cmread["Yx_ID"].ToString()+"</td><td align=center>  <a href='Yx_VipNews.aspx?id="+cmread["Yx_ID"].ToString()+"'>"+cmread["Yx_Title"].ToString()+"</a>   </td><td align=center> "+cmread["Yx_Time"].ToString()+"</td><td>"+IsR(Convert.ToInt16(cmread["Yx_IsRead"]))+"</td><td align=center>   "+StateShow(Convert.ToInt16(cmread["Yx_Hf"]))+"  </td><td><a href='Yx_Messages.aspx?YX_MID="+cmread["Yx_ID"].ToString()+"' onclick='return isdel()'> 删除</a></td></tr>";
            }
        }
        catch(Exception ex)
        {
            Response.Write("在线信息绑定时出错！<br>"+ex.Message);
        }
        // If the query fails, the error text is written and the table still closes, holding only
        // its header row.
        sb.Append(strA);
        //表格的结尾
        sb.Append("</table>");
        Exsql.Close();
        return sb.ToString();
    }
    /// <summary>
    /// 判断是否回答
    /// </summary>
    /// <param name="no"></param>
    /// <returns></returns>
    public string StateShow(int no)
    {
        // Maps Yx_Hf: 0 gives the unhandled text, 1 the red handled text, and any other value an
        // empty string.
        string state = "";
        if (no == 0)
        {
            state = "未处理";
        }
        if (no == 1)
        {
            state = "<font color=red>已处理</font>";
        }
        return state;
    }
    /// <summary>
    /// 判断是否阅读
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public string IsR(int num)
    {
        string sb ="";
        // Only 1 counts as read; 0 and every other value show the unread text.
        if(num==1)  
         sb="<font color=red>已阅读</font>";
        else
         sb="未阅读";
        return sb;
    }
    /// <summary>
    /// 删除消息
    /// </summary>
    protected void Del()
    {
        // An empty YX_MID skips both the delete and the redirect.
        if (Request.QueryString["YX_MID"].ToString() != "")
        {
            try
            {
                Exsql.Open();
            }
            catch(Exception ex)
            {
                Response.Write("数据库连接失败！"+ex.Message);
            }
            // Matching Yx_SendID as well as Yx_ID means an id from another member's message
            // deletes nothing.
            string sql = "DELETE  FROM Yx_Messages WHERE Yx_ID=@Yx_ID AND Yx_SendID=@Yx_SendID";
            SqlCommand com = new SqlCommand(sql, Exsql.con);
            com.Parameters.AddWithValue("@Yx_ID", Request.QueryString["YX_MID"].ToString());
            com.Parameters.AddWithValue("@Yx_SendID", Convert.ToInt32(Session["userid"]));
            try
            {
                com.ExecuteNonQuery();
            }
            catch(Exception ex)
            {
                Response.Write("删除在线信息是出错！"+ex.Message);
            }
            Exsql.Close();
            // Redirecting to the plain page drops YX_MID from the address, so a refresh does not
            // repeat the delete.
            Response.Redirect("~/VipUser/Yx_Messages.aspx");
        }
    }
}
