/*
 * User control that guards member pages and builds their shared top section. Page_Load ends the
 * response when the login cookie is absent. user_id and _username read the member's id and
 * decrypted name from that cookie on each access, keeping the last value in a backing field.
 * showviptop loads stored markup chosen through YX_WebInfo, appends stylesheet links and runs the
 * result through the CMS tag passes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;


public partial class VipUser_Top_vip : System.Web.UI.UserControl
{
  /// <summary>
    /// 会员id
    /// </summary>
    private int userid=0;
    /// <summary>
    /// Returns 0 when the cookie is missing. Convert.ToInt32 also turns a missing CH_userid value
    /// into 0, while non-numeric text throws.
    /// </summary>
    public int user_id
    {
        get
        {
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            return userid;
        }
    }
    /// <summary>
    /// 会员名
    /// </summary>
    private string name="";
    public string _username
    {
        get
        {
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                name = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            return name;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx");
            Response.End();
        }
    }
    public string showviptop()
    {
        YX_sql mssql = new YX_sql();
        string sb = "";
        System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        string heads = "<LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/main.css type=text/css rel=stylesheet><LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/index.css type=text/css rel=stylesheet>";
        string addcss = "<LINK href={$Hope_SitUrl$}{$Hope_Skin$}style/vip.css type=text/css rel=stylesheet>";
        // The subquery takes yx_top from the first YX_WebInfo row as the YX_MODcms id. If no row
        // matches, sb stays empty and only the link tags are processed.
        string viptopsql = "select yx_modcmscode from YX_MODcms where yx_id=(select top 1 yx_top from YX_WebInfo)";
        SqlDataReader RDT = mssql.Re_dr(viptopsql);
        if (RDT.Read())
        {
            sb = RDT[0].ToString();
        }
        RDT.Close();
        // The links are appended before the tag passes, so their placeholders go through the same
        // processing, with {$Hope_Skin$} replaced last.
        sb = sb + heads + addcss;
        sb = cms.GetStaticTag(sb);
        sb = cms.GetUserTag(sb);
        sb = cms.ReplaceHtmlTag(sb);
        strhtml.Append(sb);
        strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
       
        return strhtml.ToString();
    }
}
