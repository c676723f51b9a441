/*
 * Shows one news item chosen by the YX_ID query value. The title, content, add time and view count
 * are read into public fields, the stored view count is incremented, and the "YX_ShowNews"
 * template has its news placeholders filled before being written. All of this runs on first load
 * only.
 */
using System;
using System.Web.UI;
using DrabeTra;
using System.Text;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;
using System.Web.Configuration;

public partial class YX_ShowNews : System.Web.UI.Page
{

  
    YX_sql exsql = new YX_sql();
    /// <summary>
    /// Read when the page object is built, so it holds the raw query value for every handler.
    /// </summary>
    private string id = System.Web.HttpContext.Current.Request.QueryString["YX_ID"];
    public string title = "";
    public string content = "";
    public string YX_Addtime = "";
    public int ViewNum = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc.Check_num (id);
        if (!IsPostBack)
        {
            exsql.Open();
            // Convert.ToInt16 limits the id to -32768..32767; a null id converts to 0.
            string strsql = "Select YX_NewsTitle,YX_Content,YX_Addtime,YX_ViewNum from YX_News where YX_ID=" + Convert.ToInt16(id);
            SqlDataReader dr = exsql.Re_dr(strsql);
            // With no matching row the fields keep their defaults, empty text and 0.
            if (dr.Read())
            { 
                title = dr["YX_NewsTitle"].ToString();
                content = dr["YX_Content"].ToString();
                YX_Addtime = dr["YX_Addtime"].ToString();
                ViewNum=Convert.ToInt32 (dr["YX_ViewNum"]);
            }
             dr.Close();
        // The increment runs after the read, so a stored count of 5 shows as 5 and becomes 6.
        viewnews(Convert.ToInt16(id));
        string hmtpltContext = "";
        StringBuilder sb = new StringBuilder();
        DrabeTra_CMS cmsprod = new DrabeTra_CMS();
        hmtpltContext = cmsprod.GetAllTag("YX_ShowNews");
        hmtpltContext = cmsprod.GetUserTag(hmtpltContext);
        hmtpltContext = cmsprod.ReplaceHtmlTag(hmtpltContext);
        hmtpltContext = cmsprod.GetStaticTag(hmtpltContext);
        
        hmtpltContext = hmtpltContext.Replace("{$News_title$}", title);
        hmtpltContext = hmtpltContext.Replace("{$News_Addtime$}", YX_Addtime);
        hmtpltContext = hmtpltContext.Replace("{$News_ReadNums$}", ViewNum.ToString());
         hmtpltContext = hmtpltContext.Replace("{$News_Content$}", content);
        sb.Append(hmtpltContext);
        sb.Replace("{$Hope_Skin$}", cmsprod.SitSkinName());
        Response.Write(sb.ToString());
   

        }
    }
    /// <summary>
    /// Any failure of the update is swallowed, so the page still renders.
    /// </summary>
    private void viewnews(int id)
    {
        
        exsql.Open();
        string strsql = "Update YX_News set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + id;
        try
        {
            exsql.YX_ExecSql(strsql);
        }
        catch { }
        exsql.Close();
    }
}
