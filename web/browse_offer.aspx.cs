/*
 * Renders the buy-offer browsing page from the "browse_offer" template on every request, postbacks
 * included. It runs the article and product CMS tag passes, fills the type placeholder with an
 * optional class-name prefix and a fixed label, and puts a search form into the find placeholder.
 * Hope_ClassURL runs while Page_Load has Exsql open.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using DrabeTra;
using System.Data.SqlClient;

 
using Discuz.Common;
using Discuz.Forum;
using Discuz.Config;
using Discuz.Entity;
using CHP.Pages;
public partial class browse_offer : System.Web.UI.Page
{
    private YX_sql Exsql = new YX_sql();
    private int pagerstart = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        string frame_search = "";
        // The form posts back to this page with the text field named searchpro; the button submits
        // it through script.
        frame_search += "<form action=\"browse_offer.aspx\" method=\"post\" id=\"frm1\"><script>function srhpro(){ document.getElementById(\"frm1\").submit();}</script><br><input type='text' id='searchpro' name='searchpro' style=\"width:140px\" /><input type='button' name='srh' value='搜索' onclick=\"srhpro();\"/></form>";
        Exsql.Open();
        string hmtpltContext = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS cmsprod = new DrabeTra_CMS();
        ArticleCMS pagecms = new ArticleCMS();
        hmtpltContext = cmsprod.GetAllTag("browse_offer");
        hmtpltContext = pagecms.GetUserTag(hmtpltContext);
        hmtpltContext = pagecms.ReplaceHtmlTag(hmtpltContext);
        hmtpltContext = cmsprod.GetUserTag(hmtpltContext);
        hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
        hmtpltContext = cmsprod.GetStaticTag(hmtpltContext);
        hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
        sb.Append(hmtpltContext);
        sb.Replace("{$Hope_Context$}", "");
        sb.Replace("{$Hope_Brand$}", "");
        // With ClassId=3 naming a class "Phones", the placeholder starts with "Phones-"; without
        // ClassId it starts with the label.
        sb.Replace("{$Hope_Type$}", "" + Hope_ClassURL() + "求购专区-求购商品-");
        sb.Replace("{$Hope_FindProBuy$}", frame_search);
        sb.Replace("{$Hope_Skin$}", cmsprod.SitSkinName());
        Response.Write(sb.ToString());
        Exsql.Close();
    }
    /// <summary>
    /// 取产品栏目
    /// </summary>
    /// <returns></returns>
    public string Hope_ClassURL()
    {
        // Returns "" when ClassId is missing or empty, or when no class row matches.
        string ids = "";
        if ((HttpContext.Current.Request["ClassId"] != null) && (HttpContext.Current.Request["ClassId"]) != "")
        {
            // A non-numeric ClassId makes Convert.ToInt32 throw.
            int cityid = Convert.ToInt32(HttpContext.Current.Request["ClassId"]);
            Exsql.Open(); string title_sqlStr = "select YX_ClassName from YX_ProductClass where YX_ID=" + cityid;
            object ckproname = Exsql.YX_GetObj(title_sqlStr);
            if (ckproname != null)
            {
                ids = ckproname.ToString() + "-";
            }
        }
        return ids;
    }
}
