/*
 * Shows the buyer the payment result when the gateway returns to the site. Md5Pay reads and
 * verifies the query string, and the resulting message is written to the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace tenpay_med_aspx
{
    public class payshow : System.Web.UI.Page
    {
        protected HtmlForm Form1;

        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();

        /// <summary>
        /// Unlike the notify page, this runs on every load, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string show = "";

            Md5Pay MyMd5 = new Md5Pay();

            Int32 orderid;
            //获取调用时所带的url参数并入到Md5对象,计算出md5值的结果到showmsg，用于比较验证
            if (!MyMd5.GetPayValueFromUrl(Request.QueryString, ref show))
            {
                show = "认证签名失败";
            }
            else
            {
                //判断返回码,0为成功
                if (MyMd5.Retcode == 0)
                {
                    // Mch_vno carries the YX_OrderForm YX_ID set by the pay page, and
                    // Convert.ToInt32 throws if it is not numeric.
                    orderid = Convert.ToInt32(MyMd5.Mch_vno);
                    //状态为3表示交易成功
                    if (int.Parse(MyMd5.Status) == 3)
                    {
                        show = "支付成功";

                        // The order is marked only for status 3. Other statuses just change the
                        // message.
                        Exsql.Executesql("update YX_OrderForm set YX_OrderStart=2 where yx_id='" + orderid + "'");
                    }
                    //表示交易有误
                    else
                    {
                        show = "异常错误";
                    }
                }
                else
                {
                    show = "支付失败";
                }

            }

            //页面演示
            Response.Write(show);
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
    }
}
