/*
 * Renders the Messages template. ArticleCMS's GetUserTag and ReplaceHtmlTag run first, then
 * DrabeTra_CMS's GetUserTag, ReplaceHtmlTag and GetStaticTag, each taking the previous string as
 * input. The skin placeholder is replaced last, and the markup is written straight to the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using DrabeTra;
using CHP.Pages;

public partial class Messages : System.Web.UI.Page
{
    YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        StringBuilder StrHTML = new StringBuilder();
        String stem = "";
        DrabeTra_CMS YX_CMS = new DrabeTra_CMS();
        ArticleCMS YX_Article = new ArticleCMS();
        stem = YX_CMS.GetAllTag("Messages");
        stem = YX_Article.GetUserTag(stem);
        stem = YX_Article.ReplaceHtmlTag(stem);
        stem = YX_CMS.GetUserTag(stem);
        stem = YX_CMS.ReplaceHtmlTag(stem);
        stem = YX_CMS.GetStaticTag(stem);
        StrHTML.Append(stem);
        StrHTML.Replace("{$Hope_Skin$}", YX_CMS.SitSkinName());
        Response.Write(StrHTML.ToString());
    }
}
