/*
 * Serves the order status page for a logged-in member. It reads the member id from a cookie,
 * applies at most one requested change to an order, and otherwise renders the order with controls
 * for the next step. A request carrying falg (guarantee, otherpay, send, rel or end) updates
 * YX_OrderForm, shows a message that redirects back here, and returns without rendering;
 * action=close restocks the product and closes the order, then renders in the same request. The
 * page's labels treat YX_OrderStart 1 as awaiting payment, 2 paid, 3 shipped, 4 receipt confirmed,
 * 5 completed and any other value as closed, and 0 is moved to 1 on first view. All database work
 * goes through the one Exsql wrapper, which the helpers open and close, so the order of calls in
 * Page_Load matters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using CHP.ProductPages;
using CHP.Pages;
using CHP;

public partial class Vipuser_Pay_state_info : System.Web.UI.Page
{
    SolsaLio_DB db = new SolsaLio_DB();
    /// <summary>
    /// Shared connection wrapper for every query on the page. Its connection is opened and closed
    /// at several points (the shipping insert, each falg branch, BankList, the reopen before the
    /// payment block), so a helper that closes it changes what the next caller finds.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Product id read from the YX_proID request value while the page object is built.
    /// Convert.ToInt32 turns a missing value into 0 and throws FormatException on non-numeric text.
    /// BankList uses it to find the seller, and the payment and button links repeat it.
    /// </summary>
    private int pro_id = System.Convert.ToInt32(HttpContext.Current.Request["YX_proID"]);
    /// <summary>
    /// Same YX_proID value as pro_id, read separately. jyfs and jyfss use this one to look up the
    /// product's trade mode, so the mode shown comes from the URL's product id rather than from the
    /// order row.
    /// </summary>
    private int id = System.Convert.ToInt32(HttpContext.Current.Request["YX_proID"]);
    /// <summary>
    /// Order id from the orderid request value. It is read again from the same source at the start
    /// of the state-change section and is used in every order query and generated link.
    /// </summary>
    private int orderid = System.Convert.ToInt32(HttpContext.Current.Request["orderid"]);
    /// <summary>
    /// Selector for the state change requested through the falg value; null or an unknown value
    /// falls through to rendering.
    /// </summary>
    private string falg = "";
    /// <summary>
    /// Scratch SQL text reused by the state-change branches and the order query; zxzf, zxzf2,
    /// BankList and userinfo declare their own local sql instead.
    /// </summary>
    private string sql = "";
    /// <summary>
    /// Logged-in member id from the CH_userid cookie value; it is compared with the buyer or seller
    /// id stored on the order before a branch may change that order.
    /// </summary>
    public int userid=0;
    /// <summary>
    /// 1 selects the seller view and 0 the buyer view. It is set only after the falg branches have
    /// returned, so inside them it is still 0.
    /// </summary>
    public int usertype;

    /// <summary>
    /// Runs in fixed stages: login check, optional shipping-record insert, one falg branch that
    /// returns, first-view state bump, view selection, optional close, then rendering. The insert
    /// comes before the branches so that the seller's shipping form, which posts with falg=send, is
    /// saved in the same request that marks the order shipped.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 用户资料
        //用户资料
        if (Request.Cookies[ProductCMS.GetCookieName()] == null)
        {
            // Show_Msg with a target page, followed by Response.End, stops the request, so the
            // cookie read below is never attempted when there is no cookie.
            DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        // A cookie without a CH_userid value converts to 0, which then matches only orders that
        // store 0 as buyer or seller.
        userid = System.Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        #endregion
        #region 卖家填写信息
        //添加卖家填写邮递信息
        if (Request.Form["fhsj"] != null && Request.Form["dhsj"] != null && Request.Form["ydgs"] != null && Request.Form["lxfs"] != null)
        {
            // Saves one yx_postform row whenever all four fields are posted. Nothing here removes
            // earlier rows, so repeated posts for the same order add more rows, and the state-3
            // display reads only the first row returned.
            string strsql1 = "insert into yx_postform (yx_orderid,yx_fhsj,yx_dhsj,yx_ydgs,yx_lxfs) values (@yx_orderid,@yx_fhsj,@yx_dhsj,@yx_ydgs,@yx_lxfs)";
            Exsql.Open();
            SqlCommand sqlcmd1 = new SqlCommand(strsql1, Exsql.con);
            // The order id goes in as the integer's text; for example, order 57 is stored as "57".
            sqlcmd1.Parameters.Add("@yx_orderid", SqlDbType.NVarChar).Value = orderid.ToString();
            // Convert.ToDateTime throws FormatException on empty or unparseable text, and this
            // block has no catch. The client script in the state-2 form rejects empty date fields
            // before it submits.
            sqlcmd1.Parameters.Add("@yx_fhsj", SqlDbType.DateTime).Value = Convert.ToDateTime(Request.Form["fhsj"]);
            sqlcmd1.Parameters.Add("@yx_dhsj", SqlDbType.DateTime).Value = Convert.ToDateTime(Request.Form["dhsj"]);
            sqlcmd1.Parameters.Add("@yx_ydgs", SqlDbType.VarChar).Value = Request.Form["ydgs"];
            sqlcmd1.Parameters.Add("@yx_lxfs", SqlDbType.VarChar).Value = Request.Form["lxfs"];
            sqlcmd1.ExecuteNonQuery();
            // Closed here so each falg branch below can open the wrapper again for its own work.
            Exsql.Close();
        }
        #endregion
        #region 交易状态改变
        //交易状态改变
        orderid = Convert.ToInt32(HttpContext.Current.Request["orderid"]);
        falg = HttpContext.Current.Request["falg"];
        // Guarantee payment: the buyer pays the order total out of the account balance stored in
        // YX_UserInfo.
        if (falg == "guarantee")
        {
            Exsql.Open();
            try
            {

                int reuserid = 0;
                int pro_ids = 0;
                double sumprice = 0;
                double money = 0; //买家余额

                //买家ID
                sql = "select yx_reuserid,yx_sumprice,YX_Proid from YX_OrderForm where yx_id=" + orderid + "";
                // If no order row matches, reuserid stays 0, so the buyer check below fails for
                // any member with a nonzero id.
                SqlDataReader dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    reuserid = Convert.ToInt32(dr["yx_reuserid"].ToString());
                    sumprice = Convert.ToDouble(dr["yx_sumprice"].ToString());
                    pro_ids = Convert.ToInt32(dr["YX_Proid"].ToString());
                }
                dr.Close();
                // Only the member recorded as the order's buyer may pay; every other member gets
                // the same rejection message, whether or not they are the seller.
                if (userid == reuserid)
                {
                    //获得买家的余额
                    sql = "select yx_money from YX_UserInfo where yx_userid=" + userid + "";
                    // Any failure while reading or converting the balance lands in the catch
                    // below, which shows a generic message.
                    money = Convert.ToDouble(Exsql.YX_GetObj(sql).ToString());
                    // Example: a balance of 120 against a total of 100 deducts 100, leaving 20,
                    // and marks the order paid. A balance of 80 against 100 redirects to the
                    // YX_Entrust page and changes nothing. The amount compared is yx_sumprice
                    // alone, without the postage the rendered page adds to the payable amount.
                    if (money >= sumprice)
                    {
                        // The balance is reduced before the order is updated; the two statements
                        // are issued one after the other through YX_ExecSql.
                        sql = "update YX_UserInfo set YX_Money=YX_Money-" + sumprice + " where YX_UserID=" + userid + "";
                        Exsql.YX_ExecSql(sql);
                        // yx_zfType=1 is also set by the otherpay branch. zxzf and zxzf2 read it
                        // and, when it is 1, show this page's own send and confirm links instead
                        // of the provider's pages.
                        sql = "update YX_OrderForm set yx_zfType=1,YX_OrderStart=2 where YX_ID=" + orderid + "";
                        Exsql.YX_ExecSql(sql);
                        // Redirects back here with the order id and its product id, so the next
                        // request renders the paid state.
                        DrabeTra_fc.Show_Msg("通过官方担保支付成功", "Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + pro_ids + "");
                    }
                    else
                    {
                        DrabeTra_fc.Show_Msg("帐户余额不足", db.System_Http() + "vipuser/YX_Entrust.aspx");
                    }
                }
                else
                {
                    DrabeTra_fc.Show_Msg("自己不能向自己支付");
                }
            }
            catch (Exception ex)
            {
                DrabeTra_fc.Show_Msg("连接失败"); ;
            }
            finally
            {
                Exsql.Close();
            }
            // Each falg branch returns, so the page is not rendered after the message script.
            return;
        }
        else if (falg == "otherpay") //买家自己改成已付款
        {
            Exsql.Open();

            try
            {
                int reuserid = 0;
                int pro_ids = 0;
                // Only the buyer id and the product id are needed here; the total is not read
                // because no balance changes.
                sql = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + orderid + "";
                SqlDataReader dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    reuserid = Convert.ToInt32(dr["yx_reuserid"].ToString());
                    pro_ids = Convert.ToInt32(dr["YX_Proid"].ToString());
                }
                dr.Close();
                if (userid == reuserid)
                {
                    sql = "update YX_OrderForm set yx_zfType=1,YX_OrderStart=2 where YX_ID=" + orderid + "";
                    Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("你正准备以非在线支付的方式进行改变交易状态，请在付款后即时与卖方联系！", "Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + pro_ids + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("自己不能向自己支付");
                }
            }
            catch (Exception ex)
            {
                DrabeTra_fc.Show_Msg("连接失败"); ;
            }
            finally
            {
                Exsql.Close();
            }
            return;
        }
        else if (falg == "send") //卖家改成已发货
        {
            Exsql.Open();
            try
            {
                int userids = 0;
                int pro_ids = 0;
                // YX_userid is the column the buyer view later shows as seller information.
                sql = "select YX_userid,YX_Proid from YX_OrderForm where yx_id=" + orderid + "";
                SqlDataReader dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    userids = Convert.ToInt32(dr["YX_userid"].ToString());
                    pro_ids = Convert.ToInt32(dr["YX_Proid"].ToString());
                }
                dr.Close();
                if (userid == userids)
                {
                    sql = "update YX_OrderForm set YX_OrderStart=3 where YX_ID=" + orderid + "";
                    Exsql.YX_ExecSql(sql);
                    // usertype is still 0 at this point. Any non-empty usertype value in the URL
                    // makes the next request render the seller view.
                    DrabeTra_fc.Show_Msg("发货成功", "Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + pro_ids + "&usertype=" + usertype + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("你不是卖家无权改变状态");
                }
            }
            catch (Exception ex)
            {
                DrabeTra_fc.Show_Msg("连接失败"); ;
            }
            finally
            {
                Exsql.Close();
            }
            return;
        }
        else if (falg == "rel") //买家改成已确认
        {
            Exsql.Open();
            try
            {
                int reuserid = 0;
                int pro_ids = 0;
                // Same buyer lookup as the otherpay branch; the seller id is not consulted.
                sql = "select yx_reuserid,YX_Proid from YX_OrderForm where yx_id=" + orderid + "";
                SqlDataReader dr = Exsql.Re_dr(sql);
                if (dr.Read())
                {
                    reuserid = Convert.ToInt32(dr["yx_reuserid"].ToString());
                    pro_ids = Convert.ToInt32(dr["YX_Proid"].ToString());
                }
                dr.Close();
                if (userid == reuserid)
                {
                    sql = "update YX_OrderForm set YX_OrderStart=4 where YX_ID=" + orderid + "";
                    Exsql.YX_ExecSql(sql);
                    DrabeTra_fc.Show_Msg("确认成功", "Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + pro_ids + "");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("你不是买家无权改变状态");
                }
            }
            catch (Exception ex)
            {
                DrabeTra_fc.Show_Msg("连接失败"); ;
            }
            finally
            {
                Exsql.Close();
            }
            return;
        }
        #region 完成交易
        //卖家买家都可以改
        else if (falg == "end")
        {

            sql = "select " +
          "yx_proid,yx_sumcount " +
          "from yx_orderform where yx_id=" + orderid.ToString();

            // Reads the order's product id and quantity. The local pro_id hides the field for the
            // rest of this block and supplies the product id in the redirect.
            SqlDataReader dr = Exsql.Re_dr(sql);
            dr.Read();

            //得到库存数量锁定数量和销售数量
            int pro_id = Convert.ToInt32(dr[0]);
            int sumcount = Convert.ToInt32(dr[1]);
            dr.Close();
            // Only the state changes on completion; stock and sales figures are left as they are.
            Exsql.YX_ExecSql("update yx_orderform set yx_orderstart=5 where yx_id=" + orderid.ToString() + "");
            DrabeTra_fc.Show_Msg("此笔交易已成功完成", "Pay_state_info.aspx?orderid=" + orderid + "&YX_proID=" + pro_id + "");
            return;
        }
        #endregion
        #endregion
        #region 提前情况
        // A SqlDataAdapter opens a closed connection for Fill and closes it again, so this read
        // does not depend on the state the earlier branches left Exsql in.
        SqlDataAdapter da1 = new SqlDataAdapter("select yx_orderstart from yx_orderForm where yx_id=" + orderid.ToString(), Exsql.con);
        DataSet dss = new DataSet();
        da1.Fill(dss);
        // State 0 is moved to 1 on the first view, so the order row read later never carries 0.
        if (dss.Tables[0].Rows[0]["yx_orderstart"].ToString() == "0")
        {
            Exsql.Executesql("update yx_orderForm set yx_orderstart=1 where yx_id=" + orderid.ToString() + "");
        }
        #endregion

        //1表示卖家  0表示买家
        if (Request["usertype"] != null && Request["usertype"] != "")
        {
            usertype = 1;
        }
        else
        {
            usertype = 0;
        }

        // action=close returns the ordered quantity to stock and closes the order. Example: a
        // quantity of 3 with yx_kcnum 10 and yx_xsnum 5 leaves 13 and 2, and the state becomes 6.
        // The branch does not return, so the same request then renders the closed order.
        string action = "";
        if (Request["action"] != null && Request["action"] != "")
        {
            action = Request["action"].ToString();
            if (action == "close")
            {
                sql = "select " +
           "yx_proid,yx_sumcount " +
           "from yx_orderform where yx_id=" + orderid.ToString();
                SqlDataReader dr = Exsql.Re_dr(sql);
                dr.Read();

                //得到库存数量锁定数量和销售数量
                int pro_id = Convert.ToInt32(dr[0]);
                int sumcount = Convert.ToInt32(dr[1]);
                dr.Close();
                Exsql.YX_ExecSql("update yx_product set yx_kcnum =yx_kcnum+" + sumcount.ToString() + ",yx_xsnum=yx_xsnum-" + sumcount.ToString() + " where yx_id=" + pro_id.ToString() + "");
                Exsql.YX_ExecSql("update yx_orderForm set yx_orderstart=6 where yx_id=" + orderid.ToString() + "");
            }
        }
        // Label of the product's trade mode without the guarantee marker. It is compared below
        // with the mode-4 label to decide whether the manual state controls are shown.
        string jyfs = this.jyfss();
        string jyzt = "";

        //绑定银行
        string blinfo = BankList();
        // The SELECT text is passed as the @str value to the stored procedure ShowSql, and the
        // first table it returns is used as the order row.
        sql = "select * from YX_OrderForm where yx_id=" + orderid.ToString();

        YX_sql.YX_ProceducreParameter[] _sPara = new YX_sql.YX_ProceducreParameter[1];
        _sPara[0].L_dbtPType = SqlDbType.VarChar;
        _sPara[0].L_iPSize = 500;
        _sPara[0].L_obPValue = sql;
        _sPara[0].L_pdDirection = ParameterDirection.Input;
        _sPara[0].L_strPName = "@str";

        DataSet ds = Exsql.YX_PROCEDURE_DataSet("ShowSql", _sPara);

        DataTable dt = ds.Tables[0];

        // Collects the order details table that replaces {$YX_OrderInfo$} in the template.
        System.Text.StringBuilder yxorderinfo = new System.Text.StringBuilder();

        string sImg = "";
        string zfts = "";
        // titleinfo gathers the payment block, progress list and manual controls for {$YX_czts$}.
        string titleinfo = "";
        // With no order row, the page shows an error message and ends.
        if (dt.Rows.Count > 0)
        {
            DataRow dtr = dt.Rows[0];
            yxorderinfo.Append("<TABLE width='100%' height=269 border=0 cellPadding=0 cellSpacing=0><TBODY>");



            yxorderinfo.Append("<TR><TD align=right width=100 class=tdhead>商品名称：</TD><TD width=400 class=tdhead><A href=../../ShowProduct.aspx?YX_MID=" + dtr["yx_proid"] + ">" + dtr["yx_proname"] + "</A></TD></TR>");
            yxorderinfo.Append("<TR><TD align=right class=tdhead>订单编号：</TD><TD class=tdhead>" + dtr["yx_orderformid"] + "</TD></TR>");
            // jyfs is used here, so the type row can carry the guarantee marker that jyfss omits.
            yxorderinfo.Append("<TR><TD align=right class=tdhead>交易类型：</TD><TD class=tdhead>" + this.jyfs() + "</TD></TR>");
            yxorderinfo.Append("<tr><td align=right class=tdhead valign=top>银行账号：</td><td class=tdhead>" + blinfo + "</td></tr>");


            // The unit price is total divided by quantity in double arithmetic; for example, 150
            // for 3 items shows 50. A quantity of 0 yields Infinity, or NaN when the total is also
            // 0.
            yxorderinfo.Append("<TR><TD align=right class=tdhead>商品总价：</TD><TD class=tdhead>" + dtr["yx_sumprice"] + " 元(商品单价" + Convert.ToDouble(dtr["yx_sumprice"]) / Convert.ToDouble(dtr["yx_sumcount"]) + "元,商品数量 " + dtr["yx_sumcount"] + " 个)</TD></TR>");
            // A fixed, hidden adjustment row showing 0.00.
            yxorderinfo.Append("<TR id=trAdj1 style=DISPLAY: none><TD align=right class=tdhead>调整金额：</TD><TD class=tdhead>0.00 元 </TD></TR>");
            // Delivery type 2 is labelled express; every other value is labelled surface mail.
            if (Convert.ToInt32(dtr["yx_dgoodsType"]) == 2)
            {
                zfts = "快递";
            }
            else
            {
                zfts = "平邮";
            }
            yxorderinfo.Append("<TR id=trMailFee style=DISPLAY: block><TD align=right class=tdhead>邮寄费用：</TD><TD class=tdhead>" + zfts + "&nbsp;" + dtr["yx_dgoodsprice"] + " 元 </TD></TR>");
            // Amount payable is the goods total plus postage; for example, 150 + 10 shows 160.
            yxorderinfo.Append("<TR><TD align=right class=tdhead>应付金额：</TD><TD class=tdhead>" + (Convert.ToDouble(dtr["yx_sumprice"]) + Convert.ToDouble(dtr["yx_dgoodsprice"])) + "　元  </TD></TR>");

            // Buyers see the seller's name and contact, and sellers see the buyer's.
            if (usertype == 0)
            {
                yxorderinfo.Append("<TR><TD align=right class=tdhead>卖家信息：</TD><TD lass=tdhead class=tdhead>" + userinfo(Convert.ToInt32(dtr["yx_userid"])) + "</TD></TR>");
            }
            else
            {
                yxorderinfo.Append("<TR><TD align=right class=tdhead>买家信息：</TD><TD lass=tdhead class=tdhead>" + userinfo(Convert.ToInt32(dtr["yx_reuserid"])) + "</TD></TR>");
            }

            // Closing and reopening gives the remaining reads (zxzf or zxzf2, PayType and the
            // shipping lookup) an open connection.
            Exsql.Close();
            Exsql.Open();

            // Receiver name, then the address with the postal code in brackets, then the
            // yx_userpromoble column, all as stored on the order.
            yxorderinfo.Append("<TR id=trRecvAddr style=DISPLAY: block><TD align=right class=tdhead>收货信息：</TD><TD class=tdhead><SPAN class=fontOrange \r\n            style=FONT-SIZE: 12px>【提醒：收货信息为买家自己填写】<BR></SPAN>" + dtr["yx_rgoodsuser"] + "&nbsp;&nbsp;" + dtr["yx_rgoodsaddr"] + "(" + dtr["yx_rgoodscode"] + ")<BR>" + dtr["yx_userpromoble"] + "&nbsp;&nbsp;" + dtr["yx_userpromoble"] + "&nbsp;&nbsp;</TD></TR>");

            yxorderinfo.Append(" </TBODY></TABLE>");

            // The buyer view takes its payment and action block from zxzf and the seller view from
            // zxzf2. Both receive the product, state, external trade number and payment flag from
            // the order row.
            if (usertype == 0)
            {
                titleinfo = "<tr><td bgcolor='#FFFFFF'>&nbsp;您已经在 " + dtr["yx_orderdate"] + " 下单.</td></tr>";
                titleinfo += zxzf(Convert.ToInt32(dtr["yx_proid"]), Convert.ToInt32(dtr["yx_orderstart"]), dtr["yx_zfborderid"].ToString(), Convert.ToInt32(dtr["yx_zfType"].ToString()));
            }
            else
            {
                titleinfo = "<tr><td bgcolor='#FFFFFF'>&nbsp;下单日期 " + dtr["yx_orderdate"] + " .</td></tr>";
                titleinfo += zxzf2(Convert.ToInt32(dtr["yx_proid"]), Convert.ToInt32(dtr["yx_orderstart"]), dtr["yx_zfborderid"].ToString(), Convert.ToInt32(dtr["yx_zfType"].ToString()));

            }
            // The progress heading is followed by one line per step, finished steps in red.
            titleinfo += "<tr><td bgcolor='#FFFFFF'  align=left class=tdhead><b>订单流程</b><font size=\"2px\">【红色表示已执行流程】</font>：<br><br>";
            // Each state lists finished steps in red and pending ones with a cross, and the
            // wording of the pending step depends on the view. jyzt receives the matching status
            // text, which later fills {$Hope_Jyzt$} and {$Hope_Context$}.
            if (Convert.ToInt32(dtr["yx_orderstart"]) == 1)
            {
                titleinfo += "";
                if (usertype == 1)
                {
                    titleinfo += "×等待买家付款<br>";
                    jyzt = "等待买家付款";
                }
                else
                {
                    titleinfo += "×请买家付款<br>";
                    jyzt = "买家付款";
                }
                titleinfo += "×等待卖家发货<br>";
                titleinfo += "×等待买家确认<br>";
                titleinfo += "×交易完成<br>";

                sImg = "<script>showproc(1);</script>";
            }
            else if (Convert.ToInt32(dtr["yx_orderstart"]) == 2)
            {
                titleinfo += "<div style='color:#ff0000;font-size:14px'>√买家已付款</div>";
                if (usertype == 1)
                {
                    titleinfo += "×请卖家发货<br>";
                    jyzt = "卖家发货";
                }
                else
                {
                    titleinfo += "×等待卖家发货<br>";
                    jyzt = "等待卖家发货";
                }
                titleinfo += "×等待买家确认<br>";
                titleinfo += "×交易完成<br>";

                sImg = "<script>showproc(2);</script>";
            }
            else if (Convert.ToInt32(dtr["yx_orderstart"]) == 3)
            {
                titleinfo += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                titleinfo += "√卖家已发货</div>";
                if (usertype == 1)
                {
                    titleinfo += "×等待买家确认<br>";
                    jyzt = "等待买家确认";
                }
                else
                {
                    titleinfo += "×请买家确认<br>";
                    jyzt = "买家确认";
                }
                titleinfo += "×交易完成<br>";

                sImg = "<script>showproc(2);</script>";
            }
            else if (Convert.ToInt32(dtr["yx_orderstart"]) == 4)
            {
                titleinfo += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                titleinfo += "√卖家已发货<br>";
                titleinfo += "√买家已确认收货<br></div>";
                titleinfo += "×交易完成";
                jyzt = "交易完成";

                sImg = "<script>showproc(3);</script>";
            }
            else if (Convert.ToInt32(dtr["yx_orderstart"]) == 5)
            {
                titleinfo += "<div style='color:#ff0000;font-size:14px'>√买家已付款<br>";
                titleinfo += "√卖家已发货<br>";
                titleinfo += "√买家已确认收货<br>";
                titleinfo += "√交易已完成</div><br>";
                jyzt = "交易已完成";

                sImg = "<script>showproc(3);</script>";
            }
            else
            {
                // Any state outside 1 to 5, including the 6 set by the close action, renders as
                // closed.
                titleinfo += "<div align=center style='color:#ff6600;font-size:14px'>√交易已关闭</a><br>";
                jyzt = "此笔交易已关闭";

                sImg = "<script>showproc(3);</script>";
            }
            titleinfo += "</td></tr>";
            //手动改变各个交易状态
            if (jyfs != "支付宝支付")
            {

                // Manual controls appear for every trade mode whose label differs from the mode-4
                // label. That includes unknown modes, for which jyfss returns an empty string.
                titleinfo += "<tr><td align=left>此商品非支付宝支付，请按交易流程改变此次交易的状态：</td></tr>";

               
                // The manual controls depend on the current state and the view.
                switch (Convert.ToInt32(dtr["yx_orderstart"]))
                {
                    // State 1: the buyer may declare payment (falg=otherpay), and either side may
                    // close the order (action=close). These links carry no usertype, so after
                    // clicking one a seller sees the buyer view.
                    case 1:
                        titleinfo += "<tr><td align=center>";
                        if (usertype == 0)
                        {
                            titleinfo += "<input type=\"button\" name=\"btn1\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=otherpay';\" value=\"买家付款\" style=\"cursor:hand\" />";
                        }
                        titleinfo += " <input type=\"button\" name=\"btn2\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&action=close';\" value=\"关闭交易\" style=\"cursor:hand\" /></td></tr>";
                        break;
                    // State 2: the seller gets the shipping form. Its script checks the four
                    // fields and then posts to falg=send with usertype, so the insert at the top
                    // of Page_Load and the change to state 3 happen in one request.
                    case 2:
                        titleinfo += "<tr><td align=center>";
                        if (usertype == 1)
                        {
                            // ydfrm.action is set just before submit, so the post carries this
                            // order, the product id and usertype. The two date inputs below are
                            // read-only and call setday on click.
                            titleinfo += "<script>\n function ydsubmit(ydfrm) \n { \n var fhsj = ydfrm.elements['fhsj'];\n var dhsj = ydfrm.elements['dhsj'];\n var ydgs = ydfrm.elements['ydgs'];\n var lxfs = ydfrm.elements['lxfs'];\n if(fhsj.value == '')\n { alert('请输入发货时间');fhsj.focus(); return false; }\n if(dhsj.value == '')\n { alert('请输入到货时间');dhsj.focus();return false; }\n if(ydgs.value == '')\n { alert('请输入邮递公司名称'); ydgs.focus(); return false; }\n if(lxfs.value == '')\n { alert('请输入紧急联系电话');lxfs.focus();return false; }\n ydfrm.action=\"Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=send&usertype=" + usertype.ToString() + "\";\n ydfrm.submit();\n return false; \n } \n</script>";
                            titleinfo += "<form id=\"ydfrm\" name=\"ydfrm\" method=\"post\">";
                            titleinfo += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj\" type=\"text\" name=\"fhsj\" readonly onclick=\"setday(this)\" style=\"cursor:hand\" /></td></tr>";
                            titleinfo += "<tr><td>到货时间：</td><td><input id=\"dhsj\" type=\"text\" name=\"dhsj\" readonly onclick=\"setday(this)\" style=\"cursor:hand\" /></td></tr>";
                            titleinfo += "<tr><td>邮递公司：</td><td><input id=\"ydgs\" type=\"text\" name=\"ydgs\" /></td></tr>";
                            titleinfo += "<tr><td>紧急电话：</td><td><input id=\"lxfs\" type=\"text\" name=\"lxfs\" /></td></tr></table>";
                            titleinfo += "<input type=\"button\" name=\"btn2\" onClick=\"javascript:ydsubmit(document.forms['ydfrm'])\" value=\"卖家发货\" style=\"cursor:hand\" /></form>";

                        }
                        else
                        {
                            // In state 2 the buyer only sees a note to wait for shipping.
                            titleinfo += "<font color=red>请等待卖家发货！</font>";
                        }
                        titleinfo += "</td></tr>";
                        break;
                    // State 3: both views show the stored shipping details read-only, and only the
                    // buyer gets the confirm button (falg=rel).
                    case 3:
                        titleinfo += "<tr><td align=center>";

                        sql = "select * from yx_postform where yx_orderid=" + orderid.ToString();
                        string fhsj = "";
                        string dhsj = "";
                        string ydgs = "";
                        string lxfs = "";
                        // Only the first yx_postform row for the order is read; with none, the
                        // four fields show empty.
                        SqlDataReader dr = Exsql.Re_dr(sql);
                        if (dr.Read())
                        {
                            fhsj = dr["yx_fhsj"].ToString();
                            dhsj = dr["yx_dhsj"].ToString();
                            ydgs = dr["yx_ydgs"].ToString();
                            lxfs = dr["yx_lxfs"].ToString();
                        }
                        dr.Close();
                        if (usertype == 0)
                        {

                            titleinfo += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj1\" type=\"text\" readonly name=\"fhsj1\" value=\"" + fhsj + "\" /></td></tr>";
                            titleinfo += "<tr><td>到货时间：</td><td><input id=\"dhsj1\" type=\"text\" readonly name=\"dhsj1\" value=\"" + dhsj + "\" /></td></tr>";
                            titleinfo += "<tr><td>邮递公司：</td><td><input id=\"ydgs1\" type=\"text\" readonly name=\"ydgs1\" value=\"" + ydgs + "\" /></td></tr>";
                            titleinfo += "<tr><td>紧急电话：</td><td><input id=\"lxfs1\" type=\"text\" readonly name=\"lxfs1\" value=\"" + lxfs + "\" /></td></tr></table>";

                            titleinfo += "<input type=\"button\" name=\"btn3\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=rel';\" value=\"买家确认\" style=\"cursor:hand\" />";
                        }
                        else
                        {
                            titleinfo += "<table width=\"100%\"><tr><td width=\"40%\">发货时间：</td><td width=\"60%\"><input id=\"fhsj1\" type=\"text\" readonly name=\"fhsj1\" value=\"" + fhsj + "\" /></td></tr>";
                            titleinfo += "<tr><td>到货时间：</td><td><input id=\"dhsj1\" type=\"text\" readonly name=\"dhsj1\" value=\"" + dhsj + "\" /></td></tr>";
                            titleinfo += "<tr><td>邮递公司：</td><td><input id=\"ydgs1\" type=\"text\" readonly name=\"ydgs1\" value=\"" + ydgs + "\" /></td></tr>";
                            titleinfo += "<tr><td>紧急电话：</td><td><input id=\"lxfs1\" type=\"text\" readonly name=\"lxfs1\" value=\"" + lxfs + "\" /></td></tr></table>";
                            titleinfo += "<font color=red>请等待买家确认！</font>";
                        }

                        titleinfo += "</td></tr>";

                        break;
                    // State 4: both views get the completion button (falg=end). The seller's link
                    // carries usertype, but the end branch's redirect does not, so the page after
                    // it renders the buyer view.
                    case 4:
                        if (usertype == 0)
                        {
                            titleinfo += "<tr><td align=center><input type=\"button\" name=\"btn5\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=end';\" value=\"完成交易\" style=\"cursor:hand\" /></td></tr>";
                        }
                        else
                        {
                            titleinfo += "<tr><td align=center><input type=\"button\" name=\"btn5\" onclick=\"javascript:location.href='Pay_state_info.aspx?orderid=" + orderid.ToString() + "&YX_proID=" + pro_id.ToString() + "&falg=end&usertype=" + usertype.ToString() + "';\" value=\"完成交易\" style=\"cursor:hand\" /></td></tr>";
                        }
                        break;
                    // State 5 and every other state only show a closing note.
                    case 5:
                        titleinfo += "<tr><td align=center><font color=red>您好！此笔交易已成功完成！</font></td></tr>";
                        break;
                    default:
                        titleinfo += "<tr><td align=center><font color=red>您好！此笔交易已关闭！</font></td></tr>";
                        break;
                }
            }
        }
        else
        {
            DrabeTra_fc.Show_Msg("参数错误");
            Response.End();
        }


        //读模板
        string FileData = "";
        //读标签
        System.Text.StringBuilder stbTag = new System.Text.StringBuilder();
        // The template named Pay_state_info passes through the tag processors first. The page
        // fragments are substituted afterwards, so their HTML is not run through those processors.
        DrabeTra_CMS ch = new DrabeTra_CMS();
        ArticleCMS ac = new ArticleCMS();
        FileData = ch.GetAllTag("Pay_state_info");
        FileData = ac.GetUserTag(FileData);
        FileData = ac.ReplaceHtmlTag(FileData);

        FileData = ch.GetUserTag(FileData);
        FileData = ch.ReplaceHtmlTag(FileData);
        FileData = ch.GetStaticTag(FileData);
        //替换标签
        FileData = FileData.Replace("{$YX_OrderInfo$}", yxorderinfo.ToString());
        FileData = FileData.Replace("{$YX_czts$}", titleinfo.ToString());
        FileData = FileData.Replace("{$Hope_Jyzt$}", jyzt.ToString());
        
        stbTag.Append(FileData);
        // jyzt also fills {$Hope_Context$}, and {$Hope_Brand$} is emptied.
        stbTag.Replace("{$Hope_Context$}", jyzt);
        stbTag.Replace("{$Hope_Brand$}", "");
        stbTag.Replace("{$Hope_Type$}", "商品购买流程");
        //调用皮肤
        stbTag.Replace("{$Hope_Skin$}", ch.SitSkinName());
        //显示页面
        Response.Write(stbTag.ToString());
    }

    //判断当前交易类型
    public string jyfs()
    {
        // Builds the trade-type label from the product's yx_jyfs code, looked up by id, and the
        // site's yx_guaopen setting. With guaopen 0, only the red guarantee marker is returned.
        // Otherwise codes 1 to 6 map to fixed labels and unknown codes to nothing, and guaopen 1
        // appends the marker. Example: guaopen 1 with code 5 gives the code-5 label, three
        // non-breaking spaces and the marker.
        int add = Exsql.YX_Execint("select yx_jyfs from yx_product where yx_id=" + id.ToString() + "");
        int guaopen= Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        string returninfo = "";
        if (guaopen == 0)
        {
            returninfo += "<font color=red>官方担保</font>";     
        }
        else
        {
            if (add == 1)
            {
                returninfo += "款到发货";
            }
            else if (add == 2)
            {
                returninfo += "货到付款";
            }
            else if (add == 3)
            {
                returninfo += "见商品详情描述";
            }
            else if (add == 4)
            {
                returninfo += "支付宝支付";
            }
            else if (add == 5)
            {
                returninfo += "网银在线支付";
            }
            else if (add == 6)
            {
                returninfo += "财付通支付";
            }
            if (guaopen == 1)
            {
                returninfo += "&nbsp;&nbsp;&nbsp;<font color=red>官方担保</font>";
            }

        }
        return returninfo;
    }
    //判断当前交易类型
    public string jyfss()
    {
        // Same code-to-label mapping as jyfs, without any guarantee marker. An unknown code
        // returns an empty string, which Page_Load treats as different from the mode-4 label.
        int add = Exsql.YX_Execint("select yx_jyfs from yx_product where yx_id=" + id.ToString() + "");
        string returninfo = "";
        if (add == 1)
        {
            returninfo += "款到发货";
        }
        else if (add == 2)
        {
            returninfo += "货到付款";
        }
        else if (add == 3)
        {
            returninfo += "见商品详情描述";
        }
        else if (add == 4)
        {
            returninfo += "支付宝支付";
        }
        else if (add == 5)
        {
            returninfo += "网银在线支付";
        }
        else if (add == 6)
        {
            returninfo += "财付通支付";
        }
        return returninfo;
    }

    /// <summary>
    /// Builds the buyer-view payment and action rows. The product's trade mode (found through
    /// proid) and the site setting yx_guaopen choose the branch; start is the order state,
    /// zfborderid the external trade number and zftype the yx_zfType flag. Links use the orderid
    /// and pro_id fields rather than proid. Combinations without a branch return an empty string,
    /// for example guaopen 1 with mode 5, state 2 and zftype 0.
    /// </summary>
    public string zxzf(int proid, int start, string zfborderid, int zftype)
    {
        string sql = "select yx_jyfs from yx_product where yx_id=" + proid + "";
        // guaopen 0 offers only the guarantee button; 1 offers the provider button plus the
        // guarantee button; 2 offers the provider button alone; any other value returns an empty
        // string.
        int guaopen = Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        int add = 0;

        // With no product row the mode stays 0, which takes the fallback branch under guaopen 1 or
        // 2.
        SqlDataReader dr = Exsql.Re_dr(sql);
        if (dr.Read())
        {
            add = Convert.ToInt32(dr[0]);
        }
        dr.Close();
        dr.Dispose();


        string strreturn = "";
        string sa = "";
        if (guaopen == 0)//官方支付
        {
            strreturn = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div></td></tr>";
        }
        else if (guaopen == 1)
        {
            // sa holds the guarantee button that sits beside the provider's pay button in state 1;
            // under guaopen 2 it stays empty.
            sa = "<div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div>";
            //支付宝支付
            if (add == 4)
            {
                //等待付款
                if (start == 1)
                {
                    // Mode 4, state 1: a link to the StandardPay page with the order and product
                    // ids, plus the guarantee button.
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank>支付宝支付</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2 && zftype == 0)
                {
                    // With zftype 0, states 2 to 4 link to the provider's trade pages using
                    // zfborderid. With zftype 1, which the guarantee and otherpay branches set,
                    // they link back here with falg=send or falg=rel.
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/dealing_got_products.htm?trade_no=" + zfborderid + " target=_blank>确认收货</a></div></td></tr>";
                }
                else if (start == 2 && zftype == 1)
                {
                    // The relative href keeps this page but replaces its query, so the send
                    // request carries only falg and orderid, and the YX_proID-based fields read 0
                    // during it.
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            //网银在线
            else if (add == 5)
            {
                if (start == 1)
                {
                    // Mode 5 shows later steps only for zftype 1; with zftype 0, states 2 to 4
                    // produce no row.
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank>网银在线</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";

                }
            }
            //财付通支付
            else if (add == 6)
            {
                if (start == 1)
                {
                    // PayType picks the links from the seller's stored settings. Shop gives the
                    // instant-transfer link, Qq the escrow-titled link, True both, and False no
                    // row at all.
                    cfttype b = PayType();
                    if (b == cfttype.Shop)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.Qq)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.True)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                }
                else if (start == 2)
                {
                    // In mode 6 the later states ignore zftype.
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else//否则退回去使用官方支付
            {
                // Any other mode, including 0 from a missing product, offers the guarantee button
                // with a warning. This branch assigns rather than appends.
                strreturn = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div></td></tr>";
                strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><img src=../images/warning_mini.jpg>提醒：网络交易有风险，推荐您使用官方担保进行交易！</td></tr>";
            }
        }
        else if (guaopen == 2)
        {
            // guaopen 2 works like 1 without the guarantee button. For mode 4, the state-2
            // zftype-0 link goes to the provider's seller send page and state 3 to its detail
            // page; modes 5 and 6 ignore zftype.
            if (add == 4)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank  target=_blank>支付宝支付</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/seller_send_goods.htm?trade_no=" + zfborderid + " target=_blank>点击发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
                }
                else if (start == 2 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else if (add == 5)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank  target=_blank>网银支付</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else if (add == 6)
            {
                // Here PayType runs for every state, though only state 1 uses its result.
                cfttype b = PayType();
                if (start == 1)
                {
                    if (b == cfttype.Shop)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.Qq)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.True)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else
            {
                // Unknown modes under guaopen 2 get a warning only.
                strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><img src=../images/warning_mini.jpg>提醒：网络交易有风险，请您注意交易安全！</td></tr>";
            }
        }
        return strreturn;
    }

    /// <summary>
    /// Seller-view counterpart of zxzf, with the same inputs and branch structure. The mode-4
    /// state-1 button is labelled as waiting for the buyer's payment, yet it links to the same
    /// payment page. Under guaopen 1, the mode-4 state-2 zftype-0 link goes to the provider's
    /// seller send page and state 3 to its detail page, and in mode 5 states 2 to 4 ignore zftype.
    /// </summary>
    public string zxzf2(int proid, int start, string zfborderid, int zftype)
    {
        string sql = "select yx_jyfs from yx_product where yx_id=" + proid + "";

        int guaopen = Exsql.YX_Execint("select yx_guaopen from YX_WebInfo");
        int add = 0;

        SqlDataReader dr = Exsql.Re_dr(sql);
        if (dr.Read())
        {
            add = Convert.ToInt32(dr[0]);
        }
        dr.Close();
        dr.Dispose();

        string strreturn = "";
        string sa = "";

        // guaopen 0 again offers only the guarantee button, even in the seller view; the guarantee
        // branch then accepts it only from the buyer.
        if (guaopen == 0)//官方支付
        {
            strreturn = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div></td></tr>";
        }
        else if (guaopen == 1)
        {
            sa = "<div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div>";
            if (add == 4)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank  target=_blank>等待买家付款</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/seller_send_goods.htm?trade_no=" + zfborderid + " target=_blank>点击发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
                }
                else if (start == 2 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            //网银在线
            else if (add == 5)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank  target=_blank>网银在线</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else if (add == 6)
            {
                if (start == 1)
                {
                    // PayType is evaluated only for state 1 here.
                    cfttype b = PayType();
                    if (b == cfttype.Shop)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.Qq)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.True)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank  title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank  title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else
            {

                // Fallback for other modes under guaopen 1, as in zxzf: the guarantee button and a
                // warning, replacing anything built before.
                strreturn = "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=guarantee&orderid=" + orderid + ">官方担保</a></div></td></tr>";
                strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><img src=../images/warning_mini.jpg>提醒：网络交易有风险，推荐您使用官方担保进行交易！</td></tr>";
            }
        }
        else if (guaopen == 2)
        {
            if (add == 4)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/Alipay/StandardPay.aspx?yx_id=" + orderid + "&YX_proID=" + pro_id + " target=_blank  target=_blank>等待买家付款</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/seller_send_goods.htm?trade_no=" + zfborderid + " target=_blank>点击发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>查看</a></div></td></tr>";
                }
                else if (start == 2 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 0)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=https://www.alipay.com/trade/query_trade_detail.htm?trade_no=" + zfborderid + " target=_blank>交易完成</a></div></td></tr>";
                }
                else if (start == 4 && zftype == 1)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else if (add == 5)
            {
                if (start == 1)
                {
                    strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/chinabank/Send.aspx?falg=user&v_oid=" + orderid + " target=_blank  target=_blank>网银在线</a></div>" + sa + "</td></tr>";
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else if (add == 6)
            {
                if (start == 1)
                {
                    cfttype b = PayType();
                    if (b == cfttype.Shop)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.Qq)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                    else if (b == cfttype.True)
                    {
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_md5/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(即时到账)\">财付通</a></div>" + sa + "</td></tr>";
                        strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 20px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=../payonline/tenpay_med/md5_pay.aspx?type=1&id=" + orderid + " target=_blank title=\"(中介担保)\">财付通</a></div>" + sa + "</td></tr>";
                    }
                }
                else if (start == 2)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=send&orderid=" + orderid + ">卖家发货</a></div></td></tr>";
                }
                else if (start == 3)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'><a href=?falg=rel&orderid=" + orderid + ">确认收货</a></div></td></tr>";
                }
                else if (start == 4)
                {
                    strreturn += "<tr><td bgcolor=#FFFFFF><div class='font14 b' style='BACKGROUND: url(../images/pay_btn_show.gif) no-repeat center 50%; COLOR: #fff; PADDING-TOP: 10px; HEIGHT: 25px; TEXT-ALIGN: center'>交易完成</div></td></tr>";
                }
            }
            else
                strreturn = strreturn + "<tr><td bgcolor=#FFFFFF><img src=../images/warning_mini.jpg>提醒：网络交易有风险，请您注意交易安全！</td></tr>";
        }
        return strreturn;

    }
    //银行卡
    public string BankList()
    {
        // Lists every bank card of the product's seller as a nested table of bank name, card
        // number and holder. The seller id comes from yx_product through the pro_id field. With no
        // cards the outer table is left empty. The method opens Exsql at the start and closes it
        // at the end, so callers find it closed afterwards.
        Exsql.Open();
        string strreturn = "";
        string sql = "";
        // The seller id is looked up first and embedded as a number in the card query.
        sql = "select * from yx_bankcard where yx_userid=" + Exsql.YX_Execint("select yx_userid from yx_product where yx_id=" + pro_id + "") + "";
        SqlDataReader dr = Exsql.Re_dr(sql);
        strreturn += "<table width=100% border=0 cellpadding=0 cellspacing=0 style=\"BORDER-RIGHT: #666666 1px dashed; BORDER-TOP: #666666 1px; FONT-SIZE: 12px; FILTER: alpha(opacity=90); BORDER-LEFT: #666666 1px dashed; BORDER-BOTTOM: #666666 1px dashed; FONT-FAMILY: Verdana, \"宋体\", \"黑体\", \"楷体_GB2312\",; BACKGROUND-COLOR: #ffffff\">";
        while (dr.Read())
        {
            // Each card row adds one inner table; values go into the markup as stored.
            strreturn += "<tr><td width=\"100%\" valign=\"middle\" style=\"BORDER-BOTTOM: #000000 1px dashed\"><table><tr><td align=right>开户银行：</td><td>" + dr["yx_bankname"].ToString() + "</td></tr><tr><td align=right>账 &nbsp;&nbsp;&nbsp;&nbsp;号：</td><td>" + dr["yx_cardno"].ToString() + "</td></tr><tr><td align=right>开 户 人：</td><td>" + dr["yx_name"].ToString() + "</td></tr></table></td></tr>";

        }
        strreturn += "</table>";
        dr.Close();
        Exsql.Close();
        return strreturn;
    }

    //获得用户信息
    public string userinfo(int yx_userid)
    {
        //显示用户QQ
        DrabeTra_CMS ch = new DrabeTra_CMS();
        // Returns the member's name followed by the yx_userqq value in brackets and, when that
        // value is not empty, the markup dis_userQQ produces for it. An unknown member gives an
        // empty string. Convert.ToInt32 throws on a non-numeric stored value.
        string sql = "select yx_user,yx_userqq from yx_userinfo where yx_userid=" + yx_userid + "";

        SqlDataReader dr = Exsql.Re_dr(sql);
        string UserFullInfo = "";

        if (dr.Read())
        {
            UserFullInfo += dr["yx_user"].ToString();
            UserFullInfo = UserFullInfo + "(" + dr["yx_userqq"].ToString() + ")";
            if (dr["yx_userqq"].ToString() != null && dr["yx_userqq"].ToString() != "")
            {
                UserFullInfo += ch.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));
            }
        }
        return UserFullInfo;
    }
    /// <summary>
    /// Classifies the order seller's online-payment settings from the seller's YX_Onlinepayment row
    /// with YX_HankOk=1; no row gives False. With YX_CaiFuTongZH, YX_CaiFuTongUser and
    /// YX_CaiFuTongKey all filled the result is True, and with YX_CaiFuTongZH filled but not both
    /// others it is Qq. Otherwise user and key together give Shop, and anything else gives False.
    /// Example: ZH and user filled with key empty gives Qq.
    /// </summary>
    private cfttype PayType()
    {
        // The seller is found from the order through the orderid field; if several enabled rows
        // exist, only the first one read counts.
        string sql = "Select * from YX_Onlinepayment where YX_HankOk=1 and YX_userid=(select YX_userid from YX_OrderForm where YX_ID=" + orderid + ")";
        SqlDataReader dr = Exsql.Re_dr(sql);
        string FacePayCode = "";
        string FacePayPassword = "";
        string FacePayPhone = "";
        if (dr.Read())
        {
            FacePayCode = dr["YX_CaiFuTongUser"].ToString();
            FacePayPassword = dr["YX_CaiFuTongKey"].ToString();
            FacePayPhone = dr["YX_CaiFuTongZH"].ToString();
        }
        else
        {
            // The reader is closed before this early return as well as on the normal path.
            dr.Close();
            return cfttype.False;
        }
        dr.Close();
        if (FacePayPhone != "" && FacePayCode != "" && FacePayPassword != "")
            return cfttype.True;
        else if (FacePayPhone != "")
            return cfttype.Qq;
        else if (FacePayCode != "" && FacePayPassword != "")
            return cfttype.Shop;
        else
            return cfttype.False;
    }
    /// <summary>
    /// Implicit numbering gives Shop 1, Qq 2 and True 3; the page only compares these values by
    /// name.
    /// </summary>
    public enum cfttype { False=0,Shop , Qq , True  };
}
