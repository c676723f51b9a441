/*
 * Adds one to the view count of the article whose YX_ID is in the query string and writes nothing
 * to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class UpdateViewNews : System.Web.UI.Page
{
    string id = System.Web.HttpContext.Current.Request.QueryString["YX_ID"];
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.YX_sql Exc_sql = new YX_sql();
        Exc_sql.Open();
        // A missing YX_ID converts to 0, so the update targets YX_ID=0.
        string sqlstr = "Update YX_CmsArticle set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id);
        // Update errors are swallowed, so the connection below is still closed and disposed.
        try
        {
            Exc_sql.YX_ExecSql(sqlstr);
        }
        catch
        { }
        Exc_sql.Close();
        Exc_sql.Dispose();
    }
}
