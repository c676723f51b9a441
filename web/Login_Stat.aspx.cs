/*
 * Renders the login box as an HTML fragment. When the product CMS cookie is absent it loads the
 * login block for the current template type; when it is present it loads the logged-in block
 * instead. The block is run through the CMS tag passes, and the logged-in version also gets the
 * user name decrypted from that cookie. The result is written inside a div. Button handlers either
 * open the VIP management page or log out and return to the home page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using Discuz.Config;
using Discuz.Entity;
using Discuz.Forum;
public partial class Login_Stat : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_CMS cmsprod = new DrabeTra_CMS();
        YX_sql prodsql = new YX_sql();
        string sqlstr = "";
        string returnhtml = "";
        string hmtpltContext = "";
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            sqlstr = "select YX_ModCMSCode from YX_ModCms where YX_TemplateType=" + cmsprod.TemplateID() +
       " and YX_ModCMSName='{$Hope_Login$}'";
        }
        else
        {
            sqlstr = "select YX_ModCMSCode from YX_ModCms where YX_TemplateType=" + cmsprod.TemplateID() +
                   " and YX_ModCMSName='{$Hope_LoginOk$}'";
        }
        SqlDataReader dr = prodsql.Re_dr(sqlstr);
        // Only the first column of the first row is used; with no matching row returnhtml stays
        // empty and the page writes an empty div.
        if (dr.Read())
        {
            returnhtml = dr[0].ToString();
        }
        dr.Close();
        hmtpltContext += returnhtml;

        // Each pass works on the previous pass's output, and the skin name is substituted after
        // all three, so a skin placeholder produced by any pass is also replaced.
        hmtpltContext = cmsprod.GetUserTag(hmtpltContext);
        hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
        hmtpltContext = cmsprod.GetStaticTag(hmtpltContext);
        hmtpltContext = hmtpltContext.Replace("{$Hope_Skin$}", cmsprod.SitSkinName());
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            // The CH_username value is passed through Decrypt before it goes into the page.
            hmtpltContext = hmtpltContext.Replace("{$Hope_SiteUser$}", CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"].ToString()));
        }
        Response.Write("<div style='float=right'>" + hmtpltContext + "</div>");
    }

    /// <summary>
    /// 写入cookie
    /// </summary>
    /// <param name="name">名称</param>
    /// <param name="value">值</param>
    private void Cookies(string name, string value)
    {
        // No expiry is set, so the browser keeps this cookie only for its session; it is added to
        // the current request's response.
        HttpCookie mycook = new HttpCookie(name);
        mycook.Value = value;
        System.Web.HttpContext.Current.Response.Cookies.Add(mycook);
    }

    /// <summary>
    /// 过滤掉一些html标签和Sql命令，注意：此过滤方法设置inputstring.Length长度小于maxlength时才检查(此功能可以查询网站是否被注入)
    /// </summary>
    /// <param name="inputstring">要过滤的字符串</param>
    /// <param name="maxlength">设置字符串长度为:小于maxlength，一般设置为: maxlength &gt;= 50时有效，科用来检测sql注入</param>
    /// <returns></returns>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Null or empty input returns an empty string.
        StringBuilder sb = new StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            // Truncation happens before filtering, so the result can be shorter than maxlength:
            // with maxlength 50, "  a b'<c> " trims to "a b'<c>", the loop yields "ab'c" and the
            // quote removal leaves "abc".
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            //检查Html标签和Sql系统命令
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '\x20':
                        sb.Append("");
                        break;
                    case '\"':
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

            // Single quotes are removed from the built string after the loop rather than by a
            // switch case.
            sb.Replace("'", "");
        }

        return sb.ToString();
    }



    /// <summary>
    /// Sets the login count and login time of one user row through parameters; Open must run first
    /// because the command uses exsql.con.
    /// </summary>
    private void UpdateUser(int nums, string loginTime, string userno)
    {
        YX_sql exsql = new YX_sql();
        exsql.Open();
        string sql = "UPDATE YX_UserInfo SET YX_LoginNum=@nums,YX_LoginTime=@loginTime where YX_UserID=@userno";
        SqlCommand objcmd = new SqlCommand(sql, exsql.con);
        objcmd.Parameters.AddWithValue("@nums", nums);
        objcmd.Parameters.AddWithValue("@loginTime", loginTime);
        objcmd.Parameters.AddWithValue("@userno", userno);
        objcmd.ExecuteNonQuery();
        exsql.Close();
    }
    /// <summary>
    /// Both VIP buttons lead to the same management page.
    /// </summary>
    protected void vipManagedesk_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");
    }
    protected void vipcenter_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/VipUser/Managevip_index.aspx");

    }
    /// <summary>
    /// Both exit buttons log out first, then redirect to the home page.
    /// </summary>
    protected void vipout_Click(object sender, EventArgs e)
    {
        CHP.ProductPages.ProductCMS.LoginOut();
        Response.Redirect("~/Default.aspx");
    }
    protected void goout_Click(object sender, EventArgs e)
    {
        CHP.ProductPages.ProductCMS.LoginOut();
        Response.Redirect("~/Default.aspx");
    }
}
