/*
 * Handles the first step of password recovery. When Action is Select, FindPass looks for a
 * YX_UserInfo row that matches the posted vipuser, question and Daan all together. On a match it
 * keeps the user name in Session["tempuser"] and redirects to FindPass2.aspx; otherwise it shows
 * an error message. When no redirect happens, the page then renders the Yx_FindPass template.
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

public partial class VipUser_Yx_FindPass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if(Request["Action"]=="Select")
        {
          
         FindPass();   
        }
        string temp = "";
        StringBuilder strContent = new StringBuilder();
        DrabeTra_CMS DrabeTra_Skin = new    DrabeTra_CMS(); 
            temp= DrabeTra_Skin.GetAllTag("Yx_FindPass");
        temp = DrabeTra_Skin.GetUserTag(temp);
        temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        strContent.Append(temp);
        strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
        temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
        Response.Write(strContent.ToString());

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Request["question"] must be present, since its Length is read before the call.
        if (ClearInputString(Request["question"].ToString(), Request["question"].Length) == null)
        {
            Response.Write("<script>alert('请输入找回密码的提示问题！');history.back(-1);</script>");
            Response.End();
        }

    }
   
    #region inputstring and attempstrdispose
    /// <summary>
    /// 处理插入的非法字符串
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Returns an empty string for null or empty input. Otherwise it trims, cuts to maxlength,
        // drops spaces, double quotes and angle brackets, and finally removes single quotes. For
        // example, ' a <b> "c" ' with maxlength 20 becomes 'abc'. The cut happens first, so the
        // result can be shorter than maxlength.
        StringBuilder tempSrt = new StringBuilder();

        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ': tempSrt.Append(""); break;
                    case '\"': tempSrt.Append("");break;
                    case '>': tempSrt.Append("");break;
                    case '<': tempSrt.Append("");break;

                    default:tempSrt.Append(inputstring[i]);break;
                }
            }
            tempSrt.Replace("'", "");
        }
        return tempSrt.ToString();
    }
    #endregion
    #region 会员密码提示
    /// <summary>
    /// 显示用户传过来的密码提示.
    /// </summary>
    private void FindPass()
    {
        try
        {
            // A failed open only writes the message, and the method goes on to the query.
            Exsql.Open();
            
        }
        catch (Exception ee)
        {

            Response.Write("数据库连接失败!<br>" + ee.Message);
        }
        string s = "SELECT * FROM YX_UserInfo WHERE YX_User=@YX_User and YX_UserPwdQuestion=@YX_UserPwdQuestion and YX_UserAnswer=@YX_UserAnswer";
        SqlDataReader sdr=null;
        SqlCommand sc = new SqlCommand(s, Exsql.con);
        sc.Parameters.Add(new SqlParameter("@YX_User", System.Data.SqlDbType.VarChar, 50));
        sc.Parameters.Add(new SqlParameter("@YX_UserPwdQuestion", System.Data.SqlDbType.VarChar, 100));
        sc.Parameters.Add(new SqlParameter("@YX_UserAnswer", System.Data.SqlDbType.VarChar, 100));
        sc.Parameters[0].Value = Request["vipuser"];
        sc.Parameters[1].Value = Request["question"];
        sc.Parameters[2].Value = Request["Daan"];

        try
        {
            // CloseConnection makes the reader's Close also close Exsql's connection.
            sdr = sc.ExecuteReader(CommandBehavior.CloseConnection);
           
        }
        catch (Exception ee)
        {
            Response.Write("查询用户信息时出错！<br>" + ee.Message);
        }
        if (sdr.Read())
        {
        Session["tempuser"]=sdr["YX_User"].ToString();
            // Redirect with one argument ends the response, so on this path the lines after it and
            // the template rendering do not run.
            Response.Redirect("FindPass2.aspx");
        }
        else 
        {
            
            DrabeTra_fc.Show_Msg("帐号错误或提示问题不对，请仔细填写");
        }
        sdr.Close();
    }
    #endregion
}
