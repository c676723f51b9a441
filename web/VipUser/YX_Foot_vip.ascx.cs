/*
 * Produces the footer HTML for member pages. It reads the template code of the YX_MODcms row
 * picked by the yx_foot value of the first YX_WebInfo row. It then runs that code through three
 * DrabeTra_CMS tag passes and puts the skin name in place of {$Hope_Skin$}.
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

public partial class VipUser_Foot_vip : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            
        }
    }
    public string showvipfoot()
    {
        YX_sql sql_a = new YX_sql();
        string tepstr = "";
        StringBuilder strContent = new StringBuilder();
        DrabeTra_CMS DrabeTra_Skin = new  DrabeTra_CMS(); 
        // Column order matters, because tp[1] below is yx_modcmscode.
        string sql = "select yx_modcmsname,yx_modcmscode from YX_MODcms where yx_id=(select top 1 yx_foot from YX_WebInfo)";
        SqlDataReader tp = sql_a.Re_dr(sql);
        // With no matching row, tepstr stays empty and the tag passes run on an empty string.
        if (tp.Read())
        {
            tepstr = tp[1].ToString();
        }
        tp.Close();
        tepstr=DrabeTra_Skin.GetStaticTag(tepstr);
        tepstr= DrabeTra_Skin.GetUserTag(tepstr);
        tepstr = DrabeTra_Skin.ReplaceHtmlTag(tepstr);
        strContent.Append(tepstr);
        strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
        
        return strContent.ToString();
    }
}
