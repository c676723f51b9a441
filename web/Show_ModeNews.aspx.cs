/*
 * Shows the news page for one class. On every request it looks up the class name for the ClassId
 * request value. On first load only, it renders the "Show_ModeNews" template for that class and
 * inserts the bracketed name.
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
using CHP.Pages;
using System.Data.SqlClient;

public partial class Show_ModeNews : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// Read when the page object is built; null if ClassId is absent.
    /// </summary>
    public string YX_ID = System.Web.HttpContext.Current.Request["ClassId"];
    public string classname = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc.Check_num(YX_ID);
        Exc_sql.Open();
        int classId;
        // If parsing fails, classId stays 0, so the query asks for YX_ID=0 and classname stays
        // empty when no row matches.
        int.TryParse(YX_ID, out classId);
        string sqlStr = "select YX_ClassName from YX_NewsClass where YX_ID=" + classId;
        SqlDataReader dr = Exc_sql.Re_dr(sqlStr);
        if (dr.Read())
        {
            // For example, a class named News becomes 【News】, which later replaces
            // {$News_UrlName$}.
            classname = "【" + dr[0].ToString() + "】";
        }
        dr.Close();
        Exc_sql.Close();

        if (!IsPostBack)
        {
            String HTML = "";
            DrabeTra.DrabeTra_CMS Cms_sit = new DrabeTra.DrabeTra_CMS();
            StringBuilder sbstr = new StringBuilder();
            // Converts the raw string, not classId; a null value gives 0.
            Cms_sit._ClassID = Convert.ToInt16(YX_ID);
            HTML = Cms_sit.GetAllTag("Show_ModeNews");
            HTML = Cms_sit.GetUserTag(HTML);
            HTML = Cms_sit.ReplaceHtmlTag(HTML);
            HTML = Cms_sit.GetStaticTag(HTML);//载入静态
            HTML = HTML.Replace("{$News_UrlName$}", classname);
            sbstr.Append(HTML);
            ////替换特殊标签
            sbstr.Replace("{$Hope_Skin$}", Cms_sit.SitSkinName());
            Response.Write(sbstr.ToString());
        }
    }
}
