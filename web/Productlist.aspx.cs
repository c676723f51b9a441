/*
 * Renders the product list page. It resolves the class id, looks up the class name to build the
 * title prefix, and runs the Productlist_1 template through the ArticleCMS and DrabeTra_CMS
 * chains. It then fills the placeholders and writes the page. YX_ParentPath is a separate helper
 * that expands a class id into a comma-separated id list.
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
using CHP.Pages;
public partial class Productlist : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Read from the query string when the page object is built, while Page_Load uses
    /// Request["ClassID"], which also searches form, cookie and server variables.
    /// </summary>
    public string ClassID = System.Web.HttpContext.Current.Request.QueryString["ClassID"];
    protected void Page_Load(object sender, EventArgs e)
    {
        String Strhtml = "";       
        String Context = "";
        StringBuilder stringBulider = new StringBuilder();
        DrabeTra_CMS Exc_CMS = new DrabeTra_CMS();
        ArticleCMS articleCMS = new ArticleCMS();

        // Title prefix precedence: a class name found below overrides distype 6, which in turn
        // overrides the keyword. The keyword is HTML-encoded because it is echoed into the page.
        if (Request["keyword"] != null && Request["keyword"] != "")
        {
            Context = HttpUtility.HtmlEncode(Request["keyword"]) + "-";
        }
        if (Request["ClassID"] == null || Request["ClassID"] == "")
        {
            Exc_CMS._ClassID = 0;
        }
        else
        {
            // Convert.ToInt16 throws on non-numeric input or on values outside -32768 to 32767.
            // Because the result is numeric, the lookup below embeds it unquoted.
            Exc_CMS._ClassID = Convert.ToInt16(Request["ClassID"]);
        }
        if (Request["distype"] == "6")
        {
            Context = "二手闲置-";
        }
        string sql = "select yx_classname from yx_productclass where yx_id=" + Exc_CMS._ClassID.ToString();
        SqlDataReader Sqldr = Exsql.Re_dr(sql);
        // If no row matches, the prefix set earlier stays in place.
        if (Sqldr.Read())
        {
            Context = Sqldr[0].ToString() + "-";
        }
        Sqldr.Close();
        Strhtml = Exc_CMS.GetAllTag("Productlist_1");
        //-----------自定义仿模型调用标签替换开始--------
        Strhtml = articleCMS.GetUserTag(Strhtml);
        Strhtml = articleCMS.ReplaceHtmlTag(Strhtml);
        //-----------自定义仿模型调用标签替换完毕--------
        //-----------普通系统标签替换开始-----------
        Strhtml = Exc_CMS.GetUserTag(Strhtml);
        Strhtml = Exc_CMS.ReplaceHtmlTag(Strhtml);
        Strhtml = Exc_CMS.GetStaticTag(Strhtml);
        //-----------普通系统标签替换完毕-----------
        stringBulider.Append(Strhtml);
        //替换模版标签
        stringBulider.Replace("{$Hope_Context$}", "");
        stringBulider.Replace("{$Hope_Brand$}", "");
        // A class named Shoes, for example, yields Shoes- followed by the fixed list suffix.
        stringBulider.Replace("{$Hope_Type$}", Context + "商品列表-");
        stringBulider.Replace("{$Hope_Skin$}", Exc_CMS.SitSkinName());
        Response.Write(stringBulider.ToString());
    }
    public string YX_ParentPath(int YX_ID)
    {
        string strPath = "";
        string Channel = "";
        int Childrens = 0;
        Exsql.Open();
        SqlDataReader Sqldr;
        Sqldr = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID + "");
        if (Sqldr.Read())
        {
            // The class's own path is its parent path plus its id; for example, parent path 0,3
            // and id 7 give 0,3,7.
            strPath = Sqldr["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
            Childrens = Convert.ToInt16(Sqldr["YX_Child"]);
        }
        Sqldr.Close();
        int NumA;
        if (Childrens != 0)
        {
            // Appending a comma to both sides makes the prefix match exact. With strPath 0,3,7,
            // the paths 0,3,7 and 0,3,7,9 match, 0,3,71 does not, and the class itself is
            // excluded.
            SqlDataReader Sqldrc = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath+',' like '" + strPath + ",%'");
            while (Sqldrc.Read())
            {
                Channel += Sqldrc["YX_ID"].ToString() + ",";
            }
            if (Channel != "")
            {
                // Strips the trailing comma. If no descendant rows come back, the result is an
                // empty string even though YX_Child was non-zero.
                NumA = (Channel.Length - 1);
                Channel = Channel.Substring(0, NumA);
            }
            Sqldrc.Close();
            Exsql.Close();
        }
        else
        {
            // A class whose YX_Child is 0, or an id with no row, yields just its own id.
            Channel = YX_ID.ToString();
            Exsql.Close();
        }
        return Channel;
    }
}
