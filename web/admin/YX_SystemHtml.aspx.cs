/*
 * Regenerates the site's static home page. It loads the "Default" template for the current
 * template id and runs it through a fixed chain of tag-replacement steps. It then fills the poll
 * and skin placeholders and writes index.html one folder above this page. inves supplies the poll
 * markup from yx_inves, and Show_Msg reports success or failure.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

using System.Data.SqlClient;
using DrabeTra;   //数据库访问层
using CHP.Pages;


public class YX_SystemHtml : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;

    private YX_sql Exsql = new YX_sql();  //数据访问层
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            #region ---------默认页面-----------------
            Exsql.Open();
            string str = "";
            StringBuilder Txt = new StringBuilder();
            DrabeTra_CMS _cms = new DrabeTra_CMS();
            ArticleCMS content = new ArticleCMS();
            // The ArticleCMS tag passes run before the DrabeTra_CMS ones, and each tag pass is
            // followed by a ReplaceHtmlTag call.
            str = _cms.GetMob("Default", _cms.TemplateID());
            str = content.GetUserTag(str);
            str = content.ReplaceHtmlTag(str);
            str = _cms.GetUserTag(str);
            str = _cms.ReplaceHtmlTag(str);
            str = _cms.GetStaticTag(str);
            str = _cms.ReplaceHtmlTag(str);
            Txt.Append(str);
            Txt.Replace("{$Hope_Inves$}", inves());
            Txt.Replace("{$Hope_Skin$}", _cms.SitSkinName());
            string fileName = Server.MapPath(@"../") + "\\index.html";
            _cms.SetHtml(Txt, fileName);
            Exsql.Close();
            DrabeTra.DrabeTra_fc.Show_Msg("生成静态首页成功");

            #endregion
        }
        catch
        {
            // Any exception in the block above ends here with this same message, whether it came
            // from the template, the database or the file write.
            DrabeTra.DrabeTra_fc.Show_Msg("生成静态首页失败,请联系服务管理员开通网站写入权限!");
        }
    }

    #region ---------显示投票-----------
    protected string inves()
    {
        Exsql.Open();
        string SQL = "select * from yx_inves";

        SqlDataReader dr = Exsql.Re_dr(SQL);
        string strall = "<table>";
        // The first row is emitted with checked so one option is preselected, and the loop adds
        // the remaining rows unchecked. With no rows the result is an empty <table></table>.
        if (dr.Read())
        {
            strall += "<tr><td><input name=inves_radio type=radio checked value=" + dr["yx_id"].ToString() + ">" + dr["yx_invesname"].ToString() + "</td></tr>";

        }
        while (dr.Read())
        {
            strall += "<tr><td><input name=inves_radio type=radio value=" + dr["yx_id"].ToString() + ">" + dr["yx_invesname"].ToString() + "</td></tr>";
        }
        strall += "</table>";
        dr.Close();
        Exsql.Close();
        return strall;
    }
    #endregion
}
