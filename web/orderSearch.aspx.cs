/*
 * Renders the order search page. The OrderSearch template from DrabeTra_CMS passes through
 * GetUserTag, ReplaceHtmlTag and GetStaticTag in order, each taking the previous string. Then
 * {$Hope_Skin$} becomes the site skin name, and the result is written to the response.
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

public partial class OrderSearch : System.Web.UI.Page
{
    YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        String stem = "";
        DrabeTra_CMS YX_CMS = new DrabeTra_CMS();
        StringBuilder StrHTML = new StringBuilder();
        stem = YX_CMS.GetAllTag("OrderSearch");
        stem = YX_CMS.GetUserTag(stem);
        stem = YX_CMS.ReplaceHtmlTag(stem);
        stem = YX_CMS.GetStaticTag(stem);
        StrHTML.Append(stem);
        StrHTML.Replace("{$Hope_Skin$}", YX_CMS.SitSkinName());
        Response.Write(StrHTML.ToString());
    }
}
