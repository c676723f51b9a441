/*
 * Lets a logged-in member send a message. A request with Action=Send goes to Default.aspx when
 * Session["userid"] is missing. Otherwise SendMessages inserts a Yx_Messages row, and the success
 * text and Managevip_index.aspx are passed to DrabeTra_fc.Show_Msg. Any other request renders the
 * Yx_VipSend template. Button1_Click runs the same insert for a postback from the page's button.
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
using System.Text;

public partial class VipUser_Yx_VipSend : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["Action"] == "Send")
        {
            if (Session["userid"] == null)
            {
                // Response.Redirect with one argument ends the response, so SendMessages is not
                // reached without a session user.
                Response.Redirect("~/Default.aspx");
            }
            SendMessages();
            DrabeTra_fc.Show_Msg("消息发送成功", "Managevip_index.aspx");
        }
        else
        {
            string sb = "";
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            sb = cms.GetAllTag("Yx_VipSend");
            sb = cms.GetUserTag(sb);
            sb = cms.ReplaceHtmlTag(sb);
            sb = cms.GetStaticTag(sb);
            sb = cms.GetStaticTag(sb);
            strhtml.Append(sb);
            strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
            sb = cms.ReplaceHtmlTag(sb);
            Response.Write(strhtml.ToString());
        }
    }
    /// <summary>
    /// 留言操作的方法
    /// </summary>
    private void SendMessages()
    {
        // ClearInputString never returns null, so this check passes whenever both fields are
        // present, and empty fields are inserted as empty strings. Absent fields throw when Length
        // is read.
        if (ClearInputString(Request["Yx_MTitle"], Request["Yx_MTitle"].Length) != null && ClearInputString(Request["Yx_MContent"], Request["Yx_MContent"].Length) != null)
        {
          string userid=Session["userid"].ToString();
          string username=Session["username"].ToString();
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败！<br>"+ex.Message);
            // Ending the response on a failed connection keeps the insert from running without an
            // open connection.
            Response.End();
        }
        // The receiver column Yx_GetID is fixed at '0' in the statement; sender id, name, title
        // and content are parameters.
        string sql = "INSERT INTO Yx_Messages(Yx_SendID,Yx_UserName,Yx_GetID,Yx_Title,Yx_Content) VALUES(@Yx_SendID,@Yx_UserName,'0',@Yx_Title,@Yx_Content)";
        SqlCommand ccom = new SqlCommand(sql, Exsql.con);
        ccom.Parameters.AddWithValue("@Yx_SendID", userid);
        ccom.Parameters.AddWithValue("@Yx_UserName", username);
        // The filter runs again for each parameter and gives the same text the check above
        // produced.
        ccom.Parameters.AddWithValue("@Yx_Title", ClearInputString(Request["Yx_MTitle"], Request["Yx_MTitle"].Length));
        ccom.Parameters.AddWithValue("@Yx_Content", ClearInputString(Request["Yx_MContent"], Request["Yx_MContent"].Length));
        try
        {
            ccom.ExecuteNonQuery();
        }
        catch(Exception ex)
        {
            Response.Write("添加在线信息时出错！<br>"+ex.Message);
            Exsql.Close();
            // After a failed insert the response ends, so the caller's success message is not
            // reached.
            Response.End();
        }
        Exsql.Close();
        }
    }
    /// <summary>
    /// 输入sql字符过滤
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder sb = new StringBuilder();
        // Null or empty input yields an empty string. Otherwise, for example, a<b "c" becomes abc.
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        sb.Append("");
                        break;
                    case '"':
                        sb.Append("");
                        break;
                    case '>':
                        sb.Append("");
                        break;
                    case '<':
                        sb.Append("");
                        break;
                    default:
                        sb.Append(inputstring[i]);
                        break;
                }
            }
            sb.Replace("'", "");
        }
        return sb.ToString();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Page_Load runs before this handler and, without Action=Send, has already written the
        // template, so the insert happens after the page output.
        if (Session["userid"] != null)
        {
            SendMessages();
        }
        else
        {
            Response.Redirect("~/Default.aspx");
        }
    }
}
