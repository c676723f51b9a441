/*
 * Builds a member summary page. Page_Load first checks for the login cookie and stops if it is
 * missing. It then fills the labels with the decrypted user name, several order, vote and product
 * counts, and the last login time, running each count as its own scalar query on one YX_sql
 * instance. Label13 is filled from a reader over YX_Onlinepayment, which is closed before the
 * YX_sql instance. showgonggao and SetUrl return strings for the page.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CHP;
using CHP.Pages;
using CHP.ProductPages;
using DrabeTra;

public partial class VipUser_Default_vip : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql bll = new YX_sql();
        // Without the cookie, the page shows a login prompt pointing to Yx_VipLogin.aspx and ends
        // the response, so the lines below run only for a cookie holder.
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx");
            Response.End();
        }
        // A missing CH_userid converts to 0, and a non-numeric one makes Convert.ToInt32 throw.
        int userid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"]);
        Label1.Text = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
        // Labels 2 to 5 count orders matched on YX_reuserid: all of them, then YX_OrderStart 1, 3
        // and 2. Label6 counts votes where the user is YX_maiuser.
        Label2.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where  YX_reuserid=" + userid).ToString();
        Label3.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_reuserid=" + userid + " and YX_OrderStart=1").ToString();
        Label4.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_reuserid=" + userid + " and YX_OrderStart=3").ToString();
        Label5.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_reuserid=" + userid + " and YX_OrderStart=2").ToString();
        Label6.Text = bll.YX_Execint("select count(*) from YX_vote where YX_maiuser=" + userid).ToString();

        // Labels 7 to 10 repeat these counts on YX_userid, in the order all, then states 2, 1 and
        // 3. Label11 counts votes where the user is YX_selluser.
        Label7.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_userid=" + userid + " ").ToString();
        Label8.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_userid=" + userid + " and YX_OrderStart=2").ToString();
        Label9.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_userid=" + userid + " and YX_OrderStart=1").ToString();
        Label10.Text = bll.YX_Execint("select Count(*) from YX_OrderForm where YX_userid=" + userid + " and YX_OrderStart=3").ToString();
        Label11.Text = bll.YX_Execint("select count(*) from YX_vote where YX_selluser=" + userid).ToString();
        Label12.Text = bll.YX_Execint("select count(*) from YX_Product where YX_zt=0 and YX_UserId=" + userid).ToString();

        Label14.Text = bll.YX_GetObj("select YX_logintime from YX_userinfo where  YX_UserId=" + userid).ToString();

        string sql = "";
        // This payment lookup keys on top_vip1.user_id and keeps only rows with YX_HANKOK=1.
        sql = "select * from YX_Onlinepayment where YX_userid=" + top_vip1.user_id + " and YX_HANKOK=1";
        SqlDataReader dr = bll.Re_dr(sql);
        // Only the first matching row is read. If there is none, Label13 gets a message linking to
        // YX_alipay.aspx.
        if (dr.Read())
        {
            Label13.Text = dr["YX_AdiUser"].ToString();
        }
        else
        {
            Label13.Text = "您还没有设置您的支付宝账户 ( <a href=YX_alipay.aspx>点击设置</a> ) ";
        }
        dr.Close();
        bll.Close();
    }
    public string showgonggao()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        ArticleCMS cms = new ArticleCMS();
        DrabeTra_CMS cl = new DrabeTra_CMS();
        // The article HTML has its {$Hope_SitUrl$} placeholder replaced with the site URL from
        // DrabeTra_CMS.
        sb.Append(cms.Hope_Article(1, 5, 12, 34, 0, 0, 62).ToString().Replace("{$Hope_SitUrl$}", cl.Hope_SitUrl));
        return sb.ToString();
    }
    /////////////////////////标题开始
    public string SetUrl()
    {
        SolsaLio_DB bll = new SolsaLio_DB();
        string tit = bll.System_Title();
        return tit;
    }
    /////////////////////////标题结束
}
