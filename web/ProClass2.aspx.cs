/*
 * Serves the ProClass2 template through the ArticleCMS tag passes and then the DrabeTra_CMS
 * passes. YX_ParentPath lists a product class's descendant ids from YX_ProductClass.
 */
using System;
using System.Data.SqlClient;
using System.Text;

public partial class ProClass2 : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Read from the query string when the page object is created; it is null if ClassID is absent.
    /// </summary>
    public string ClassID = System.Web.HttpContext.Current.Request.QueryString["ClassID"];
    #region
    protected void Page_Load(object sender, EventArgs e)
    {
        string temp = "";
        StringBuilder builder = new StringBuilder();
        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
        CHP.Pages.ArticleCMS acms = new CHP.Pages.ArticleCMS();

        #region 结果
        temp = cms.GetAllTag("ProClass2");
        temp = acms.GetUserTag(temp);
        temp = acms.ReplaceHtmlTag(temp);
       
        temp = cms.GetUserTag(temp);
        temp = cms.ReplaceHtmlTag(temp);
        temp = cms.GetStaticTag(temp);

        builder.Append(temp);

        builder.Replace("{$Hope_Skin$}", cms.SitSkinName());
        #endregion
        Response.Write(builder.ToString());
    }
    #endregion
    #region 分类路径
    public string YX_ParentPath(int YX_ID)
    {
        string YX_ParentPath = "";
        string str = "";
        int YX_Child = 0;
        Exsql.Open();
        // If no row matches, YX_Child stays 0, so the method returns just the id.
        SqlDataReader rs = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID);
        if (rs.Read())
        {
            YX_ParentPath = rs["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
            YX_Child = Convert.ToInt16(rs["YX_Child"]);
        }
        rs.Close();
        if (YX_Child != 0)
        {
            // For class 7 with stored path "0,3", the pattern is "0,3,7,%". This matches
            // descendants at every depth but not class 7 itself. Appending ',' to each path lets a
            // direct child, whose path is "0,3,7", match too.
            SqlDataReader rs1 = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath+',' like '" + YX_ParentPath + ",%'");
            while (rs1.Read())
            {
                str = str + rs1["YX_ID"].ToString() + ",";
            }
            if (str != "")
            {
                int intss = str.Length - 1;
                // Drops the trailing comma, giving for example "8,9". If the class has children
                // flagged but none are found, the result is empty.
                str = str.Substring(0, intss);
            }
            rs1.Close();

            Exsql.Close();
        }
        else
        {
            str = YX_ID.ToString();
            Exsql.Close();
        }
            
        return str;
    }
    #endregion
}
