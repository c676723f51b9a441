/*
 * Renders the checkout page for a logged-in buyer. It loads the buyer's saved delivery addresses
 * and the requested product, and sets the next price to the highest amount recorded for that
 * product plus the product's price step. These values are then filled into the "Basket_cj"
 * template, which is written straight to the response. All work happens on the first request, and
 * a postback renders nothing. Each SqlDataReader is read and closed before the next query is
 * issued.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using CHP.Pages;
using CHP;

public partial class Basket_cj : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Read from the query string or form when the page object is created. It is parsed to an int
    /// for the product query and echoed HTML-encoded into the template.
    /// </summary>
    string id = HttpContext.Current.Request["YX_ID"];
    public int userid =0;
    double dz = 10;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without the site's login cookie the user gets a login prompt, and Response.End stops the
        // request.
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "Yx_VipLogin.aspx");
            Response.End();
        }
        else
        {
            // Convert.ToInt32 turns a missing CH_userid value into 0 and throws on non-numeric
            // text.
            userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        string MyPageTemplate="";
        string buyname = "";
        string proname = "";
        string yunfei = "";
        string sr_dz="";
        string proj_jg = "";
        double curr_jg =0;
        double jjfd=0;
        double cjprice=0;
        if (!IsPostBack)
        {
            int proid = 0;
            // A missing or non-numeric YX_ID leaves proid at 0.
            int.TryParse(id, out proid);
            // The count decides whether any address markup is built. The reader below is opened
            // either way and closed after the branch.
            int pipai_count = Exsql.YX_Execint("select count(yx_id) from yx_promanger where yx_userid=" + userid + "");
            string sr_dz_sql = "select * from yx_promanger where yx_userid=" + userid + "";
            SqlDataReader dr_sr_dz = Exsql.Re_dr(sr_dz_sql);
            if (pipai_count > 0)
            {
                // Builds one radio button per saved address, valued by its yx_id, with the text
                // fields HTML-encoded. Clicking the new-address image shows the hidden 'xs' block
                // and sets the hidden 'news' field to 0. Picking a radio hides the block and sets
                // 'news' back to 1, so the posted form says which address source to use.
                sr_dz = "<tr><td width=18% align=right valign=top >选择收货地址：</td><td align=left class=desc><img onclick=document.getElementById('xs').style.display='';document.getElementById('news').value='0'; src=images/new_address.gif>";
                while (dr_sr_dz.Read())
                {
                    sr_dz += "<div style='color:#808080;font-size:14px'><input type=radio onclick=document.getElementById('xs').style.display='none';document.getElementById('news').value='1'; checked name=dz value=" + Convert.ToInt32(dr_sr_dz["yx_id"]) + ">" + HttpUtility.HtmlEncode(Convert.ToString(dr_sr_dz["yx_userproname"])) + ";" + HttpUtility.HtmlEncode(dr_sr_dz["yx_userpromoble"].ToString()) + "/" + HttpUtility.HtmlEncode(dr_sr_dz["yx_userprotel"].ToString()) + ";" + HttpUtility.HtmlEncode(dr_sr_dz["yx_userproaddress"].ToString()) + ";(" + HttpUtility.HtmlEncode(dr_sr_dz["yx_userpropost"].ToString()) + ")</div>";
                }
                sr_dz += "</td></tr>";
                // The manual entry form starts hidden with 'news' defaulting to 1. The 'checkd'
                // checkbox asks to keep the typed address as a saved one.
                sr_dz += "<tr><td colspan=2><div id=xs style='display:none'><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc>";
                sr_dz += "<input name=news value=1 id=news type=hidden size=80 maxlength=100/><input dataType=Chinese  name=yx_userproname  msg=收货人姓名只能为中文  id=Precvinfo size=80 maxlength=100/></td></tr>";
                sr_dz += "<tr id=yx_shdz><td width=18% align=right valign=top >联系电话：</td><td align=left class=desc>";
                sr_dz += "<input name=yx_userprotel id=yx_userprotel size=80 maxlength=100/></td></tr>";
                sr_dz += "<tr id=yx_shdz><td width=18% align=right valign=top >联系手机：</td><td align=left class=desc>";
                sr_dz += "<input name=yx_userpromoble id=yx_userpromoble size=80 maxlength=100/></td></tr>";
                sr_dz += "<tr id=yx_shdz><td width=18% align=right valign=top >详细收货地址：</td><td align=left class=desc>";
                sr_dz += "<input name=yx_userproaddress id=yx_userproaddress size=80 maxlength=100/>";
                sr_dz += "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top >邮政编码：</td>";
                sr_dz += "<td align=left class=desc><input name=yx_userpropost id=yx_userpropost size=80 maxlength=100/>";
                sr_dz += "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top></td>";
                sr_dz += "<td align=left class=desc><div style=color:#808080><input type=checkbox value=1 name=checkd />保存为常用地址</div></td></tr></table></div></td></tr>";
            }
            else
            {
                
            }
            // Closed whether or not any addresses were read. With none saved, sr_dz stays empty
            // and the address placeholder renders as nothing.
            dr_sr_dz.Close();
            dr_sr_dz.Dispose();
            // Only a verified product (yx_veri=1) with id proid is loaded, joined to its owner's
            // account to get the name placed in the buyer-name slot.
            string sql = "select yx_user,yx_product.yx_id,yx_product.YX_AddTime,yx_product.YX_proyxq,yx_product.yx_userid,yx_productname,yx_proprice,yx_yhdyf,yx_py,yx_kd,yx_gmcount,yx_projjfd from yx_product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where yx_veri=1 and yx_id=" + proid + "";
            SqlDataReader dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                // Nobody can buy their own product: the request ends when the logged-in id equals
                // the product's owner id.
                if (userid == Convert.ToInt32(dr["yx_userid"]))
                {
                    global::DrabeTra.DrabeTra_fc.Show_Msg("你不能购卖自已的商品");
                    Response.End();
                }
                global::DrabeTra.SolsaLio_Product SSx = new global::DrabeTra.SolsaLio_Product();
                // Getprosj is given the add time and yx_proyxq. A negative result ends the request
                // with a sale-period-over message.
                int iszd = SSx.Getprosj(dr["YX_AddTime"].ToString(), Convert.ToInt32(dr["YX_proyxq"]));
                if (iszd < 0)
                {
                    global::DrabeTra.DrabeTra_fc.Show_Msg("此商品购卖时间已结束，不能再交易");
                    Response.End();
                }
                buyname = dr["yx_user"].ToString();
                proname = dr["yx_productname"].ToString();
                    // The listed price is the starting current price, replaced below if any amount
                    // has been recorded for this product.
                    curr_jg = Convert.ToDouble(dr["yx_proprice"]);
                jjfd = Convert.ToDouble(dr["yx_projjfd"]);
                    // When yx_yhdyf is 2, the buyer picks one of two shipping methods priced from
                    // yx_py and yx_kd. Any other value posts a hidden 1 and shows a no-postage
                    // label.
                    if (Convert.ToInt32(dr["yx_yhdyf"]) == 2)
                    {
                        yunfei = "<input type=hidden value=2 name=yx_yhdyf><input type=radio checked value=1 name=yhfs>平邮:" + dr["yx_py"].ToString() + "元&nbsp;<input type=radio value=2 name=yhfs>快递:" + dr["yx_kd"].ToString() + "元";
                    }
                    else
                    {
                        yunfei = "<input type=hidden value=1 name=yx_yhdyf>无邮费";
                    }
            }
            else
            {

            }
            // If no product matched, the names stay empty and both prices stay 0, but the max
            // query below still runs.
            dr.Close();
            dr.Dispose();
            Exsql.Open();
            // MAX returns one row even when nothing matches, holding NULL. Its ToString is empty,
            // so curr_jg keeps the listed price.
            string cj_max = "select max(yx_reusercj) from yx_paipai where yx_proid="+proid+"";
            SqlDataReader dr_cjmax = Exsql.Re_dr(cj_max);
            if (dr_cjmax.Read())
            {
                if (dr_cjmax[0].ToString() != null && dr_cjmax[0].ToString() != "")
                {
                    curr_jg = Convert.ToDouble(dr_cjmax[0]);
                }
            }
            // Example: highest recorded amount 120 and step 5 give 125. With no records and a
            // listed price of 100, the result is 100 + 5 = 105.
            cjprice = Convert.ToDouble(curr_jg) + Convert.ToDouble(jjfd);
            // The computed price is also posted back as hidden field dq_price.
            proj_jg = "<input type=hidden name=dq_price value="+cjprice+">";
            dr_cjmax.Close();
            dr_cjmax.Dispose();

            StringBuilder sb = new StringBuilder();
            DrabeTra.DrabeTra_CMS DrabeTra = new DrabeTra.DrabeTra_CMS();
            CHP.Pages.ArticleCMS acms = new ArticleCMS();
            // The template passes run in a fixed order: ArticleCMS tags first, then DrabeTra_CMS
            // user, HTML and static tags. The page-specific placeholders are replaced only
            // afterwards.
            MyPageTemplate = DrabeTra.GetAllTag("Basket_cj");
            MyPageTemplate = acms.GetUserTag(MyPageTemplate);
            MyPageTemplate = acms.ReplaceHtmlTag(MyPageTemplate);
            MyPageTemplate = DrabeTra.GetUserTag(MyPageTemplate);
            MyPageTemplate = DrabeTra.ReplaceHtmlTag(MyPageTemplate);
            MyPageTemplate = DrabeTra.GetStaticTag(MyPageTemplate);
            // The address and shipping snippets go in as raw markup, while buyer name, product
            // name and id are HTML-encoded.
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_shdz$}", sr_dz);
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_buy$}", HttpUtility.HtmlEncode(buyname));
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_proname$}", HttpUtility.HtmlEncode(proname));
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_price$}", curr_jg.ToString());
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_jjprice$}", jjfd.ToString());
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_cjprice$}", cjprice.ToString()+proj_jg.ToString());
            MyPageTemplate = MyPageTemplate.Replace("{$yx_basket_yhfs$}", yunfei);
            MyPageTemplate = MyPageTemplate.Replace("{$yx_id$}", HttpUtility.HtmlEncode(id));
            sb.Append(MyPageTemplate);
            // Remaining shared placeholders are cleared, the page type label is set to the
            // purchase-process title, and the site skin name is filled in before writing.
            sb.Replace("{$Hope_Context$}", "");
            sb.Replace("{$Hope_Brand$}", "");
            sb.Replace("{$Hope_Type$}", "商品购买流程");
            sb.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
            Response.Write(sb.ToString());
        }
    }
}
