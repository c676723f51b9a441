/*
 * Shows the member sidebar's shop link. On load it reads the user id from the site cookie and
 * passes it to YX_Save.shopkd. Depending on the result, it either links to the user's shop page or
 * hides the mg panel and points the link to Vipuseryz.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public class VipUser_Left_vip : System.Web.UI.UserControl
{
	protected HyperLink HyperLink1;
	protected Panel mg;
	protected void Page_Load(object sender, EventArgs e)
	{
		DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
		// The cookie named by GetCookieName must be present. A missing CH_userid value converts to
		// 0.
		int user_id=Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
		if(DrabeTra.YX_Save.shopkd(user_id,1)==0){
			// The shop page is keyed by the decrypted CH_username from the same cookie,
			// path-encoded before it is appended.
			HyperLink1.NavigateUrl="../showshop.aspx?uin="+ Server.UrlPathEncode(CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]));
		}else{
			mg.Visible=false;
			HyperLink1.Text="你还没有开通店铺";
			HyperLink1.NavigateUrl="Vipuseryz.aspx";
		}
	}
}
