/*
 * Builds the order-confirmation page. It picks a payment link from the posted gateway choice and
 * runs the OkOrderSave template through the ArticleCMS passes, then the DrabeTra_CMS passes. It
 * then inserts the link and fills in the HTML-encoded total and order id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using CHP;
using CHP.Pages;


public partial class OkOrderSave : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        string YX_NPost = "";
        // Only codes 1, 2 and 3 map to a carrier name. Any other value leaves it empty, and the
        // text goes unencoded into the Alipay link.
        switch (Request["Post"])
        {
            case "1":
                YX_NPost = "EMS";
                break;
            case "2":
                YX_NPost = "POST";
                break;
            case "3":
                YX_NPost = "EXPRESS";
                break;
        }
        string Pay = "";
        if (Request["Alipay"] == "支付宝")
        {
            // The amount and order id are URL-encoded before going into the gateway query string.
            Pay = "<a href=payonline/Alipay/StandardPay.aspx?proPrice=" + HttpUtility.UrlEncode(Request["SumPri"]) + "&proName=" + HttpUtility.UrlEncode(Request["Order"]) + "&proPost=" + YX_NPost + "><img src=\"{$Hope_SitUrl$}{$Hope_Skin$}images/Alipay1.gif\" border=0></a>";
        }
        else if (Request["Alipay"] == "网银在线")
        {
            Pay = "<a href=payonline/chinabank/Send.aspx?v_amount=" + HttpUtility.UrlEncode(Request["SumPri"]) + "&v_oid=" + HttpUtility.UrlEncode(Request["Order"]) + "><img src=\"{$Hope_SitUrl$}{$Hope_Skin$}images/12060.gif\" border=0></a>";
        }
        else
        {
            Pay = "";
        }
        #region
        string temp = "";
        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
        CHP.Pages.ArticleCMS acms = new CHP.Pages.ArticleCMS();
        StringBuilder builder = new StringBuilder();

        temp = cms.GetAllTag("OkOrderSave");
        temp = acms.GetUserTag(temp);
        temp = acms.ReplaceHtmlTag(temp);
        temp = cms.GetUserTag(temp);
        temp = cms.ReplaceHtmlTag(temp);
        // Inserted before GetStaticTag and the skin replace, so the {$Hope_SitUrl$} and
        // {$Hope_Skin$} inside the link pass through those steps too.
        temp = temp.Replace("{$Hope_Alipay$}", Pay);

        temp = cms.GetStaticTag(temp);

        builder.Append(temp);
        builder.Replace("{$Hope_SumPrice$}", HttpUtility.HtmlEncode(Request["SumPri"]));
        builder.Replace("{$Hope_OrderID$}", HttpUtility.HtmlEncode(Request["Order"]));
        builder.Replace("{$Hope_Skin$}", cms.SitSkinName());
        #endregion

        Response.Write(builder.ToString());
    }
}
