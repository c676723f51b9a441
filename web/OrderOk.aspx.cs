/*
 * Handles two checkout steps on one page, chosen by the flag request value. The Add step checks
 * that payment and shipping choices were posted and totals the session cart. It prices freight
 * from the shipping method row and the summed product weight, saves the figures in session as a
 * fixed-order string array, and writes a CMS template filled with them and the cart rows. The
 * SaveOrder step reads that array back and inserts one YX_Shoping line per cart row plus one
 * YX_OrderForm header under a time-based order number. It then raises sold counts, lowers stock,
 * clears the cart and redirects. weight, ps and ps2 open the shared exsql connection themselves,
 * and dtable relies on AddOrder having opened it.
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
using DrabeTra;



public partial class OrderOk : System.Web.UI.Page
{
    /// <summary>
    /// Filled by the Add branch: d1–d6 are the posted receiver fields, d7 the cart total, d8 the
    /// payment choice, d9 the freight label, d10 the cart weight, d11 the grand total and d13 the
    /// shipping method ID.
    /// </summary>
    public string d1;
    public string d2;
    public string d3;
    public string d4;
    public string d5;
    public string d6;
    public string d7;
    public string d8;
    public string d9;
    public string d10;
    public string d11;
    public string d12;
    public string id;
    public string d13;
    /// <summary>
    /// Read when the page object is constructed, which works because HttpContext.Current already
    /// holds the request at that point.
    /// </summary>
    private string order = System.Web.HttpContext.Current.Request["order"];
    /// <summary>
    /// One connection helper is shared by every query method of this page, so open and close calls
    /// on it affect each other.
    /// </summary>
    YX_sql exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // SaveOrder is the second request of checkout and depends on Session["TempArr"] having
        // been stored by an earlier Add request.
        if (Request["flag"] == "SaveOrder")
        {
            AddOrder();
        }
        else if (Request["flag"] == "Add")
        {
            // The payment choice is read from posted form fields only, while 2_rid below uses
            // Request[], which also searches the query string and cookies.
            if (Request.Form["1_rid"] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请选择支付方式！");
                // Response.End stops the page here, so none of the totals or template output below
                // run without a payment choice.
                Response.End();
            }
            if (Request["2_rid"] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请选择货运方式！");
                Response.End();
            }
            if (Session["myCartTable"] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请选择商品", "Default.aspx");
            }
            d1 = Request["shr"];
            d2 = Request["Post"];
            d3 = Request["Email"];
            d4 = Request["Tel"];
            d5 = Request["addr"];
            d6 = Request["BZ"];
            // sumprice returns the rounded cart total as a string, or an empty string when the
            // cart is missing or has no rows.
            d7 = sumprice();//商品总价
            d8 = Request.Form["1_rid"];//付款方式
            // The same weight feeds both ps and ps2: ps builds the display label and ps2 the
            // number used in the total.
            d9 = ps(Convert.ToInt16(Request.Form["2_rid"]), weight((DataTable)Session["myCartTable"]));//运送费用
            d13 = Request.Form["2_rid"];
            double freight = ps2(Convert.ToInt16(d13), weight((DataTable)Session["myCartTable"]));//运费
            // Grand total is the cart total plus numeric freight, e.g. "99.5" plus 20 gives
            // "119.5".
            d11 = Convert.ToDouble(Convert.ToDouble(d7) + freight).ToString();//总费用
            d10 = weight((DataTable)Session["myCartTable"]).ToString();
            // AddOrder reads this array by position (0 receiver, 1 post code, 2 email, 3 tel, 4
            // address, 5 remark, 7 payment, 9 freight, 10 shipping ID, 11 total), so the order
            // must not change.
            string[] tempArr = { d1, d2, d3, d4, d5, d6, d7, d8, d9, freight.ToString(), d13, d11 };
            Session["TempArr"] = tempArr;
            #region _Hope通用替换_

            string s1 = "";
            string s3 = "";
            DrabeTra_CMS raltafen = new DrabeTra_CMS();
            CHP.Pages.ArticleCMS article = new CHP.Pages.ArticleCMS();
            StringBuilder strBuiler = new StringBuilder();
            // The template stored under the OrderOk tag passes through ArticleCMS replacements
            // first and then the DrabeTra_CMS ones inside the try.
            s1 = raltafen.GetAllTag("OrderOk");
            s1 = article.GetUserTag(s1);
            s1 = article.ReplaceHtmlTag(s1);

            // If any replacement throws, its message is written and later placeholders stay
            // unreplaced, but the skin replacement and page output after the catch still run.
            try
            {
                //除了单页之外的替换
                s1 = raltafen.GetUserTag(s1);
                s1 = raltafen.ReplaceHtmlTag(s1);
                s1 = raltafen.GetStaticTag(s1);
                //所有单页均可调用下面的语句
                strBuiler.Append(s1);
                //单页面补充替换列表
                strBuiler.Replace("{$Hope_Pro_Shr$}", HttpUtility.HtmlEncode(d1));
                strBuiler.Replace("{$Hope_Pro_Post$}", HttpUtility.HtmlEncode(d2));
                strBuiler.Replace("{$Hope_Pro_Email$}", HttpUtility.HtmlEncode(d3));
                strBuiler.Replace("{$Hope_Pro_Tel$}", HttpUtility.HtmlEncode(d4));
                strBuiler.Replace("{$Hope_Pro_Addr$}", HttpUtility.HtmlEncode(d5));
                strBuiler.Replace("{$Hope_Pro_BZ$}", HttpUtility.HtmlEncode(d6));
                strBuiler.Replace("{$Hope_ProSumPrice$}", d7);
                strBuiler.Replace("{$Hope_ProFKFS$}", HttpUtility.HtmlEncode(d8));
                strBuiler.Replace("{$Hope_ProPSFS$}", d9);
                strBuiler.Replace("{$Hope_ProWeight$}", d10);
                strBuiler.Replace("{$Hope_ProSumMonye$}", d11);
                //获得购物车
                s3 = HtmlBind(ViewShoppingCart());
                strBuiler.Replace("{$Hope_ShopeCart$}", s3);
}
            catch (Exception er)
            {
                Response.Write(er.Message);
            }
            //更换皮肤
            strBuiler.Replace("{$Hope_Skin$}", raltafen.SitSkinName());
            //页面内容呈现
            Response.Write(strBuiler.ToString());


            #endregion
        }
    }
    #region 计算购物车运费体积重量
    /// <summary>
    /// 查看购物车
    /// </summary>
    public System.Data.DataTable ViewShoppingCart()
    {
        //新建datatable表，用来存储购物信息
        System.Data.DataTable newTable = new System.Data.DataTable("nowCartTable");
        // Without a session cart the caller gets an empty table named nowCartTable, so HtmlBind
        // renders no rows.
        if (null != Session["myCartTable"])
        {
            newTable = (System.Data.DataTable)Session["myCartTable"];
        }
        return newTable;
    }
    /// <summary>
    /// 统计购物车商品体积重量
    /// </summary>
    /// <param name="newTable">购物车DataTable</param>
    /// <returns></returns>
    private double weight(System.Data.DataTable newTable)
    {
        // Stays 0 when the table is null, so a null cart yields zero weight without querying.
        double value = 0;
        if (newTable != null)
        {
            int counts = newTable.Rows.Count;
            int i = 0;
            string str = "";
            string str2 = "";
            while (i < counts)
            {
                DataRow dr = newTable.Rows[i];
                 // Each product ID is converted to an integer before joining, so the IN list holds
                 // only numbers, e.g. IDs 3 and 7 give "3,7,".
                 str = str + Convert.ToInt32(dr["YX_ProID"]) + ",";
                i++;
            }
            // Drops the trailing comma, turning "3,7," into "3,7".
            int leng = str.Length - 1;
            string strs = str.Substring(0, leng);
            if (strs==",")
            {
                strs = strs.Substring(0, leng);
            }
            // The sum is taken over matching product rows, so the ordered quantity does not scale
            // it and an ID listed twice adds its weight once.
            exsql.Open();
            str2 = "select sum(YX_ProWeight) from YX_Product where YX_ID in (" + strs + ") ";
            value = Convert.ToDouble(exsql.YX_Execint(str2));
        }
        return value;
        #endregion
    }
    /// <summary>
    /// 搜索运送方式返回值
    /// </summary>
    /// <param name="typeclass">运送方式ID</param>
    /// <param name="weight">体积重量</param>
    /// <returns>返回值</returns>
    private string ps(int typeclass, double weight)
    {
        string psarry = "";
        double psqdweight = 0.00;
        double psqdprice = 0.00;
        exsql.Open();
        // typeclass is an int, so only a number is concatenated into the query.
        string sqldm = "select * from YX_Matches where YX_ID=" + typeclass;
        SqlDataAdapter msda = new SqlDataAdapter(sqldm, exsql.con);
        DataSet uds = new DataSet();
        msda.Fill(uds, "Tab2");
        DataTable utable = uds.Tables["Tab2"];
        if (utable.Rows.Count > 0)
        {
            DataRow mrow = utable.Rows[0];
            psqdweight = Convert.ToDouble(mrow["YX_QdWeight"]);
            // Below the starting weight only the base price applies; otherwise each unit above it
            // costs YX_XFDW more. For example, start weight 1, base 10, YX_XFDW 5 and weight 3
            // give 10 + 5×2 = 20, labelled "type(20元)".
            if ((weight - psqdweight) < 0)
            {
                psarry = mrow["YX_DowryType"].ToString() + "(" + mrow["YX_Qdprice"].ToString() + "元)";
            }
            else
            {
                psqdprice = weight-psqdweight;
                double ddfy=Convert.ToDouble(mrow["YX_XFDW"])*psqdprice;
                double sum=ddfy+Convert.ToDouble(mrow["YX_Qdprice"]);
                psarry = mrow["YX_DowryType"].ToString() + "(" + sum + "元)";
            }
        }
        // Returns an empty label when no shipping method row matches the ID.
        exsql.Close();
        return psarry;
    }
    /// <summary>
    /// 搜索运送方式返回值
    /// </summary>
    /// <param name="typeclass">运送方式ID</param>
    /// <param name="weight">体积重量</param>
    /// <returns>返回值</returns>
    private double ps2(int typeclass, double weight)
    {
        double psqdweight = 0.00;
        double psqdprice = 0.00;
        double zfwgprice = 0.00;
        exsql.Open();
        string sqldm = "select * from YX_Matches where YX_ID=" + typeclass;
        SqlDataReader pdr = exsql.Re_dr(sqldm);
        // Same pricing rule as ps but returns the number; stays 0 when no shipping method row
        // matches.
        if (pdr.Read())
                {
                    psqdweight = Convert.ToDouble(pdr["YX_QdWeight"]);
                    if ((weight - psqdweight) < 0)
                    {
                        zfwgprice = Convert.ToDouble(pdr["YX_Qdprice"]);
                    }
                    else
                    {
                        psqdprice = weight-psqdweight;
                        double ddfy = Convert.ToDouble(pdr["YX_XFDW"]) * psqdprice;
                        zfwgprice = ddfy + Convert.ToDouble(pdr["YX_Qdprice"]);
                    }
                }
                // The reader is closed before the connection so the connection is not closed under
                // an open reader.
                pdr.Close();
                pdr.Dispose();
                exsql.Close();
                return zfwgprice;
            }
    /// <summary>
    /// 查看购物车模板
    /// </summary>
    public string HtmlBind(DataTable dt)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        string nr = "";
        int i = 0;
        foreach (System.Data.DataRow dr in dt.Rows)
        {
            nr = nr + "<tr height=25px>\n";
            // Columns are the first cart field, name, price, ZK, shop price, quantity and line
            // total; cart values are inserted as they are stored.
            nr = nr + "<td style=\"background-color:#EBE9ED;\">" + dr[0].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" + dr["YX_ProName"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" + dr["YX_Price"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" + dr["ZK"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">" + dr["YX_ShopPrice"].ToString() + "</td><td style=\"background-color:#EBE9ED;\">\n";
            nr = nr + dr["YX_OrderProNum"].ToString() + "\n";
            nr = nr + "</td><td style=\"background-color:#EBE9ED;\">" + dr["TotalPrice"].ToString() + "</td></tr>\n";
            i++;
        }
        builder.Append(nr);
        return builder.ToString();
    }



    //合计购物车总价
    public string sumprice()
    {
        string str = "";
        int i;
        double j = 0;

        // TotalPrice of each row is summed and rounded to one decimal; the result stays empty when
        // there is no cart or no rows.
        if (Session["myCartTable"] != null)
        {
            //得到当前session值
            j = 0;
            DataTable newTable = new DataTable("nowCartTable3");
            newTable = (DataTable)Session["myCartTable"];

            if (newTable.Rows.Count > 0)
            {
                for (i = 0; i <= newTable.Rows.Count - 1; i++)
                {
                    j = j + Convert.ToDouble((newTable.Rows[i]["TotalPrice"]));

                }
                str = C1Round(j, 1).ToString();
            }

        }

        return str;
    }



    /// <summary>
    /// Rounds half up by scaling: 12.34 at digit 1 gives floor(123.4 + 0.5) / 10 = 12.3, and 12.35
    /// gives floor(124) / 10 = 12.4. Negative halves move toward zero, so -12.35 gives -12.3.
    /// </summary>
    public double C1Round(double value, int digit) //四舍五入
    {
        double de = Math.Pow(10, digit);
        double a = value * de;
        a = a + 0.5;
        return Math.Floor(a) / de;

    }




    //详细订单录入
    private void AddOrder()
    {

        string username = "";
        if (Session["username"] != null)
        {
            username = Session["username"].ToString();
        }
        else
        {
            // Orders without a logged-in session user are stored under a fixed guest name.
            username = "游客";
        }


        exsql.Open();
        // Date and time parts are concatenated without padding and seconds are left out, so
        // different moments can give the same text, e.g. month 1 with day 12 and month 11 with day
        // 2 both give "112".
        string strno = System.DateTime.Now.Year + "" + System.DateTime.Now.Month + "" + System.DateTime.Now.Day + "" + System.DateTime.Now.TimeOfDay.Hours + "" + System.DateTime.Now.TimeOfDay.Minutes + "" + System.DateTime.Now.TimeOfDay.Milliseconds;
        string pstring = " insert into YX_Shoping (YX_OrderID,YX_User,YX_ProBianMa,YX_ProName,YX_ProID,YX_OrderProNum,YX_Price,YX_ShopPrice,YX_OrderAddtime) values (@YX_OrderID,@YX_User,@YX_ProBianMa,@YX_ProName,@YX_ProID,@YX_OrderProNum,@YX_Price,@YX_ShopPrice,@YX_OrderAddtime)";
        // One command is reused for every cart row and only its parameters are rebuilt each pass.
        SqlCommand mcmd = new SqlCommand(pstring, exsql.con);
        DataTable myCartTable = (DataTable)Session["myCartTable"];
        try
        {
            if (Session["myCartTable"] == null || Session["myCartTable"].ToString() == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请选择商品", "Default.aspx");
                Response.End();
            }
            else
            {
                // Product code and name come from the product table via dtable, while quantity and
                // prices come from the cart row.
                int j1 = myCartTable.Rows.Count;
                for (int i = 0; i < j1; i++)
                {
                    DataRow dr = myCartTable.Rows[i];
                    // IDs above 32767 overflow Convert.ToInt16, and a missing product makes dtable
                    // throw; both land in the catch below and end the loop.
                    DataRow mydtable = dtable(Convert.ToInt16(dr["YX_ProID"]));
                    // Clearing gives each row a fresh parameter set, since the same names are
                    // added again on every pass.
                    mcmd.Parameters.Clear();
                    
                #region 订单ID+用户 +商品名称 +商品ID,+订购商品数量+商品价格(销售价格)+商品数量+价格+时间
                    mcmd.Parameters.Add(new SqlParameter("@YX_OrderID", SqlDbType.VarChar, 50));
                    mcmd.Parameters["@YX_OrderID"].Value = strno;
                    mcmd.Parameters.Add(new SqlParameter("@YX_User", SqlDbType.VarChar, 50));
                    mcmd.Parameters["@YX_User"].Value = username;

                    mcmd.Parameters.Add(new SqlParameter("@YX_ProBianMa", SqlDbType.VarChar, 50));
                    mcmd.Parameters["@YX_ProBianMa"].Value = mydtable["YX_BMa"].ToString();

                    mcmd.Parameters.Add(new SqlParameter("@YX_ProName", SqlDbType.VarChar, 50));
                    mcmd.Parameters["@YX_ProName"].Value = mydtable["YX_ProductName"].ToString();

                    mcmd.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.SmallInt));
                    mcmd.Parameters["@YX_ProID"].Value = Convert.ToInt16(mydtable["YX_ID"]);

                    mcmd.Parameters.Add(new SqlParameter("@YX_OrderProNum", SqlDbType.SmallInt));
                    mcmd.Parameters["@YX_OrderProNum"].Value = Convert.ToInt16(dr["YX_OrderProNum"]);//订购数量

                    mcmd.Parameters.Add(new SqlParameter("@YX_Price", SqlDbType.Float));
                    mcmd.Parameters["@YX_Price"].Value = Convert.ToDouble(dr["YX_Price"]);//原价格

                    mcmd.Parameters.Add(new SqlParameter("@YX_ShopPrice", SqlDbType.Float));
                    mcmd.Parameters["@YX_ShopPrice"].Value = Convert.ToDouble(dr["YX_ShopPrice"]);

                    mcmd.Parameters.Add(new SqlParameter("@YX_OrderAddtime", SqlDbType.DateTime));
                    mcmd.Parameters["@YX_OrderAddtime"].Value = System.DateTime.Now;
                    mcmd.ExecuteNonQuery();
                    #endregion

                }
            }

        }
        catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
        {
            Response.Write(ex.Message);
        }
        if (Session["TempArr"] != null)
        {
            try
            {
                string[] tempArr = (string[])Session["TempArr"];
                // The header row is written with YX_Ok fixed at 1 and a payment fee of 0.
                pstring = "insert into YX_OrderForm (YX_OrderFormID,YX_OrderUser,YX_SumPrice,YX_OrderDate,YX_RGoodsUser,YX_RGoodsEmail,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok) values ";
                pstring = pstring + " (@YX_OrderFormID,@YX_OrderUser,@YX_SumPrice,@YX_OrderDate,@YX_RGoodsUser,@YX_RGoodsEmail,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1)";//订单录入
                mcmd = new SqlCommand(pstring, exsql.con);

                mcmd.Parameters.Add(new SqlParameter("@YX_OrderFormID", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_OrderFormID"].Value = strno;

                mcmd.Parameters.Add(new SqlParameter("@YX_OrderUser", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_OrderUser"].Value = username;

                mcmd.Parameters.Add(new SqlParameter("@YX_SumPrice", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_SumPrice"].Value = tempArr[11].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_OrderDate", SqlDbType.DateTime));
                mcmd.Parameters["@YX_OrderDate"].Value = System.DateTime.Now;

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsUser", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsUser"].Value = tempArr[0].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsEmail", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsEmail"].Value = tempArr[2].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsTel", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsTel"].Value = tempArr[3].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsAddr", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsAddr"].Value = tempArr[4].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsCode", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsCode"].Value = tempArr[1].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_RGoodsFY", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_RGoodsFY"].Value = tempArr[5].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_DGoodsType", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_DGoodsType"].Value = tempArr[10].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_DGoodsPrice", SqlDbType.Float));
                mcmd.Parameters["@YX_DGoodsPrice"].Value = tempArr[9].ToString();//物流费用

                mcmd.Parameters.Add(new SqlParameter("@YX_PaymentType", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_PaymentType"].Value = tempArr[7].ToString();

                mcmd.Parameters.Add(new SqlParameter("@YX_PaymentPrice", SqlDbType.Float));
                mcmd.Parameters["@YX_PaymentPrice"].Value = 0;//付款手续费

                mcmd.ExecuteNonQuery();



                string sql = "";
                // Reads back the lines stored under this order number to adjust stock, adding the
                // quantity to YX_XSNum and subtracting it from YX_KcNum for each product.
                pstring = "select YX_User,YX_ProID,YX_OrderProNum from YX_Shoping where YX_OrderID=@YX_OrderID";
                mcmd = new SqlCommand(pstring, exsql.con);
                mcmd.Parameters.Add(new SqlParameter("@YX_OrderID", SqlDbType.VarChar, 50));
                mcmd.Parameters["@YX_OrderID"].Value = strno;
                SqlDataAdapter msda = new SqlDataAdapter(mcmd);
                DataSet uds = new DataSet();
                msda.Fill(uds, "tb2");
                DataTable utable = uds.Tables["tb2"];
                for (int i = 0; i < utable.Rows.Count; i++)
                {
                    DataRow mrow = utable.Rows[i];
                    sql = "update  YX_Product set YX_XSNum=YX_XSNum+" + Convert.ToInt16(mrow["YX_OrderProNum"]) + ",YX_KcNum=YX_KcNum-" + Convert.ToInt16(mrow["YX_OrderProNum"]) + " where YX_ID=" + mrow["YX_ProID"];
                    SqlCommand mycmd = new SqlCommand(sql, exsql.con);

                    mycmd.ExecuteNonQuery();
                }
                // The cart is cleared only after the header and stock updates succeed, because an
                // exception jumps to the catch first.
                Session["myCartTable"] = null;
                // The query string carries the order number, the grand total twice (SumPri and
                // Tal), the payment choice and the shipping method ID.
                Response.Redirect("OkOrderSave.aspx?order="+strno+"&SumPri="+tempArr[11].ToString()+"&Alipay="+tempArr[7].ToString()+"&Tal="+tempArr[11].ToString()+"&Post=" + tempArr[10].ToString());
                Response.End();
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
            finally
            {
            }
        }
        else
        {
            // Reached when no Add-step values are in session, so there is no header data to save.
            DrabeTra.DrabeTra_fc.Show_Msg("请从新购买，谢谢！", "default.aspx");
        }
    }

    /// <summary>
    /// Uses exsql.con without opening it and relies on AddOrder having called exsql.Open; Rows[0]
    /// throws when no product has this ID.
    /// </summary>
    public DataRow dtable(int YX_ID)
    {
        SqlDataAdapter mysda = new SqlDataAdapter("select * from YX_Product where YX_ID=" +
            YX_ID, exsql.con);
        DataSet myds = new DataSet();
        mysda.Fill(myds, "temp2");

        return myds.Tables["temp2"].Rows[0];
    }
}
