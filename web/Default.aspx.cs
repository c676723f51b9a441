using System;
using System.Text;
using System.Web;
using System.Web.UI;
using DrabeTra;
using CHP.Pages;

using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Web.Configuration;
using System.Data.SqlClient;
using Discuz.Forum;
using Discuz.Config;
public partial class _Default : System.Web.UI.Page
{
    private YX_sql Exsql = new YX_sql();

  
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.Params["Flag"] == "LoginOut" && Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            DrabeTra_CMS chinit = new DrabeTra_CMS();
            string userid = Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"];
            HttpCookie cookie = new HttpCookie(CHP.ProductPages.ProductCMS.GetCookieName());
            cookie.Values.Clear();
            cookie.Expires = DateTime.Now.AddYears(-1);
            System.Web.HttpContext.Current.Response.AppendCookie(cookie); Session.Abandon();
            int bbsopen = chinit.bbsopen;
            if (bbsopen == 1)
            {
                Users.UpdateOnlineTime(Convert.ToInt32(userid));
                OnlineUsers.DeleteRows(Convert.ToInt32(userid));
                ForumUtils.ClearUserCookie();
            }
        }

        if (!IsPostBack)
        {
            if (Request.Params["inves_radio"] != null)
            {
                //投票代码
                Exsql.Open();
                string upsql = "update YX_Inves set YX_OkNum=YX_OkNum+1 where YX_ID=" + Convert.ToInt16 (Request.Params["inves_radio"]);
                Exsql.Executesql(upsql);
                DrabeTra_fc.Show_Msg("感谢你的投票反馈！", "Default.aspx");
        
            }
            
            if (Request["flag"] == "login")
            {
                Response.End();
            }
            Exsql.Open();
            string sqlinves = "select * from yx_inves";
            SqlDataReader dr = Exsql.Re_dr(sqlinves);
            string inves = "<table>";
            if (dr.Read())
            {
                inves = inves + "<tr><td><input name=inves_radio type=radio checked value=" + dr["yx_id"].ToString() + ">" + dr["yx_invesname"].ToString() + "</td></tr>";
            }
            while (dr.Read())
            {
                inves = inves +"<tr><td><input name=inves_radio type=radio value=" + dr["yx_id"].ToString() + ">"+ dr["yx_invesname"].ToString()  +"</td></tr>";
            }
            inves +="</table>";
            dr.Close();
            Exsql.Close();
          
            string hmtpltContext = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS chinit = new DrabeTra_CMS();
            ArticleCMS ariclecms = new ArticleCMS(); 
            hmtpltContext = chinit.GetAllTag("default");
            hmtpltContext = chinit.GetStaticTag(hmtpltContext);
            hmtpltContext = chinit.GetUserTag(hmtpltContext);
            hmtpltContext = chinit.ReplaceHtmlTag(hmtpltContext);
            hmtpltContext = ariclecms.ReplaceHtmlTag(hmtpltContext);
            hmtpltContext = ariclecms.GetUserTag(hmtpltContext);
            hmtpltContext = ariclecms.ReplaceHtmlTag(hmtpltContext);
            hmtpltContext = hmtpltContext.Replace("{$Hope_Inves$}", inves);
            sb.Append(hmtpltContext);
            sb.Replace("{$Hope_Skin$}", chinit.SitSkinName());
            Response.Write(sb.ToString());
        }
    }
}
