/*
 * Renders the payment page from the Worth template, filling in the request's orderid and money and
 * a block of payment buttons. The buttons come from at most two YX_Onlinepayment rows with yx_id 2
 * and a non-zero yx_hankok. Each row adds a hidden v_md5info field holding yx_hankuser and a
 * submit button labelled with yx_hankname.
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
using CHP.ProductPages;

public partial class VipUser_YX_Worth : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    string orderid = "";
    string money = "";
    string sql = "";
     string bank = "";
     
    protected void Page_Load(object sender, EventArgs e)
    {
        orderid = HttpContext.Current.Request["orderid"];
        money = HttpContext.Current.Request["money"];
        Exc_sql.Open();
        sql = "select top 2 * from YX_Onlinepayment where yx_id=2 and yx_hankok<>0";
        SqlDataReader drc = Exc_sql.Re_dr(sql);
        StringBuilder strc = new StringBuilder();
        while (drc.Read())
        {
            strc.Append("<input type=hidden name=v_md5info value='" + drc["yx_hankuser"].ToString() + "'> <input type=submit value='" + drc["yx_hankname"] + "'>");
        }
        drc.Close();
        Exc_sql.Close();

        string temp = "";
        StringBuilder strContent = new StringBuilder();
        DrabeTra_CMS DrabeTra_Skin = new DrabeTra_CMS();
        temp= DrabeTra_Skin.GetAllTag("Worth");
        temp=DrabeTra_Skin.GetUserTag(temp);
        temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        strContent.Append(temp);
        // orderid and money are HTML-encoded before insertion. A missing parameter is null,
        // HtmlEncode returns null, and StringBuilder.Replace with a null value removes the
        // placeholder.
        strContent.Replace("{$Hope_Orderid$}", HttpUtility.HtmlEncode(orderid));
        strContent.Replace("{$Hope_Money$}", HttpUtility.HtmlEncode(money));
		strContent.Replace("{$Hope_Brand$}", strc.ToString());
        strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
        temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
        Response.Write(strContent.ToString());
    }
}
