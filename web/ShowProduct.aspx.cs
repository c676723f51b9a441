/*
 * Builds and writes a complete product detail page for the product whose id arrives as YX_MID. On
 * a first request, Page_Load may first handle one of two actions: saving the product to the
 * signed-in user's collection, or storing a posted comment. Each action shows a message and ends
 * the response, so no page is rendered. Otherwise it loads the product through
 * DrabeTra.SolsaLio_Product and copies it into the public fields. It then queries orders or bids,
 * the seller's shop and ratings, attributes and comments, and turns each into an HTML fragment.
 * Finally it loads the ShowProduct template, replaces its {$...$} tokens with those fragments,
 * writes the text and ends the response. js and defaultskin read the same exsql helper, and js
 * also reads userid.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using System.Web.SessionState;

public partial class ShowProduct : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Read once in the field initializer while the page is being constructed. The HttpRequest
    /// indexer searches QueryString, Form, Cookies and ServerVariables in that order. The value
    /// stays a string: SQL uses go through Convert.ToInt32, while redirect URLs and the template
    /// receive the raw text.
    /// </summary>
    public string id = HttpContext.Current.Request["YX_MID"];
    public string proname1;
    public string probm;
    public string prodw;
    public string prowht;
    public string procon;
    public string YX_Bpic;
    public string YX_Spic;
    public string prospric;
    public string proxxcon;
    public string prodzpric;
    public string Dzstr;
    public string classname;
    public string Prokc;
    public string strgmfs;
    public string stryfdyf;
    public string strgmfspic;
    public string strsf;
    public string strcs;
    public string strbx;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public string strxx;
    public string sysj;
    public string xxqk;
    public string proskin;
    public string yx_zffs;
    public string comity;
    public string num;
    /// <summary>
    /// Target quantity copied from the product. For a group buy it is compared with the stock count
    /// to choose the buy-button state, and at the end of Page_Load the total ordered quantity is
    /// subtracted from it.
    /// </summary>
    public int yx_num = 0;
    public int classid;
    public int YXProyb;
    public int YX_Progmfs;
    public int YX_Proyfdyf;
    public int yx_sf;
    public int yx_cs;
    public int YXviewnum;
    public int userid;
    public int YX_Probx;
    public int YX_Prohp;
    public int YX_cSendType;
    public int YX_Proyxq;
    public int skinid;
    public int yx_zt;
    /// <summary>
    /// One helper instance serves the whole request. Page_Load opens it before the two inserts,
    /// because they build SqlCommands on exsql.con directly; the other queries go through its
    /// Re_dr, YX_GetObj, YX_Execint and YX_ExecSql methods.
    /// </summary>
    DrabeTra.YX_sql exsql = new DrabeTra.YX_sql();
    public Double YX_Propy;
    public Double YX_Prokd;
    public Double YX_EMS;
    public int kcnum, endnum;
    public string Hope_gmfs;
    public string Hope_xxjl;
    StringBuilder sql = new StringBuilder();
    /// <summary>
    /// Response cookie that carries the comma-separated list of product ids viewed in this browser;
    /// its value is extended on every first-load view.
    /// </summary>
    HttpCookie Cooki = new HttpCookie("showpro");
    public string Lab;
    /// <summary>
    /// All work happens only when IsPostBack is false. The order matters: the raw id is checked,
    /// the cookie user is read, the connection is opened, the side actions run (each ends the
    /// response), and then the data is gathered and the template filled. Response.End at the bottom
    /// stops the normal .aspx rendering.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Lab = Request["Lab"];
        // Runs on every request, postbacks included, on the raw YX_MID value; the same value is
        // passed again as id once inside the first-load branch.
        DrabeTra.DrabeTra_fc.Check_num(Request["YX_MID"]);
        if (!IsPostBack)
        {
            //获取当前用户ID和用户名
            int userids=0;
            string userNames = "";
            // Without the site cookie, userids stays 0 and userNames stays empty. Later code
            // treats these defaults as "not signed in": the login checks test userNames, and the
            // comment block tests userids against 0.
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                // Convert.ToInt32 of a null string returns 0, so a cookie without CH_userid reads
                // as user 0; a non-numeric value throws FormatException instead.
                userids = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
                // The stored name is decrypted by ProductCMS.Decrypt. Because its result for a
                // missing value is not known here, the login checks below test for both null and
                // empty.
                userNames = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            exsql.Open();

            DrabeTra.DrabeTra_fc.Check_num(id);

            DrabeTra.DrabeTra_CMS cc = new DrabeTra.DrabeTra_CMS();
            string Name = "";
            //判断是否为收藏
            if (Request.QueryString["Proname"] != null)
            {
                Name = Request.QueryString["Proname"];
            }
            // The branch runs when Proname is non-empty and Flag is anything but the empty string.
            // A Flag that is missing gives null, which also differs from "", so the branch runs in
            // that case too.
            if (Request.QueryString["Flag"] != "" && Name != "")
            {
                if (userNames == null || userNames == "")
                {
                    // Show_Msg emits the message and a target page. Response.End then aborts the
                    // request, so nothing after this point runs for a signed-out user.
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    Response.End();
                }
                else
                {

                    // Stores one collection row: the signed-in name, the product name taken from
                    // the query string, the numeric product id and the current server time. All
                    // four values are bound as parameters.
                    string sqlstr = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_CollTime) values (@YX_CollUser,@YX_CollName,@YX_CollID,@YX_CollTime)";
                    SqlCommand cmd = new SqlCommand(sqlstr,exsql.con);
                    cmd.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                    cmd.Parameters["@YX_CollUser"].Value = userNames.ToString();

                    cmd.Parameters.Add(new SqlParameter("@YX_CollName", SqlDbType.VarChar, 50));
                    cmd.Parameters["@YX_CollName"].Value = Name;

                    cmd.Parameters.Add(new SqlParameter("@YX_CollID", SqlDbType.Int));
                    // A null id converts to 0, while a non-numeric id throws before the insert
                    // runs.
                    cmd.Parameters["@YX_CollID"].Value = Convert.ToInt32(id);

                    cmd.Parameters.Add(new SqlParameter("@YX_CollTime", SqlDbType.DateTime));
                    cmd.Parameters["@YX_CollTime"].Value = DateTime.Now;

                    cmd.ExecuteNonQuery();

                    // After the insert, the message sends the user back to this product page
                    // without the Proname and Flag values, so the collection branch does not run
                    // again on that load.
                    DrabeTra.DrabeTra_fc.Show_Msg("成功收藏！", "ShowProduct.aspx?YX_MID="+id+"");

                    Response.End();
                }
            }

            string action = "";

            // Any non-empty action value is normalised to "ly". The hidden field in the comment
            // form below posts exactly "ly", but any other value takes the same path.
            if (Request["action"] != null && Request["action"] != "")
            {
                action = "ly";
            }

            if (action == "ly")
            {
                // Three guards run in a fixed order before the insert: the message must be
                // present, the target user must not be the viewer, and the viewer must be signed
                // in. Each guard ends the response on failure.
                if (Request["leavemsgarea"] == null || Request["leavemsgarea"] == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写留言评论内容！");
                    Response.End();
                }
                
                //判断评论人是否自已
                if (Convert.ToInt32(Request["yx_user"]) == userids)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你不能给自已留言！");
                    Response.End();
                }

                if (userNames == null || userNames == "")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！","yx_viplogin.aspx");
                    Response.End();
                }

                

                // YX_voidType is fixed at 1, and the comment list further down selects only
                // yx_voidtype=1, so stored comments appear there. YX_maiuser holds the commenter's
                // id, and that list joins on it to show the commenter's name.
                string sqlstr = "insert into yx_vote (YX_voidType,YX_SellUser,YX_ProID,YX_VoidhfTime,YX_voteContent,YX_maiuser) values (1,@YX_SellUser,@YX_ProID,@YX_VoidhfTime,@YX_voteContent,@YX_maiuser)";
                    SqlCommand cmd = new SqlCommand(sqlstr, exsql.con);
                    cmd.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.Int));
                    // The seller id comes from the posted yx_user field rather than from the
                    // product record; a missing value converts to 0.
                    cmd.Parameters["@YX_SellUser"].Value = Convert.ToInt32(Request["yx_user"]);

                    cmd.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.Int));
                    cmd.Parameters["@YX_ProID"].Value = Convert.ToInt32(id);

                    cmd.Parameters.Add(new SqlParameter("@YX_VoidhfTime", SqlDbType.DateTime));
                    cmd.Parameters["@YX_VoidhfTime"].Value = DateTime.Now;

                    cmd.Parameters.Add(new SqlParameter("@YX_voteContent", SqlDbType.Text));
                    cmd.Parameters["@YX_voteContent"].Value = Request["leavemsgarea"].ToString();

                    cmd.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.Int));
                    cmd.Parameters["@YX_maiuser"].Value = userids;

                    cmd.ExecuteNonQuery();

                    DrabeTra.DrabeTra_fc.Show_Msg("留言评论成功！", "ShowProduct.aspx?YX_MID=" + id + "");

                    Response.End();
                
            } 


            // The cookie is given the value "0" and added to the response first. If the browser
            // sent no showpro cookie, the lookup on the next line therefore falls back to this "0"
            // value.
            Cooki.Value = "0";

            Response.Cookies.Add(Cooki);



            // Takes the browser's list when one was sent; otherwise the value stays "0".
            Cooki.Value = (Request.Cookies["showpro"] ?? Cooki).Value;//记录你所看过的商品

            // Both Add calls put the same Cooki object into the response collection, so cook below
            // refers to that same object. Appending the id changes the cookie that is sent. For
            // example, with no prior cookie and id 15 the value becomes "0,15"; a later view of
            // product 22 then sends "0,15,22".
            Response.Cookies.Add(Cooki);
            HttpCookie cook = Response.Cookies["showpro"];
            cook.Value += "," + id;
            // Expiry is set after the Add calls, but it still applies because the collection holds
            // this same object. Each view therefore moves the expiry ten minutes ahead of the
            // current time.
            Cooki.Expires = DateTime.Now.Add(TimeSpan.FromMinutes(10));

            int intid = Convert.ToInt32(Request["YX_MID"]);

            DrabeTra.SolsaLio_Product solsaLio_Product = new DrabeTra.SolsaLio_Product();

            //更新排拍价格
            solsaLio_Product.updatepaipai();

            // Loads product intid into the solsaLio_Product properties; every field assignment
            // that follows copies from them.
            solsaLio_Product.SelectPro(intid);

            // A non-zero yx_zt means the item is not on sale. It replaces the countdown with a
            // "not yet listed" notice and selects the closed buy-button states below.
            yx_zt = solsaLio_Product.YXsj;

            comity = solsaLio_Product.comitys;

            yx_num = solsaLio_Product.yx_num;

            YX_sj = solsaLio_Product.addsj;

            YX_Proyxq = solsaLio_Product.YXProyxq;

            // The end time is the start time YX_sj plus YX_Proyxq days; for example, a validity of
            // 7 ends exactly seven days after YX_sj. This conversion sits outside the try block,
            // so an unparseable YX_sj fails the whole page.
            DateTime temp = Convert.ToDateTime(YX_sj);

            DateTime temp_str = temp.AddDays((double)YX_Proyxq);

            DateTime time_now = DateTime.Now;

            TimeSpan days = temp_str.Subtract(time_now);

            // strxx starts as null, and concatenating null with a string yields just the string,
            // so this line starts the detail list.
            strxx = strxx + " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx = strxx + " <LI><B>结束时间：</B> " + temp_str.ToString() + " </LI>";

            // time is the remaining time from Getprosj. Its sign drives the later choices: a
            // positive value means open, and a negative value marks the newest bid as the winning
            // one. It is also passed to the client-side countdown.
            int time = solsaLio_Product.Getprosj(YX_sj, YX_Proyxq);

            StringBuilder sb = new StringBuilder();

            // Emits showtime.js, an empty span with the id time2, and a call that starts a
            // countdown from time inside that span.
            sb.Append("<script type='text/javascript' src='Include/showtime.js' charset='gb2312'></script>\r\n" +
                "<span id='time2'></span>\r\n" +
                "<script>");
            sb.Append("\r\nshowtime('time2'," + time + ",1);" + "</script>");

            sysj = sb.ToString();

            if (yx_zt != 0)
            {
                sysj = "暂未上架";
            }

            StringBuilder ls_sb = new StringBuilder();

            // The header row is shared by the order table and the bid table. Its columns are
            // buyer, contact, price, quantity, time and status; each branch appends up to five
            // rows and then closes the table.
            ls_sb.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center>  <tr align=center>  <td height=24 class=price_list_head>买家</td>  <td class=price_list_head>&nbsp;</td>  <td class=price_list_head>出价</td>  " +
"\r\n    <td class=price_list_head>购买数量</td>  <td class=price_list_head>时间</td>  <td class=price_list_head>状 态</td>  </tr>");
            // The catch below is empty, so any exception in this block is dropped. Fields not yet
            // set keep their defaults (null strings, zero ints), and rendering continues with
            // them; for example, userid stays 0 for the shop and rating queries.
            try
            {
                YX_Progmfs = solsaLio_Product.YXProgmfs;

                // YX_Progmfs 0 means fixed price; any other value means auction. The first
                // showBuyType argument is 1 for an ordinary fixed-price item, 2 for a group buy
                // and 3 for an auction.
                if (YX_Progmfs == 0)
                {
                    strgmfs = "一口价";
                    //一口价商品关闭购物车展示
                    if (yx_zt == 0 && comity != "团购")
                    {
                        if (time > 0 && solsaLio_Product.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                        }
                        else if (time > 0 && solsaLio_Product.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                        }
                    }
                    //团购不能加入购物车
                    else if (yx_zt == 0 && comity == "团购")
                    {
                        // The partial-stock case is tested first and gives the same (2,2) as the
                        // closed case. For example, with yx_num 10 and stock 4 the state is (2,2);
                        // with stock 10 it is (2,1); with stock 0 it is (2,3).
                        if (time > 0 && solsaLio_Product.YXKcNum > 0 && solsaLio_Product.YXKcNum < solsaLio_Product.yx_num)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                        else if (time > 0 && solsaLio_Product.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                        }
                        else if (time > 0 && solsaLio_Product.YXKcNum <= 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                    }

                    prospric = solsaLio_Product.YXProPrice.ToString();

                    // Shows the sold count YXXSNum and the remaining stock.
                    xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN> 售出<SPAN class='number b fontOrange'> " + solsaLio_Product.YXXSNum + " </SPAN>&nbsp;件；还剩&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + solsaLio_Product.YXKcNum + "   件</DIV>";

                    // Selects the five newest orders for this product, joined to the buyer's user
                    // row to get the name and the yx_userqq value.
                    string sql1 = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " order by yx_orderdate desc";

                    SqlDataReader dr = exsql.Re_dr(sql1);

                    string qq = "";

                    while (dr.Read())
                    {
                        // A non-zero yx_orderdis shows the buyer's yx_userqq value through
                        // cc.dis_userQQ; zero shows the "hidden" text instead.
                        if (Convert.ToInt32(dr["yx_orderdis"]) != 0)
                        {
                            qq = cc.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));
                        }
                        else
                        {
                            qq = "(已隐藏)";
                        }

                        ls_sb.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>" + dr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + qq + "</td>  <td class=price_list_main>" + dr["yx_sumprice"] + " </td><td class=price_list_main>" + dr["yx_sumcount"] + "件 </td>  <td class=price_list_main>" + dr["yx_orderdate"] + "</td>  <td class=price_list_main>成功 </td>  </tr>  ");
                    }

                    ls_sb.Append("</table>");

                    dr.Close();

                    dr.Dispose();

                    Hope_xxjl = ls_sb.ToString();
                }
                else
                {
                    strgmfs = "拍卖价";

                    if (yx_zt == 0)
                    {
                        if (time > 0 && solsaLio_Product.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,3);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                        }
                    }
                    else
                    {
                        strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                        Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                    }


                    // For auctions the info line shows the starting price and the bid increment
                    // YXProjjpd instead of sales counts.
                    xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class='number b fontOrange'> " + solsaLio_Product.YXProPrice + "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + solsaLio_Product.YXProjjpd + "  元</DIV>";

                    // Bids come newest first, so the row counter s marks the first row as the
                    // current leader.
                    string sql2 = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " order by yx_adddate desc";

                    SqlDataReader dr = exsql.Re_dr(sql2);

                    string qq = "";

                    string zt = "";

                    int s = 1;

                    while (dr.Read())
                    {
                        qq = cc.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));

                        //还可以用来判断拍卖是否结束
                        if (s == 1 && time < 0)
                        {
                            zt = "成功购卖<img src=images/okhank.gif>";
                        }
                        else if (s == 1)
                        {
                            zt = "领先<img src=images/okhank.gif>";
                        }
                        else
                        {
                            zt = "出局";
                        }

                        // Every bid row reports a quantity of one.
                        ls_sb.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>" + dr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + qq + "</td>  <td class=price_list_main>" + dr["yx_reusercj"] + " </td><td class=price_list_main>1件 </td><td class=price_list_main>" + dr["yx_adddate"] + "</td>  <td class=price_list_main> " + zt + "</td>  </tr>  ");

                        s = s + 1;
                    }

                    ls_sb.Append("</table>");

                    dr.Close();

                    dr.Dispose();

                    exsql.Close();

                    Hope_xxjl = ls_sb.ToString();

                    // If YX_GetObj returns DBNull for a product without bids, its ToString is
                    // empty and the starting price is shown instead of the highest bid.
                    object objsj = exsql.YX_GetObj("select max(yx_reusercj) from yx_paipai where yx_proid=" + Convert.ToInt32(id) + "");

                    if (objsj.ToString() != null && objsj.ToString() != "")
                    {
                        prospric = objsj.ToString();
                    }
                    else
                    {
                        prospric = solsaLio_Product.YXProPrice.ToString();
                    }
                }

                YX_Proyfdyf = solsaLio_Product.YXProyfdyf;

                // A YX_Proyfdyf of 1 leaves the shipping line empty. Any other value lists the
                // three fees: surface mail, courier and EMS.
                if (YX_Proyfdyf == 1)
                {
                    stryfdyf = "";
                }
                else
                {
                    YX_Propy = solsaLio_Product.YXPropy;

                    YX_Prokd = solsaLio_Product.YXProkd;

                    YX_EMS = solsaLio_Product.YXEMS;

                    stryfdyf = "<DIV id=trMailType><SPAN class=font_gray>运　　费：</SPAN> " + YX_Propy + " 元(平邮) 或 " + YX_Prokd + " 元(快递)或" + YX_EMS + "元(EMS)</DIV>";
                }

                yx_sf = solsaLio_Product.YXProsf;

                yx_cs = solsaLio_Product.YXProcs;

                // Province and city names are looked up only for non-zero ids.
                if (yx_sf != 0)
                {
                    strsf = DrabeTra.DrabeTra_CMS.province(yx_sf);
                }

                if (yx_cs != 0)
                {
                    strcs = DrabeTra.DrabeTra_CMS.province(yx_cs);
                }

                // Joining the two values, even when both are null, always yields a string. This
                // keeps the strsf.ToString() call during template filling from failing when
                // neither id is set.
                strsf = strsf + strcs;

                YXProyb = solsaLio_Product.YXProyb;

                // Condition codes 0 and 1 both display "new", 2 displays "second-hand", and any
                // other value displays "display item".
                if (YXProyb == 0)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 2)
                {
                    strbx = "二手";
                }
                else
                {
                    strbx = "陈列品";
                }




                YX_Probx = solsaLio_Product.YXProbx;

                YX_Prohp = solsaLio_Product.YXProhp;

                //开始整合付款

                YX_cSendType = solsaLio_Product.YXProjyfs;

                probm = solsaLio_Product.YBMa;

                //样式1 商品参数显示页面***********整合参数***********
                if (YX_Probx == 1)
                {
                    // Warranty and invoice lines are appended to the same strxx list that began
                    // with the start and end times.
                    strxx = strxx + "<LI><B>保　　修：</B> 有保修 </LI>";
                }
                else
                {
                    strxx = strxx + "<LI><B>保　　修：</B> 无保修 </LI>";
                }

                if (YX_Prohp == 1)
                {
                    strxx = strxx + " <LI><B>发　　票：</B> 有发票 </LI>";
                }
                else
                {
                    strxx = strxx + " <LI><B>发　　票：</B> 无发票 </LI>";
                }

                // This payment notice is the default for every payment type; only type 4 replaces
                // it with the "supported" notice.
                yx_zffs = yx_zffs + "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/nozfb.gif></td><td>该商品不支持支付宝，请注意交易风险！</td></table>";

                // Payment codes 1 to 6 each add one payment-method line: prepayment, cash on
                // delivery, see description, a third-party payment service, online banking, and
                // another payment service. Any other value adds no line.
                if (YX_cSendType == 1)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 款到发货</LI>";
                }
                else if (YX_cSendType == 2)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 货到付款</LI>";
                }
                else if (YX_cSendType == 3)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 见商品详情描述 </LI>";
                }
                else if (YX_cSendType == 4)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 支付宝支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=images/zfb.gif></td><td>此商品支持支付宝，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }
                else if (YX_cSendType == 5)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 网银支付 </LI>";
                }
                else if (YX_cSendType == 6)
                {
                    strxx = strxx + " <LI><B>付款方式：</B> 财付通支付 </LI>";
                }

                YXviewnum = solsaLio_Product.YXViewNum;

                proname1 = solsaLio_Product.YXProductName;

                prodw = solsaLio_Product.YXProDw;

                prowht = solsaLio_Product.YXProWeight.ToString();

                procon = solsaLio_Product.YXProCon;

                proxxcon = solsaLio_Product.YXProXXCon;

                Dzstr = solsaLio_Product.YXProDZ;

                classid = solsaLio_Product.YXClass;

                YX_Bpic = solsaLio_Product.YXBpic;
                YX_Spic = solsaLio_Product.YXSpic;
                // An empty small picture falls back to the placeholder image; a null value is left
                // as it is.
                if (YX_Spic == "")
                {
                    YX_Spic = "images/nopic.gif";
                }

                Prokc = solsaLio_Product.YXKcNum.ToString();

                userid = solsaLio_Product.YXUserid;

                pinpai = solsaLio_Product.YXPinPai;

                // A comma-separated list of attribute value ids, expanded further down into name
                // and value pairs.
                strsxid = solsaLio_Product.YXProsxid;

                //样式
                skinid = solsaLio_Product.YXproskin;
            }

            catch (Exception)
            {
            }

            //开始显示分类等

            string sql4 = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid + "";

            SqlDataReader dr4 = exsql.Re_dr(sql4);

            if (dr4.Read())
            {
                classname = dr4[0].ToString();
            }

            dr4.Close();

            //赋予卖家荣誉





            //检查店铺荣誉设置,以确定是否显示信用标志


            DrabeTra.SolsaLio_DB cdb = new DrabeTra.SolsaLio_DB();

            // Shop grade and guarantee flag for the seller. Both stay 0 when the seller has no
            // shop row.
            string sql3 = "select yx_shopdj,yx_guastart from YX_Shop where yx_shopuserid=" + userid + "";

            int star = 0, dj = 0;
            String big = "";

            SqlDataReader dr3 = exsql.Re_dr(sql3);

            if (dr3.Read())
            {
                star = Convert.ToInt32(dr3["yx_guastart"].ToString());

                dj = Convert.ToInt32(dr3["yx_shopdj"].ToString());
            }

            dr3.Close();

            // The grade number dj selects a display name from YX_Store.
            string str1 = exsql.YX_GetObj("select YX_Name from YX_Store where yx_id=" + dj + "").ToString();

            big = "<font color=#FA7400>" + str1 + "</font>";


            // A guarantee flag of 1 appends a linked badge image after the grade name.
            if (star == 1)
            {
                big = big + "&nbsp;&nbsp;<a href='" + new DrabeTra.DrabeTra_CMS().Hope_SitUrl + "sHtml/3323112504385.htm'><img alt=消费者保障计划 src='" + cdb.System_Http() + "images/prepay_card_003.gif' align=absMiddle></a>";
            }
            else
            {
                big = big + "";
            }

            //评分结果计算
            int st = js(2, "", 360, 30);

            int st2 = js(1, "", 360, 30);

            if (st != 0)
            {
                // Integer arithmetic truncates the percentage: 7 positive out of 9 gives 700 / 9 =
                // 77. The zero checks keep a seller with no rows at 0% instead of dividing by
                // zero.
                st = js(2, "好评", 360, 30) * 100 / st;
            }

            if (st2 != 0)
            {
                st2 = js(1, "好评", 360, 30) * 100 / st2;
            }


            sql4 = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";

            SqlDataReader dr2 = exsql.Re_dr(sql4);

            string sh = "";

            string sellerqq = "";

            string username = "";
            // Any read error is rethrown with the same message, and the finally block still closes
            // the reader.
            try
            {
                if (dr2.Read())
                {
                    // Only a non-empty yx_userqq value is converted and passed to cc.dis_userQQ;
                    // an empty one leaves the contact cell blank.
                    if (dr2["yx_userqq"].ToString() != null && dr2["yx_userqq"].ToString() != "")
                    {
                        sellerqq = cc.dis_userQQ(Convert.ToInt32(dr2["yx_userqq"]));
                    }

                    username = dr2["yx_user"].ToString();

                    // The nickname is HTML-encoded and the user name URL-encoded where they enter
                    // the markup. Seller and buyer credit values are shown with the label that
                    // cc.credit returns for them.
                    sh = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;" + "<A title=\"" + HttpUtility.HtmlEncode(dr2["YX_Nickname"].ToString()) + "\" href=infouser.aspx?uin=" + Server.UrlEncode(dr2["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(dr2["YX_Nickname"].ToString()) + " </A></SPAN></DIV><DIV>咨询卖家： <SPAN align=left>" + sellerqq + "</SPAN> </DIV><DIV>店铺荣誉： <SPAN align=left>" + big + "</SPAN> </DIV><DIV>卖家信用： <SPAN align=left><a href=\"creditrate.aspx?userid=" + dr2["yx_userid"].ToString() + "\">" + dr2["yx_credit"] + "&nbsp;" + cc.credit(Convert.ToInt32(dr2["yx_credit"])) + "</a></SPAN> </DIV><DIV>买家信用： <SPAN align=left><a href=\"creditrate.aspx?userid=" + dr2["yx_userid"].ToString() + "\">" + dr2["yx_bcredit"] + "&nbsp;" + cc.credit(Convert.ToInt32(dr2["yx_bcredit"])) + "</a></SPAN> </DIV>";

                    sh = sh + "<div>卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr2["yx_userid"].ToString() + "\">" + st + "%</a></SPAN> </div>";

                    sh = sh + "<div>买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + dr2["yx_userid"].ToString() + "\">" + st2 + "%</a></SPAN> </div>";

                    sh = sh + "<DIV>最近登录： " + dr2["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + dr2["YX_Regtime"].ToString() + " </DIV>";

                    // The data reader indexer returns DBNull rather than null for a NULL column,
                    // so the first test passes for any row. In effect, the icon depends on
                    // YX_Authentication being 1.
                    if (dr2["yx_sfzpic"] != null && Convert.ToInt32(dr2["YX_Authentication"]) == 1)
                    {
                        sh = sh + "<DIV>认证信息：<img alt='身份证认证' src=images/idcard.gif></DIV>";
                    }
                    else
                    {
                        sh = sh + "<DIV>认证信息：暂未认证</DIV>";
                    }

                    sh = sh + "<DIV id=userInfoShop><A href=showshop.aspx?uin=" + Server.UrlEncode(username) + "><img src=images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                dr2.Close();

                dr2.Dispose();
            }

            //显示品牌
            string pa = "";

            // A brand id of null, empty or "0" shows no brand line. pa then stays empty, so
            // {$Hope_Brand$} becomes just "-".
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                sql4 = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";

                strpinpai = exsql.YX_GetObj(sql4).ToString();

                pa = strpinpai;

                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN>" + strpinpai + "</DIV>";
            }

            //开始属性显示

            string xsx = "";

            string dsx = "";

            // Each non-zero attribute id yields one line: its parent's name as the label and its
            // own name as the value. For example, "12,0,15" produces two lines.
            if (strsxid != null && strsxid != "")
            {
                string[] sxid = strsxid.Split(',');

                for (int i = 0; i < sxid.Length; i++)
                {
                    if (sxid[i] != "0")
                    {
                        sql4 = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + Convert.ToInt32(sxid[i]) + ") ";

                        xsx = exsql.YX_GetObj(sql4).ToString();

                        sql4 = "select yx_name from yx_prosx where yx_id=" + Convert.ToInt32(sxid[i]) + "";

                        dsx = exsql.YX_GetObj(sql4).ToString();

                        strsx = strsx + "<LI class= title=" + xsx + "><B>" + xsx + "：</B>" + dsx + " </LI>";
                    }
                }
            }

            //商品评论
            string srt = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + Convert.ToInt32(id) + " and yx_voidtype=1 ";

            if (userids == userid)
            {
                srt = srt + " order by yx_voidhftime desc";
            }
            else
            {
                srt = srt + " order by yx_voidhftime desc";
            }

            SqlDataReader dr5 = exsql.Re_dr(srt);

            StringBuilder sb1 = new StringBuilder();

            int cou = 0;

            string colorstyle = "";

            try
            {
                while (dr5.Read())
                {
                    // Comment blocks alternate between white and light grey, starting with white
                    // for the first one.
                    if (cou % 2 == 0)
                    {
                        colorstyle = "#ffffff";
                    }
                    else
                    {
                        colorstyle = "#F8F8F8";
                    }

                    sb1.Append("<table width='100%' border=0 bgcolor=" + colorstyle + "><tr>" + "<td align=left><a href=../infouser.aspx?uin=" + dr5["yx_user"] + ">" + dr5["yx_user"] + "</a></td>" + "<td width=130>");

                    // When the viewer is the seller, unanswered comments get reply and delete
                    // links, and answered ones get only a delete link.
                    if (userids == userid)
                    {
                        if (dr5["yx_hfContent"].ToString() == "")
                        {
                            sb1.Append("<a href=../yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(dr5["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dr5["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            sb1.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dr5["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                        }
                    }

                    // The comment text and the reply text are HTML-encoded before insertion; the
                    // names and timestamps are inserted as read.
                    sb1.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + Server.HtmlEncode(dr5["yx_votecontent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + dr5["yx_votetiem"] + "]</td></tr>");

                    sb1.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + Server.HtmlEncode(dr5["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + dr5["yx_voidhftime"] + "]</td></tr></table>");

                    cou++;
                }

                // Other viewers see the comment form if signed in, or a login prompt if userids is
                // 0. The form posts back to this page with YX_MID, yx_user set to the seller's id
                // and action set to ly, which is what the comment branch above reads.
                if (userids != userid)
                {
                    if (userids == 0)
                    {
                        sb1.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        sb1.Append("<form action=../ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>"+
                        "<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR><TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV><TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR><TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>\r\n");
                    }
                }


            }
            catch
            {

            }
            finally
            {
                dr5.Close();

                dr5.Dispose();
            }

            // A non-zero skin id uses the matching yx_proskin row as "procss/<name>.css"; without
            // a row it falls back to defaultskin. A skin id of 0 goes straight to defaultskin.
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";

                object objskin = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");

                if (objskin != null)
                {
                    proskin = "procss/" + objskin.ToString() + ".css";
                }
                else
                {
                    proskin = defaultskin();
                }
            }
            else
            {
                proskin = defaultskin();
            }

            //开始对点击数进行修改~~

            string ssql = "update YX_Product set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id) + "";

            // Adds one view on every first-load request that reaches this point. Requests that
            // took the collection or comment path ended earlier and are not counted.
            exsql.YX_ExecSql(ssql);

            //开始模版替换

            string s1 = "";

            StringBuilder sb2 = new StringBuilder();

            DrabeTra.DrabeTra_CMS CC = new DrabeTra.DrabeTra_CMS();

            // The template text is loaded and then passed through the user, HTML and static tag
            // passes in this fixed order before the page-specific tokens are replaced.
            s1 = CC.GetAllTag("ShowProduct");
            s1 = CC.GetUserTag(s1);
            s1 = CC.ReplaceHtmlTag(s1);
            s1 = CC.GetStaticTag(s1);

            sb2.Append(s1);

            // The yx_openstart value is read from the first YX_Product row. Zero shows the comment
            // list and the trade records; any other value blanks both tokens.
            int isclos = exsql.YX_Execint("select top 1 yx_openstart from YX_Product");

            // The url and name request values fill the marker tokens only when both are present,
            // and both are HTML-encoded. Otherwise all three marker tokens are removed.
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                sb2.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                sb2.Replace("{$Hope_pal$}", Server.HtmlEncode(Request["url"].ToString()));
                sb2.Replace("{$Hope_palname$}", Server.HtmlEncode(Request["name"].ToString()));
            }
            else
            {
                sb2.Replace("{$Hope_pals$}", "");
                sb2.Replace("{$Hope_pal$}", "");
                sb2.Replace("{$Hope_palname$}", "");
            }

            // Seller name and class id are read again from the database using YX_MID.
            // Convert.ToString(null) gives "", so a missing row leaves the token empty.
            sb2.Replace("{$Hope_ShopUser$}", Convert.ToString(exsql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_product where yx_id=" + Convert.ToInt32(HttpContext.Current.Request["YX_MID"]) + ")")));

            sb2.Replace("{$Hope_classid$}", Convert.ToString(exsql.YX_GetObj("select YX_Class from yx_product where yx_id=" + Convert.ToInt32(HttpContext.Current.Request["YX_MID"]) + "")));
            sb2.Replace("{$Hope_yx_zffs$}", yx_zffs.ToString());
            sb2.Replace("{$Hope_proskin$}", proskin.ToString());

            //开始提交更改

            if (isclos == 0)
            {
                sb2.Replace("{$Hope_Votes$}", sb1.ToString());
            }
            else
            {
                sb2.Replace("{$Hope_Votes$}", "");
            }

            sb2.Replace("{$Hope_Voteid$}", userid.ToString());

            if (isclos == 0)
            {
                sb2.Replace("{$Hope_xxjls$}", Hope_xxjl.ToString());
            }
            else
            {
                sb2.Replace("{$Hope_xxjls$}", "");
            }

            // StringBuilder.Replace treats a null replacement as empty, so any fragment left null,
            // such as strgmfspic for an unlisted fixed-price item, simply removes its token.
            sb2.Replace("{$Hope_gmf$}", Hope_gmfs);

            sb2.Replace("{$yx_sysj$}", sysj);

            sb2.Replace("{$yx_strxx$}", strxx);

            sb2.Replace("{$yx_strsx$}", strsx);

            sb2.Replace("{$strpinpai$}", strpinpai);

            sb2.Replace("{$YX_struserinfo$}", sh);

            sb2.Replace("{$YX_viewnum$}", YXviewnum.ToString());

            sb2.Replace("{$YX_bx$}", strbx.ToString());

            sb2.Replace("{$YX_area$}", strsf.ToString());

            sb2.Replace("{$YX_xxqk$}", "" + xxqk + "");

            sb2.Replace("{$YX_strgmfspic$}", strgmfspic);

            sb2.Replace("{$YX_Proyfdyf$}", stryfdyf);

            sb2.Replace("{$YX_Progmfs$}", strgmfs);

            sb2.Replace("{$Hope_Show_Prokc$}", Prokc);
            sb2.Replace("{$Hope_Show_ProID$}", id);
            sb2.Replace("{$Hope_Show_ClassName$}", classname);
            sb2.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            sb2.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            sb2.Replace("{$Hope_Show_ProName$}", proname1);
            sb2.Replace("{$Hope_Show_ProBianMa$}", probm);
            sb2.Replace("{$Hope_Show_ProDw$}", prodw);
            sb2.Replace("{$Hope_Show_ProWht$}", prowht);
            sb2.Replace("{$Hope_Show_Procon$}", procon);
            sb2.Replace("{$Hope_Show_ProXXcon$}", proxxcon);
            sb2.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());
            sb2.Replace("{$Hope_Context$}", proname1 + "-");
            sb2.Replace("{$Hope_Brand$}", pa + "-");
            sb2.Replace("{$Hope_Type$}", classname + "-");
            sb2.Replace("{$Hope_Skin$}", CC.SitSkinName());

            // The remaining group-buy quantity is yx_num minus the total ordered count. For
            // example, 20 minus 12 leaves 8. With no orders, if the sum arrives as DBNull its text
            // is empty, and the full yx_num is shown.
            string sql5 = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";

            DrabeTra.YX_sql bb = new DrabeTra.YX_sql();

            object obj5 = bb.YX_GetObj(sql5);

            if (obj5.ToString() != "")
            {
                obj5 = yx_num - Convert.ToInt32(obj5);
            }
            else
            {
                obj5 = yx_num;
            }

            string str_gouwum = "";

            // Only group-buy products show the "N more to go" line; other products get an empty
            // token.
            if (comity == "团购")
            {
                str_gouwum = "<div id=dnum name=dnum>还差<font color=red>" + obj5 + "</font>件就可以团购了</div>";
            }
            else
            {
                str_gouwum = "";
            }

            sb2.Replace("{$yx_tgsl$}", str_gouwum.ToString());

            // The filled template is the whole response body, and Response.End stops the page from
            // also rendering its .aspx markup.
            Response.Write(sb2.ToString());

            Response.End();
        }
    }

    /// <summary>
    /// Rounds half up at the given number of decimals by scaling, adding 0.5 and flooring. For
    /// example, 3.14159 with 2 digits gives 314.159 + 0.5 = 314.659, which floors to 314, or 3.14.
    /// A negative value -2.5 with 0 digits gives -2.0, because flooring moves toward positive.
    /// </summary>
    private double C1Round(double value, int digit)
    {
        double vv = Math.Pow(10, digit);
        double v = value * vv;
        v += 0.5;
        return Math.Floor(v) / vv;
    }

    /// <summary>
    /// Uses the first skin row flagged as default, as "procss/&lt;name&gt;.css". When the lookup
    /// returns null, it falls back to the fixed skin1 stylesheet.
    /// </summary>
    public string defaultskin()
    {
        object obj = exsql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string skinstr = "";

        if (obj != null)
        {
            skinstr = "procss/" + obj.ToString() + ".css";
        }
        else
        {
            skinstr = "procss/skin1.css";
        }

        return skinstr;
    }

    /// <summary>
    /// Counts yx_sell rows of the given type for the current userid field, optionally filtered by
    /// the rating type pjtype. days selects the branch: 7 limits rows to the last seven days, and
    /// 360 applies no date limit. Any other value limits rows to the last days days and excludes
    /// rows of the same rating type from the last xcdays days.
    /// </summary>
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        string sq = "";

        int num = 0;

        if (days == 7)
        {
            if (pjtype == "")
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
            else
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
        }
        else if (days == 360)
        {
            if (pjtype == "")
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + userid + "'";
            }
            else
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
            }
        }
        else
        {
            if (pjtype == "")
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
            else
            {
                sq = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
        }

        // The count returned by YX_Execint is the result; callers turn two such counts into a
        // percentage.
        num = exsql.YX_Execint(sq);

        return num;
    }
}
