/*
 * Guards its host page on the login cookie and exposes the current user's id and decrypted name.
 * Page_Load ends the response with a message pointing to the site index when the cookie is
 * missing; the properties then return their last values, which start at 0 and empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public partial class Check_user : System.Web.UI.UserControl
{
    private int userid=0;
    private string name="";

    public int user_id
    {
        get
        {
            // The cookie is read again on every get; without it the stored field is returned
            // unchanged.
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
            }
            return userid;
        }
    }

    public string _username
    {
        get
        {
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                // The name is stored encrypted in the cookie and decoded with Decrypt on each
                // read.
                name = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            return name;
        }
    }


    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }


    }
}
