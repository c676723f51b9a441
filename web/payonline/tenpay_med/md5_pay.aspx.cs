/*
 * Builds the payment gateway redirect for one order when the pay button is clicked. The click
 * handler loads the order row, its product name and the seller's payment account through the
 * shared YX_sql helper, copies them onto an Md5Pay object and asks it for the pay URL. Success
 * redirects the browser there, and failure shows the returned text in the error label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;



namespace tenpay_med_aspx
{
    public class md5_pay : System.Web.UI.Page
    {
        protected Button btPay;
        protected Label labErrmsg;
        protected HtmlForm Form1;

        DrabeTra.YX_sql exsql = new DrabeTra.YX_sql();


        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        protected void btPay_Click(object sender, EventArgs e)
        {
            //请求参数
            string show = "";
            string NAME = "";
            Int64 TradeNo = 0;
            // Missing type or id parameters become 0 through Convert.ToInt32, so no order matches.
            // Non-numeric values throw here, outside the try block.
            int type = Convert.ToInt32(Request["type"]);
            int id = Convert.ToInt32(Request["id"]);//产品定制订单ID或者商品订单ID
            int Proid = 0;
            Int64 trade_fee = 0;
            Int64 PostfeeP = 0;
            int userid = 0;
            string xxkey = "";
            string xxkeys = "";
            Md5Pay ObjMd5 = new Md5Pay();

            try
            {
                // Only type 1 is handled. Any other type leaves every order field at zero or
                // empty, and the Proid and userid checks below then report it.
                switch (type)
                {
                    case 1://产品定制购买

                        string sqlText = "Select YX_userid,YX_SumPrice,yx_dgoodsprice,YX_OrderFormID,YX_Proid from YX_OrderForm where YX_ID=" + id + "";

                        using (System.Data.SqlClient.SqlDataReader dataReader = exsql.Re_dr(sqlText))
                        {
                            if (dataReader.Read())
                            {
                                // Prices are read in currency units and sent in hundredths, so a
                                // YX_SumPrice of 12.34 becomes 1234. Convert.ToInt64 rounds the
                                // double to the nearest whole number, so a product such as
                                // 1233.9999999 still gives 1234.
                                trade_fee = Convert.ToInt64(Convert.ToDouble(dataReader["YX_SumPrice"]) * 100);
                                PostfeeP = Convert.ToInt64(Convert.ToDouble(dataReader["yx_dgoodsprice"]) * 100);
                                userid = Convert.ToInt32(dataReader["YX_userid"]);
                                TradeNo = Convert.ToInt64(dataReader["YX_OrderFormID"]);
                                Proid = Convert.ToInt32(dataReader["YX_Proid"]);
                            }
                            else
                            {
                                DrabeTra.DrabeTra_fc.Show_Msg("不存在数据");
                            }
                        }
                        break;
                }
            }
            catch
            {
                // Any failure inside the order lookup lands here, such as a null or non-numeric
                // column. Fields assigned before the failure keep their values.
                DrabeTra.DrabeTra_fc.Show_Msg("订单有误");
            }

            // Proid stays 0 when no order row was read, so the product lookup is skipped and NAME
            // and show stay empty.
            if (Proid == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("获取卖家信息有误");
            }
            else
            {
                string Proids = "Select YX_ProductName from YX_Product where YX_ID=" + Proid + "";
                using (System.Data.SqlClient.SqlDataReader dataProduct = exsql.Re_dr(Proids))
                {
                    if (dataProduct.Read())
                    {
                        NAME = dataProduct["YX_ProductName"].ToString();
                        show = dataProduct["YX_ProductName"].ToString();
                    }
                    else
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("不存在数据");
                    }
                }
            }

            if (userid == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("获取卖家信息有误");
            }
            else
            {
                string xxSql = "Select * from YX_Onlinepayment where YX_userid=" + userid + "";
                using (System.Data.SqlClient.SqlDataReader dataUserInfo = exsql.Re_dr(xxSql))//获取当前卖家支付财付通信息
                {
                    if (dataUserInfo.Read())
                    {
                        xxkeys = dataUserInfo["YX_CaiFuTongZH"].ToString();
                        xxkey = dataUserInfo["YX_CaiFuTongZH"].ToString();
                    }
                }
            }

            // Both variables hold the same column, so this only checks that the seller's account
            // is non-empty.
            if (!string.IsNullOrEmpty(xxkey) && !string.IsNullOrEmpty(xxkeys))
            {
                ObjMd5.Seller = xxkey;
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("获取卖家信息有误");
            }

            ObjMd5.Seller = xxkey;
            ObjMd5.Mch_name = NAME;////////////////获取产品名称
            ObjMd5.Mch_price = Convert.ToInt32(trade_fee);
            ObjMd5.Transport_fee = Convert.ToInt32(PostfeeP);
            ObjMd5.Mch_desc = show;
            // The order row's YX_ID is sent as the vendor order number, not YX_OrderFormID. The
            // notify and return pages convert it back to find the same YX_OrderForm row.
            ObjMd5.Mch_vno = id.ToString();

            string payurl = "";
            if (!ObjMd5.GetPayUrl(ref payurl))//计算结果存放在payurl
            {//认证签名失败处理

                // On failure payurl holds the text to show, and it is HTML-encoded before going
                // into the label.
                labErrmsg.Text = Server.HtmlEncode(payurl);

            }
            else
            {
                Response.Redirect(payurl);
            }

        }



    }
}
