/*
 * Handles the second step of password recovery. With Action=Ok, it sets a new password for the
 * user name in Session["tempuser"] and ends the response; any other request renders the
 * Yx_FindPass2 template. The new password goes through ClearInputString and DrabeTra_fc.newstr,
 * then is MD5-hashed with FormsAuthentication. The session entry is cleared whether or not the
 * update succeeds.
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

public partial class VipUser_FindPass2 : System.Web.UI.Page 
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request["Action"] == "Ok")
        {
            OkPass();
            // Ends the request so the template below is not written after the update's output.
            Response.End();
        }
        string sb = "";
        System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        sb = cms.GetMob("Yx_FindPass2", cms.TemplateID());
        sb = cms.GetUserTag(sb);
        sb = cms.ReplaceHtmlTag(sb);
        sb = cms.GetStaticTag(sb);
        sb = cms.GetStaticTag(sb);
        strhtml.Append(sb);
        strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
        sb = cms.ReplaceHtmlTag(sb);
        Response.Write(strhtml.ToString());
    }
    /// <summary>
    /// 密码找回模块
    /// </summary>
    private void OkPass()
    {
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败！<br>"+ex.Message);
        }
        // Passing the input's own length as maxlength means nothing is cut off; only trimming and
        // the character removal apply before hashing. Request["pass1"] must be present, since its
        // Length is read.
        string pawd = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra.DrabeTra_fc.newstr(ClearInputString(Request["pass1"], Request["pass1"].Length)), "md5");
        string sql = "UPDATE YX_UserInfo SET YX_UserPassWd=@YX_UserPassWd WHERE YX_User=@YX_User";
        SqlCommand ccom = new SqlCommand(sql, Exsql.con);
        ccom.Parameters.AddWithValue("@YX_UserPassWd", pawd);
        try
        {
            // The user parameter is added inside the try. A missing Session["tempuser"] then
            // throws here and is reported by the catch, and the finally still clears the session
            // entry and closes the connection.
            ccom.Parameters.AddWithValue("@YX_User", Session["tempuser"].ToString());
            ccom.ExecuteNonQuery();
            DrabeTra_fc.Show_Msg("修改成功，返回登录","../Yx_VipLogin.aspx");
        }
        catch(Exception ex)
        {
            Response.Write("修改密码时出错！<br>"+ex.Message);
        }
        finally
        {
            Session["tempuser"] = null;
            Exsql.Close();
        }
    }
    /// <summary>
    /// 过滤sql字符串
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder sb = new StringBuilder();
        // Null or empty input yields an empty string, never null.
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
            // Single quotes are removed after the loop. For " a'b<c ", trimming gives a'b<c, the
            // loop drops '<' to give a'bc, and this line gives abc.
            sb.Replace("'", "");
        }
        return sb.ToString();
    }
}
