/*
 * Renders a single tag expression instead of a stored template. The literal
 * {#Hope_Correlation*10,0#} goes through DrabeTra_CMS.GetUserTag, then twice through the
 * ArticleCMS pair, then twice through the DrabeTra_CMS chain. The result is given the skin name
 * and written as the whole response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;
using CHP.Pages;

public partial class YX_labe : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //静态替换开始============================================
        String Strhtml = "";
        DrabeTra_CMS CMSClass = new DrabeTra_CMS();
        ArticleCMS articleCMS = new ArticleCMS();
        Strhtml = CMSClass.GetUserTag("{#Hope_Correlation*10,0#}");
        Strhtml = articleCMS.GetUserTag(Strhtml);
        Strhtml = articleCMS.ReplaceHtmlTag(Strhtml);
        // Each pair runs a second time over the first pass's output, which changes the text only
        // if that output still holds something the pair handles.
        Strhtml = articleCMS.GetUserTag(Strhtml);
        Strhtml = articleCMS.ReplaceHtmlTag(Strhtml);
        Strhtml = CMSClass.GetUserTag(Strhtml);
        Strhtml = CMSClass.ReplaceHtmlTag(Strhtml);
        Strhtml = CMSClass.GetStaticTag(Strhtml);
        Strhtml = CMSClass.GetUserTag(Strhtml);
        Strhtml = CMSClass.ReplaceHtmlTag(Strhtml);
        Strhtml = CMSClass.GetStaticTag(Strhtml);        
        Strhtml = Strhtml.Replace("{$Hope_Skin$}", CMSClass.SitSkinName());
        Response.Write(Strhtml);
        //静态替换结束==============================================
    }
}
