/*
 * Renders the registration-success page from the "VipRegOk" template, filling in the user name
 * from the vipstr request value and the site skin name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls; using DrabeTra;

public partial class success : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string hmtpltContext = "";
        DrabeTra_CMS cmsprod = new DrabeTra_CMS();
        hmtpltContext = cmsprod.GetAllTag("VipRegOk");
        hmtpltContext = cmsprod.GetUserTag(hmtpltContext);
        hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
        hmtpltContext = cmsprod.GetStaticTag(hmtpltContext);
        // The name is HTML-encoded, so any markup in vipstr shows as text.
        hmtpltContext = hmtpltContext.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        hmtpltContext = hmtpltContext.Replace("{$Hope_Skin$}", cmsprod.SitSkinName());
        Response.Write(hmtpltContext);

    }
}
