/*
 * Serves the LiPin template: it is loaded, piped through GetUserTag, ReplaceHtmlTag and
 * GetStaticTag in that order, given the site skin name and written directly to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;
public partial class LiPin : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        String Strhtml = "";
        StringBuilder stringBulider = new StringBuilder();
        DrabeTra_CMS Exc_CMS = new DrabeTra_CMS();
        Strhtml = Exc_CMS.GetAllTag("LiPin");
            Strhtml = Exc_CMS.GetUserTag(Strhtml);
            Strhtml = Exc_CMS.ReplaceHtmlTag(Strhtml);
            Strhtml = Exc_CMS.GetStaticTag(Strhtml);
            stringBulider.Append(Strhtml);
            // {$Hope_Skin$} is the only placeholder this page fills; any other placeholder left in
            // the text reaches the browser unchanged.
            stringBulider.Replace("{$Hope_Skin$}", Exc_CMS.SitSkinName());
            Response.Write(stringBulider.ToString());
        }
}
