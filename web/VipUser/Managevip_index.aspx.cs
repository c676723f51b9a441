/*
 * Renders the member home page from the Managevip_index template on a first, non-postback request.
 * It first checks for the login cookie named by ProductCMS.GetCookieName; without it, an alert
 * script sends the browser to Default.aspx and the response ends.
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
 
public partial class VipUser_Managevip_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
            { 
                  Response.Write("<script>alert('请重新登陆！');location.href='../Default.aspx';</script>");
                // Ending here keeps the template from being written for a visitor without the
                // cookie.
                Response.End();
                
            }
            string sb = "";
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            sb = cms.GetMob("Managevip_index",cms.TemplateID());
            sb = cms.GetUserTag(sb);
            sb = cms.ReplaceHtmlTag(sb);
            sb = cms.GetStaticTag(sb);
            sb = cms.GetStaticTag(sb);

            strhtml.Append(sb);
            // The skin placeholder is replaced on the builder that is written, after all template
            // passes on sb.
            strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
            sb = cms.ReplaceHtmlTag(sb);
         
            Response.Write(strhtml.ToString());
        }
    }
}
