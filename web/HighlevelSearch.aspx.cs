/*
 * Builds the search page by running a named template through four CMS calls in order, filling its
 * placeholders and writing the whole result straight to the response. The searchtype request value
 * picks which of two inline scripts is injected. Each script hides one search panel and gives one
 * tab the li_now class.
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

public partial class HighlevelSearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string search = "";
        // Any non-empty searchtype selects the first script, whatever its value; a missing or
        // empty one selects the second.
        if (Request["searchtype"] != null && Request["searchtype"] != "")
        {
            search = "<script>document.getElementById('searchpro').style.display='none';document.getElementById('search_shop').className='li_now';	document.getElementById('search_pro').className='';</script>";
        }
        else
        {
            search = "<script>document.getElementById('searchshop').style.display='none';document.getElementById('search_shop').className='';	document.getElementById('search_pro').className='li_now';</script>";
        }
        String Strhtml = "";
        DrabeTra_CMS Exsql = new DrabeTra_CMS();
        StringBuilder stringBulider = new StringBuilder();

        // Each call receives the previous call's output, so the placeholder replacements below
        // only act on text that has passed all four steps.
        Strhtml = Exsql.GetAllTag("HighlevelSearch");
        Strhtml = Exsql.GetUserTag(Strhtml);
        Strhtml = Exsql.ReplaceHtmlTag(Strhtml);
        Strhtml = Exsql.GetStaticTag(Strhtml);
        stringBulider.Append(Strhtml);
        //替换模版标签
        stringBulider.Replace("{$Hope_Context$}", "");
        stringBulider.Replace("{$Hope_Brand$}", "");
        stringBulider.Replace("{$Hope_Type$}", "搜索页面-");
        stringBulider.Replace("{$Hope_searchtype$}", search.ToString());
        stringBulider.Replace("{$Hope_Skin$}", Exsql.SitSkinName());
        Response.Write(stringBulider.ToString());

    }
}
