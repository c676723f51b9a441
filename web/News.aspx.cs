/*
 * Renders the News page. It asks DrabeTra_CMS for the "News" template and passes the result
 * through GetUserTag, ReplaceHtmlTag and GetStaticTag, in that order, with each call taking the
 * previous output. It then puts the site skin name in place of every {$Hope_Skin$} token and
 * writes the finished markup straight to the response.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Text;
using CHP.Pages;

public partial class News : System.Web.UI.Page
{

    public string ClassID = HttpContext.Current.Request["ClassID"];
    public string classname = "";

    protected void Page_Load(object sender, EventArgs e)
    {
     
        string Html = "";
        StringBuilder sb = new StringBuilder();

        DrabeTra_CMS CMS1 = new DrabeTra_CMS();

        Html = CMS1.GetAllTag("News");
        Html = CMS1.GetUserTag(Html);
        Html = CMS1.ReplaceHtmlTag(Html);
        Html = CMS1.GetStaticTag(Html);


        sb.Append(Html);
        sb.Replace("{$Hope_Skin$}", CMS1.SitSkinName());
        Response.Write(sb.ToString());
    }
}
