/*
 * Renders the "SearchPage" template. It is loaded by name, passed through the DrabeTra_CMS
 * user-tag, HTML-tag and static-tag replacements in that order, given the site skin name and
 * written to the response. No request values are read here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using CHP.Pages;
using CHP;

public partial class SearchKey : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.DrabeTra_CMS DrabeTra = new DrabeTra.DrabeTra_CMS();
        string MyPageTemplate = "";
        StringBuilder debug_htmlout = new StringBuilder();
        MyPageTemplate = DrabeTra.GetAllTag("SearchPage");
        MyPageTemplate = DrabeTra.GetUserTag(MyPageTemplate);
        MyPageTemplate = DrabeTra.ReplaceHtmlTag(MyPageTemplate);
        MyPageTemplate = DrabeTra.GetStaticTag(MyPageTemplate);
        debug_htmlout.Append(MyPageTemplate);
        debug_htmlout.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
        Response.Write(debug_htmlout.ToString());
    }
}
