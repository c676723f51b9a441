/*
 * Renders the brand-shop page from the "shop" template on first load only. It uses the same pass
 * sequence as the other list pages: the article CMS tags, then the product CMS tags, static tags
 * and a final HTML-tag pass. Context and brand are blanked, the type gets the shop label and the
 * skin placeholder gets the site skin name.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Web.Security;
using System.Text;
using CHP.Pages;
public partial class shop : System.Web.UI.Page
{
    protected YX_sql Exsql = new YX_sql ();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Exsql.Open();
            string hmtpltContext = "";
            StringBuilder sb = new StringBuilder();
            DrabeTra_CMS cmsprod = new DrabeTra_CMS();
            ArticleCMS pagecms = new ArticleCMS();
            hmtpltContext = cmsprod.GetAllTag("shop");
            hmtpltContext = pagecms.GetUserTag(hmtpltContext);
            hmtpltContext = pagecms.ReplaceHtmlTag(hmtpltContext);
            hmtpltContext = cmsprod.GetUserTag(hmtpltContext);
            hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
            hmtpltContext = cmsprod.GetStaticTag(hmtpltContext);
            hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
            sb.Append(hmtpltContext);
            sb.Replace("{$Hope_Context$}", "");
            sb.Replace("{$Hope_Brand$}", "");
            sb.Replace("{$Hope_Type$}", "品牌商城-");
            sb.Replace("{$Hope_Skin$}", cmsprod.SitSkinName());
            Response.Write(sb.ToString());
            Exsql.Close();
        }
    }
}
