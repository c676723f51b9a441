/*
 * Renders the hot-selling products page on first load only. The "Hotsell" template goes through
 * the CMS tag passes, and the title placeholders are then set. The result is written straight to
 * the response, with the SQL helper opened before the passes and closed after the write.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DrabeTra;
using System.Text;
public partial class HotSell : System.Web.UI.Page
{
   

    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        if (!IsPostBack) 
        {

            if (!IsPostBack)
            {
                
                Exsql.Open();

                string YX_result = "";
                StringBuilder stb = new StringBuilder();
                DrabeTra_CMS Str = new DrabeTra_CMS();
                CHP.Pages.ArticleCMS CHO = new CHP.Pages.ArticleCMS();

                YX_result = Str.GetAllTag("Hotsell");
                YX_result = CHO.GetUserTag(YX_result);
                YX_result = CHO.ReplaceHtmlTag(YX_result);
                YX_result = Str.GetUserTag(YX_result);
                YX_result = Str.ReplaceHtmlTag(YX_result);

                YX_result = Str.GetStaticTag(YX_result);
                // ReplaceHtmlTag runs a second time after GetStaticTag, so anything that pass
                // inserts also goes through it.
                YX_result = Str.ReplaceHtmlTag(YX_result);
                stb.Append(YX_result);

                stb.Replace("{$Hope_Context$}", "");
                stb.Replace("{$Hope_Brand$}", "");
                // Context and Brand are cleared; only the page-type text is set for this page.
                stb.Replace("{$Hope_Type$}", "热卖商品-");
                stb.Replace("{$Hope_Skin$}", Str.SitSkinName());
                Response.Write(stb.ToString());
                

                Exsql.Close();
            }

        }
    }
}
