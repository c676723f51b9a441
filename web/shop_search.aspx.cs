/*
 * Renders the shop search page on the first request by running the "shopChildPage" template
 * through the CMS tag steps and filling its placeholders. The shared Exsql connection is opened
 * before Classname reads the category name and closed after the page is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
public class shop_search : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks write nothing from here.
        if (!IsPostBack)
        {
            Exsql.Open();
            string htmlcode = "";
            StringBuilder str = new StringBuilder();
            DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
            htmlcode = cms.GetAllTag("shopChildPage");

            htmlcode = cms.GetUserTag(htmlcode);
            htmlcode = cms.ReplaceHtmlTag(htmlcode);
            htmlcode = cms.GetStaticTag(htmlcode);
            // ReplaceHtmlTag runs a second time, after GetStaticTag.
            htmlcode = cms.ReplaceHtmlTag(htmlcode);

            str.Append(htmlcode);
            if (HttpContext.Current.Request["keyword"] != "" && HttpContext.Current.Request["keyword"] != null)
            {
                // The keyword is HTML-encoded and then suffixed with "-"; for example, "a<b"
                // becomes "a&lt;b-".
                str.Replace("{$Hope_Context$}", HttpUtility.HtmlEncode(HttpContext.Current.Request["keyword"]) + "-");
            }
            else
            {
                str.Replace("{$Hope_Context$}", "");
            }
            // Classname queries through Exsql, so Exsql must already be open at this point.
            str.Replace("{$Hope_Brand$}", Classname());
            str.Replace("{$Hope_Type$}", "搜索页面-");
            str.Replace("{$Hope_Skin$}", cms.SitSkinName());
            

            
            Response.Write(str.ToString());
            Exsql.Close();
        }
    }
    public string Classname()
    {
        string mye = "";
        if (HttpContext.Current.Request["type"] != "" && HttpContext.Current.Request["type"] != null)
        {
            // The type value goes through Convert.ToInt32, so only an integer reaches the query,
            // and non-numeric text throws here.
            mye = Exsql.YX_GetObj("select yx_classname from YX_ProductClass where yx_id=" + Convert.ToInt32(HttpContext.Current.Request["type"]) + "").ToString();
        }
        return mye;
    }
}
