/*
 * Builds the help center page from the "HelpCenter" template. The markup passes first through
 * ArticleCMS user and HTML tag replacement and then through the site's user, HTML and static tag
 * passes, in that order. The skin placeholder is then swapped and the finished markup is written
 * straight to the response.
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
using DrabeTra;
using CHP.Pages;
public partial class Help : System.Web.UI.Page
{
    DrabeTra.YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string Html = "";
        StringBuilder Sbstr = new StringBuilder();
        DrabeTra.DrabeTra_CMS Sit = new DrabeTra_CMS();
        ArticleCMS AC = new ArticleCMS();
        Html = Sit.GetAllTag("HelpCenter");
        Html = AC.GetUserTag(Html);
        Html = AC.ReplaceHtmlTag(Html);
        Html = Sit.GetUserTag(Html);
        Html = Sit.ReplaceHtmlTag(Html);
        Html = Sit.GetStaticTag(Html);//载入静态          
        Sbstr.Append(Html);
        //替换特殊标签
        Sbstr.Replace("{$Hope_Skin$}", Sit.SitSkinName());
        Response.Write(Sbstr.ToString());
    }
}
