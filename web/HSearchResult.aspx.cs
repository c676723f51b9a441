/*
 * Renders the search result page from a stored CMS template. It loads the template row for the
 * current template type, runs it through the CMS tag passes, fills in the skin name and writes the
 * result straight to the response.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;

public partial class HSearchResult : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {       
        string Strreturn = "";
        DrabeTra_CMS cms=new DrabeTra_CMS();
        StringBuilder strTemp = new StringBuilder();

        Strreturn = cms.GetMob(" select * from YX_CMSModel where YX_CMSModelName='HSearchResult'and YX_TemplateType=" + cms.TemplateID());
        Strreturn = cms.GetUserTag(Strreturn);
        Strreturn = cms.ReplaceHtmlTag(Strreturn);
        Strreturn = cms.GetStaticTag(Strreturn);
        strTemp.Append(Strreturn);
        // The skin placeholder is replaced after every tag pass, so placeholders produced by those
        // passes are replaced too.
        strTemp.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(strTemp.ToString());
    }

  

   
}
