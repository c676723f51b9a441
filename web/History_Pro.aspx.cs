/*
 * Renders the History_Pro template by passing it first through the ArticleCMS tag pair and then
 * through the DrabeTra_CMS chain. It then substitutes the skin name and writes the result to the
 * response.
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

public partial class History_Pro : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        String Strhtml = "";
        StringBuilder stringBulider = new StringBuilder();
        DrabeTra_CMS Exc_CMS = new DrabeTra_CMS();
        ArticleCMS articleCMS = new ArticleCMS();
        Strhtml = Exc_CMS.GetAllTag("History_Pro");

        #region six 页面自定义仿模型调用标签替换
        //-----------自定义仿模型调用标签替换开始--------
        Strhtml = articleCMS.GetUserTag(Strhtml);
        Strhtml = articleCMS.ReplaceHtmlTag(Strhtml);
        //-----------自定义仿模型调用标签替换完毕--------
        #endregion

        //-----------普通系统标签替换开始-----------
        Strhtml = Exc_CMS.GetUserTag(Strhtml);
        Strhtml = Exc_CMS.ReplaceHtmlTag(Strhtml);
        Strhtml = Exc_CMS.GetStaticTag(Strhtml);
        //-----------普通系统标签替换完毕-----------
        stringBulider.Append(Strhtml);
        // The skin is replaced after all tag processing, so it also covers any {$Hope_Skin$}
        // present in the processed text.
        stringBulider.Replace("{$Hope_Skin$}", Exc_CMS.SitSkinName());
        Response.Write(stringBulider.ToString());
    }
}
