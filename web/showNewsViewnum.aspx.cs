/*
 * Returns an article's view count as a one-line JavaScript document.write call, so the count can
 * be embedded through a script tag.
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

public partial class showNewsViewnum : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql Exsql = new YX_sql();
        string id = Request["YX_ID"];
        int newsnum = 0;
        if (id!= null)
        {
            // The query runs only if DrabeTra_fc.RteNum accepts the id; otherwise, or without
            // YX_ID, 0 is written.
            if (DrabeTra_fc.RteNum(id))
            {
                string cmdText = "select YX_ViewNum from YX_CMSArticle where YX_ID=" + Convert.ToInt32(id);
                newsnum = Exsql.YX_Execint(cmdText);
            }
        }
        Response.Write("document.write(\"" + newsnum.ToString() + "\")");
    }
}
