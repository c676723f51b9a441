/*
 * Renders the site map from the "Map" template using only the site's user, HTML and static tag
 * passes, in that order, then substitutes the skin name and writes the markup directly to the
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
using System.Data.SqlClient;
using CHP.Pages;
public partial class Map : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string Html = "";
        StringBuilder Sbstr = new StringBuilder();
        DrabeTra.DrabeTra_CMS Sit = new DrabeTra_CMS();
        Html = Sit.GetAllTag("Map");
        Html = Sit.GetUserTag(Html);
        Html = Sit.ReplaceHtmlTag(Html);
        Html = Sit.GetStaticTag(Html);//载入静态     
        Sbstr.Append(Html);
        //替换特殊标签
        Sbstr.Replace("{$Hope_Skin$}", Sit.SitSkinName());
        // Written from Page_Load, so this markup comes before anything the page renders later.
        Response.Write(Sbstr.ToString());
    }
}
