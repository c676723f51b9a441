/*
 * Renders the member login page from the VipLogin template and, on a first request that came from
 * another page, remembers the referring URL in a cookie named url. The template passes through the
 * ArticleCMS tag steps before the DrabeTra_CMS ones. Fixed placeholders are then blanked or set to
 * the login title text, and the skin placeholder is set to the skin name. UpdateUser writes a
 * login count and time for one user into YX_UserInfo.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Discuz.Forum;
using Discuz.Config;
using Discuz.Entity;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using CHP.Pages;

public partial class Yx_VipLogin : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The referrer is stored only when one exists and no regdir value is in the request;
            // setting it on Response.Cookies changes the outgoing cookie when the browser already
            // sent one.
            if (Request.UrlReferrer != null && Request["regdir"] == null)
            {
                if (Request.Cookies["url"] == null)
                {
                    HttpCookie cookie = new HttpCookie("url", Request.UrlReferrer.ToString());
                    Response.AppendCookie(cookie);
                }
                else
                {
                    Response.Cookies["url"].Value = Request.UrlReferrer.ToString();
                }
            }
        }
        String stem = "";
        StringBuilder StrHTML = new StringBuilder();
        DrabeTra_CMS YX_CMS = new DrabeTra_CMS();
        ArticleCMS YX_Article = new ArticleCMS();
        stem = YX_CMS.GetAllTag("VipLogin");
        stem = YX_Article.GetUserTag(stem);
        stem = YX_Article.ReplaceHtmlTag(stem);
        stem = YX_CMS.GetUserTag(stem);
        stem = YX_CMS.ReplaceHtmlTag(stem);
        stem = YX_CMS.GetStaticTag(stem);
        StrHTML.Append(stem);
        StrHTML.Replace("{$Hope_Context$}", "");
        StrHTML.Replace("{$Hope_Brand$}", "");
        StrHTML.Replace("{$Hope_Type$}", "会员登录-");
        StrHTML.Replace("{$Hope_Skin$}", YX_CMS.SitSkinName());
        Response.Write(StrHTML.ToString());
    }
    #region    更改登陆时间
    private void UpdateUser(int nums, String loginTime, String userno)
    {
        Exsql.Open();
        // nums is an int, so it is concatenated as digits; loginTime and userno go through
        // parameters, with a null time sent as an empty string.
        String sql = "UPDATE YX_UserInfo SET YX_LoginNum=" + nums + ",YX_LoginTime=@loginTime where YX_UserID=@userno";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        cmd.Parameters.AddWithValue("@loginTime", loginTime ?? "");
        cmd.Parameters.AddWithValue("@userno", userno);
        cmd.ExecuteNonQuery();
        Exsql.Close();
    }
    #endregion
}
