/*
 * Changes the logged-in member's password. On a non-postback request with Action=Update, Update
 * hashes the old and new passwords the same way and reads the stored hash for Session["userid"].
 * Only when the old hash matches does it call ModifyPassword to write the new one. The template
 * renders afterwards on every non-postback request. Both inputs go through ClearInputString,
 * DrabeTra_fc.newstr and MD5, the same steps FindPass2 uses when it resets a password, so hashes
 * from either page compare equal.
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

public partial class VipUser_Yx_ModiPass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["Action"] == "Update")
            {
                Update();
            }
            string sb = "";
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            sb = cms.GetAllTag("Yx_ModiPass");
            sb = cms.GetUserTag(sb);
            sb = cms.ReplaceHtmlTag(sb);
            sb = cms.GetStaticTag(sb);
            sb = cms.GetStaticTag(sb);
            strhtml.Append(sb);
            strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
            Response.Write(strhtml.ToString());
        }
    }
    /// <summary>
    /// 密码更新的方法
    /// </summary>
    protected void Update()
    {
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败！<br>"+ex.Message);
        }
        // Both inputs are hashed before the lookup. Each form field must be present, since its
        // Length is read.
        string pwd=FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["newpassword"], Request["newpassword"].Length)),"md5");
        string apwd = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["oldpassword"], Request["oldpassword"].Length)), "md5");
        string sqlselect = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@YX_UserID";
        SqlCommand comselect = new SqlCommand(sqlselect, Exsql.con);
        comselect.Parameters.AddWithValue("@YX_UserID", Session["userid"].ToString());
        SqlDataReader ceread = null;
        try
        {
             ceread = comselect.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch(Exception ex)
        {
            Response.Write("查询用户信息时出错！<br>"+ex.Message);
        }
        // The found flag and stored hash are read before closing, so the reader and, through
        // CloseConnection, its connection are released. ModifyPassword then opens Exsql again for
        // the update.
        bool found = ceread.Read();
        string storedPwd = found ? ceread["YX_UserPassWd"].ToString() : null;
        ceread.Close();
        // When no user row matches, no message is given and the template renders as usual.
        if (found)
        {
            // Compares the hex strings from HashPasswordForStoringInConfigFile, which are
            // uppercase. A stored hash in lowercase would not match even for the same password.
            if (apwd == storedPwd)
            {
                ceread.Close(); ModifyPassword(pwd);
            }
            else
            { 
                DrabeTra_fc.Show_Msg("密码不正确，请从新输入");
            }
        }
    }
    /// <summary>
    /// 更改密码的方法
    /// </summary>
    /// <param name="passWord"></param>
    private void ModifyPassword(string passWord)
    {
        try
        {
            Exsql.Open();
        }	
        catch(Exception ex)
        {
             Response.Write("数据库连接失败！<br>"+ex.Message);
        }
        //更新数据库

        string ccstr = "UPDATE YX_UserInfo SET YX_UserPassWd=@YX_UserPassWd WHERE YX_UserID=@YX_UserID";
        //创建Command命令,执行sql语句
        SqlCommand cuscom = new SqlCommand(ccstr,Exsql.con);
        //更新yx_userInfo表的部分数据
        cuscom.Parameters.Add(
          new SqlParameter("@YX_UserPassWd", SqlDbType.VarChar, 50));
        // The parameter is declared as VarChar(50), which holds the 32-character MD5 hex string.
        cuscom.Parameters[0].Value = passWord;
        cuscom.Parameters.AddWithValue("@YX_UserID", Session["userid"].ToString());
        try
        {
            cuscom.ExecuteNonQuery();
        }
        catch(Exception ex)
        {
            Response.Write("修改密码时出错！<br>" + ex.Message);
            // On failure the connection is closed and the method returns before the success
            // message.
            Exsql.Close();
            return;
        }
        Exsql.Close();
        DrabeTra_fc.Show_Msg("操作成功", "Yx_ModiPass.aspx");
    }
    /// <summary>
    /// 过滤sql字符串
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Trims, cuts to maxlength, drops spaces, double quotes and angle brackets, then removes
        // single quotes. For example, 'my pass' becomes mypass.
        StringBuilder sb = new StringBuilder();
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
}
