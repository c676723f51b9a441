/*
 * Builds the purchase-confirmation page for one product and the logged-in buyer. Page_Load first
 * takes the buyer id from the site cookie. On first load it reads the buyer's saved delivery
 * addresses into an HTML fragment: radio choices plus a form for a new address. It then loads the
 * product named by YX_ID, stops for the buyer's own product or one whose sale period has ended,
 * and works out postage options and the quantity that may be bought. These fragments fill the page
 * placeholders of the "Basket" template after the CMS tag passes, and the page is written straight
 * to the response.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DrabeTra;
using System.Text;
using System.Data.SqlClient;

public partial class Basket : System.Web.UI.Page
{
    /// <summary>
    /// SQL helper used for the address count, the address reader and the product reader.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Read from the combined request collection when the page object is built; it can be null or
    /// non-numeric, and is only parsed later with TryParse.
    /// </summary>
    private string id=System.Web.HttpContext.Current.Request["YX_ID"];
    private double dz = 10;
    /// <summary>
    /// Set at the start of every Page_Load from the cookie, then used to filter saved addresses and
    /// to block buying one's own product.
    /// </summary>
    public int userid;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Without the login cookie there is no buyer, so the message points to the login page and
        // Response.End stops the request before any query runs.
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录","Yx_VipLogin.aspx");
            Response.End();
        }
        else
        {
            // Convert.ToInt32 turns a missing CH_userid value into 0 and throws on non-numeric
            // text.
            userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);

        }

        string YX_result = "";
        // These values fill template placeholders at the end; any that a branch below does not set
        // stay empty in the output.
        string yx_user = "", yx_proname = "", yx_price = "", yx_yhdfs = "", yx_gmxz="",yx_gmcount="";
        string yx_shdz = "";
        // Hold the last saved address read, used to prefill the new-address form.
        string yx_userproname="",yx_userpromoble="",yx_userprotel="",yx_userproaddress="",yx_userpropost="";

        if (!IsPostBack) 
        {
            // The count picks the layout: with saved addresses they appear as radio choices and
            // the entry form starts hidden; with none, only the visible form is shown.
            int dwcount=Exsql.YX_Execint("select count(yx_id) from yx_promanger where yx_userid="+userid+"");


            string yx_intidi0 = "select * from yx_promanger where yx_userid=" + userid + "";
            // Opened before the count check and closed after the fragment is built, whether or not
            // any rows came back.
            System.Data.SqlClient.SqlDataReader yx_dr0 = Exsql.Re_dr(yx_intidi0);

           

            if (dwcount > 0)
            {

                // The image button shows the hidden div 'xs' and sets the hidden field 'news' to
                // 0, marking that a new address is being entered.
                yx_shdz = "<tr><td width=18% align=right valign=top >选择收货地址：</td>"
                +"<td align=left class=desc><img onclick=document.getElementById('xs').style.display='';document.getElementById('news').value='0'; style='cursor:hand' src=images/new_address.gif>";

                // Each saved address becomes a radio valued with its row id, with the fields
                // HTML-encoded. Every radio carries 'checked', so the browser leaves the last one
                // selected. Clicking a radio hides the form again and sets news back to 1.
                while (yx_dr0.Read())
                {
                    yx_shdz = yx_shdz + "<div style='color:#808080;font-size:14px'><input type=radio onclick=document.getElementById('xs').style.display='none';document.getElementById('news').value='1'; checked name=dz value=" + Convert.ToInt32(yx_dr0["yx_id"]) + ">" + HttpUtility.HtmlEncode(Convert.ToString(yx_dr0["yx_userproname"])) + ";" + HttpUtility.HtmlEncode(yx_dr0["yx_userpromoble"].ToString()) + "/" + HttpUtility.HtmlEncode(yx_dr0["yx_userprotel"].ToString()) + ";" + HttpUtility.HtmlEncode(yx_dr0["yx_userproaddress"].ToString()) + ";(" + HttpUtility.HtmlEncode(yx_dr0["yx_userpropost"].ToString()) + ")</div>";
                    
                    // Overwritten on every row, so after the loop these hold the last address
                    // returned; with three saved addresses the form is prefilled with the third.
                    yx_userproname=Convert.ToString(yx_dr0["yx_userproname"]);
                    yx_userpromoble=Convert.ToString(yx_dr0["yx_userpromoble"]);
                    yx_userprotel=Convert.ToString(yx_dr0["yx_userprotel"]);
                    yx_userproaddress=Convert.ToString(yx_dr0["yx_userproaddress"]);
                    yx_userpropost=Convert.ToString(yx_dr0["yx_userpropost"]);
                    
                }
                yx_shdz = yx_shdz + "</td></tr>";
               

               // With saved addresses the form div starts hidden and news starts at 1, the same
               // value a radio click sets.
               yx_shdz = yx_shdz + "<tr><td colspan=2><div id=xs style='display:none'><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=1 id=news type=hidden size=80 maxlength=100/><input value='" + yx_userproname + "' dataType=Chinese msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";





            }
            else
            {


                // No saved addresses: the form is visible and news starts at 0, as after the
                // new-address button. The prefill values are empty here because the loop never
                // ran.
                yx_shdz = yx_shdz + "<tr><td colspan=2><div id=xs><table><tr><td width=18% align=right valign=top>收货人姓名：</td><td align=left class=desc><input name=news value=0 id=news type=hidden size=80 maxlength=100/><input dataType=Chinese value='" + yx_userproname + "' msg=收货人姓名只能为中文 name=yx_userproname id=Precvinfo size=80 maxlength=100/>";
            }



            // From here on the rows are shared by both layouts and sit inside the 'xs' div and
            // table opened above.
            yx_shdz = yx_shdz + "</td></tr>";



            

            yx_shdz = yx_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系电话：</td><td align=left class=desc>";



            yx_shdz = yx_shdz + "<input name=yx_userprotel id=yx_userprotel size=80 value='" + yx_userprotel + "' dataType=Phone msg=请填写正确的电话号码 maxlength=100/><br>参照格式:000-00000000</td></tr>";


            



            yx_shdz = yx_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >联系手机：</td><td align=left class=desc>";





            yx_shdz = yx_shdz + "<input name=yx_userpromoble id=yx_userpromoble size=80 value='" + yx_userpromoble + "'  maxlength=100 dataType=Mobile msg=请填写正确的手机号码 /></td></tr>";



            yx_shdz = yx_shdz + "<tr id=yx_shdz><td width=18% align=right valign=top >详细收货地址：</td><td align=left class=desc>"; 



            yx_shdz = yx_shdz + "<input name=yx_userproaddress id=yx_userproaddress size=80 value='" + yx_userproaddress + "' maxlength=100 dataType=Require msg=请填写详细收货地址>";



            yx_shdz = yx_shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top >邮政编码：</td>";



            yx_shdz = yx_shdz + "<td align=left class=desc><input name=yx_userpropost id=yx_userpropost  value='" + yx_userpropost + "' size=80 maxlength=100 dataType=Zip msg=请填写正确的邮政编码>";



            yx_shdz = yx_shdz + "</td></tr><tr id=yx_shdz><td width=18% align=right valign=top></td>";



            // The checkbox 'checkd' offers to keep the entered address. The product id goes back
            // in a hidden field, encoded and with single quotes turned into &#39; so it cannot
            // close the single-quoted attribute.
            yx_shdz = yx_shdz + "<td align=left class=desc><div style=color:#808080><input type=checkbox value=1 name=checkd />保存为常用地址</div></td></tr></table></div></td></tr><input type=hidden value='" + HttpUtility.HtmlEncode(Convert.ToString(id)).Replace("'", "&#39;") + "' name=yx_id>";

            // The address reader is released here, before the product reader is opened.
            yx_dr0.Close();
            yx_dr0.Dispose();




            int proid;
            // TryParse leaves proid at 0 for a null or non-numeric id, so the query below then
            // runs with yx_id=0.
            int.TryParse(id, out proid);

            // Only products with yx_veri=1 are selected; the join with yx_userinfo supplies the
            // seller's name (yx_user).
            string yx_intidi = "select yx_user,yx_product.yx_id,yx_product.YX_AddTime,yx_product.YX_proyxq,yx_product.yx_userid,yx_productname,yx_proprice,yx_yhdyf,yx_py,yx_kd,yx_EMS,yx_gmcount,yx_kcnum from yx_product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where yx_veri=1 and yx_id=" + proid + "";
            SqlDataReader yx_dr = Exsql.Re_dr(yx_intidi);

            if (yx_dr.Read())
            {
                // A buyer whose id matches the product's owner is stopped here with a message, and
                // Response.End ends the request.
                if (userid == Convert.ToInt32(yx_dr["yx_userid"]))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你不能购卖自已的商品");
                    Response.End();
                }
				
				DrabeTra.SolsaLio_Product drabetra_product = new DrabeTra.SolsaLio_Product();
				// Getprosj gets the add time and YX_proyxq; the code treats a negative result as
				// the sale period having ended.
				int StrJA=drabetra_product.Getprosj(yx_dr["YX_AddTime"].ToString(),Convert.ToInt32(yx_dr["YX_proyxq"]));
				
				if(StrJA<0)
				{
				DrabeTra.DrabeTra_fc.Show_Msg("此商品购b卖时间已结束，不能再交易");
                        Response.End();
				}
					
				

                yx_user = yx_dr["yx_user"].ToString();
                yx_proname = yx_dr["yx_productname"].ToString();
                yx_price = yx_dr["yx_proprice"].ToString();

                // yx_yhdyf equal to 2 offers three priced delivery choices with ordinary post
                // preselected; any other value renders "no postage". In both cases the hidden
                // yx_yhdyf field repeats the mode.
                if (Convert.ToInt32(yx_dr["yx_yhdyf"]) == 2)//有邮费
                {

                    yx_yhdfs = "<input type=hidden value=2 name=yx_yhdyf><input type=radio checked value=1 name=yhfs>平邮:" + yx_dr["yx_py"].ToString() + "元&nbsp;<input type=radio value=2 name=yhfs>快递:" + yx_dr["yx_kd"].ToString() + "元<input type=radio value=3 name=yhfs>EMS:" + yx_dr["yx_EMS"].ToString() + "元";


                }
                else//无邮费
                {
                    yx_yhdfs = "<input type=hidden value=1 name=yx_yhdyf>无邮费";
                }

                // The limit shown is the per-buyer cap bounded by stock. If yx_gmcount is 0 the
                // stock alone is the cap; otherwise the smaller of the two wins. For example, cap
                // 5 and stock 3 give "1至3" and gmcount "3", while cap 5 and stock 8 give 5. Equal
                // values take the else branch, which gives the same number.
                if (Convert.ToInt32(yx_dr["yx_gmcount"]) == 0)
                {
					if(Convert.ToInt32(yx_dr["yx_kcnum"])>0){
                    yx_gmxz = "你可以购买1至" + Convert.ToInt32(yx_dr["yx_kcnum"]) + "个商品";
                    yx_gmcount=yx_dr["yx_kcnum"].ToString();
					}else{
					// Out of stock: only a message is shown here, and the quantity placeholders
					// stay empty.
					DrabeTra.DrabeTra_fc.Show_Msg("已经没有库存");
					}

                }else{

					if(Convert.ToInt32(yx_dr["yx_kcnum"])>Convert.ToInt32(yx_dr["yx_gmcount"])){
					yx_gmxz = "你可以购买1至" + Convert.ToInt32(yx_dr["yx_gmcount"]) + "个商品";
					yx_gmcount=yx_dr["yx_gmcount"].ToString();
					}else{
					yx_gmxz = "你可以购买1至" + Convert.ToInt32(yx_dr["yx_kcnum"]) + "个商品";
					yx_gmcount=yx_dr["yx_kcnum"].ToString();
					
					}
                }


            }
            else
            {
                // Product not found or not verified: the product placeholders stay empty.
                DrabeTra.DrabeTra_fc.Show_Msg("不存在改商品");
            }

            yx_dr.Close(); 
            yx_dr.Dispose();

            StringBuilder stb = new StringBuilder();
            DrabeTra_CMS Str = new DrabeTra_CMS();
            CHP.Pages.ArticleCMS CHO = new CHP.Pages.ArticleCMS();

            // The template goes through the generic tag passes first; the page-specific
            // placeholders are replaced only after them.
            YX_result = Str.GetAllTag("Basket");
            YX_result = CHO.GetUserTag(YX_result);
            YX_result = CHO.ReplaceHtmlTag(YX_result);
            YX_result = Str.GetUserTag(YX_result);
            YX_result = Str.ReplaceHtmlTag(YX_result);

			

            YX_result = Str.GetStaticTag(YX_result);
            // The address fragment is inserted as built HTML; the other values fill the seller,
            // name, price, delivery, limit and quantity slots.
            YX_result = YX_result.Replace("{$yx_basket_shdz$}", yx_shdz);
            YX_result = YX_result.Replace("{$yx_basket_buy$}", yx_user);//商家
            YX_result = YX_result.Replace("{$yx_basket_proname$}", yx_proname);//商品名称
            YX_result = YX_result.Replace("{$yx_basket_price$}", yx_price);//商品价格
            YX_result = YX_result.Replace("{$yx_basket_yhfs$}", yx_yhdfs);//配送方式
            YX_result = YX_result.Replace("{$yx_basket_gmxz$}", yx_gmxz);//购买限制
            YX_result = YX_result.Replace("{$yx_basket_gmcount$}", yx_gmcount);//购买数量
            stb.Append(YX_result);
            // Title markers: the product name fills Hope_Context, Hope_Brand is cleared and
            // Hope_Type names the page as a purchase confirmation.
            stb.Replace("{$Hope_Context$}", yx_proname);
            stb.Replace("{$Hope_Brand$}", "");
            stb.Replace("{$Hope_Type$}", "-确认购买-");
            stb.Replace("{$Hope_Skin$}", Str.SitSkinName());
            Response.Write(stb.ToString());


        }
      
    }
}
