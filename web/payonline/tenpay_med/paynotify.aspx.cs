/*
 * Handles the gateway's notification call for an order. On first load it lets Md5Pay read and
 * verify the query string and writes the return code. When that code is 0, it also writes the
 * status and updates the order state. The order row is found through Mch_vno, the YX_ID the pay
 * page sent. Statuses 3 to 6 map to YX_OrderStart values 2, 3, 5 and 6, and other statuses change
 * nothing.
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
    public class paynotify : System.Web.UI.Page
    {
        protected HtmlForm Form1;

        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();

        //页面加载时
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string show = "";
                Md5Pay MyMd5 = new Md5Pay();
                int orderid;
                //获取调用时所带的url参数并入到Md5对象,计算出md5值的结果到showmsg，用于比较验证
                if (!MyMd5.GetPayValueFromUrl(Request.QueryString, ref show))
                {

                }
                else
                {

                    // This handler writes nothing when GetPayValueFromUrl returns false.
                    Response.Write("retcode:" +MyMd5.Retcode+"<br/>");


                    if (MyMd5.Retcode == 0)
                    {
                        Response.Write("status:" + MyMd5.Status + "<br/>");
                        #region 订单处理
                        orderid = Convert.ToInt32(MyMd5.Mch_vno);
                        // int.Parse throws on a missing or non-numeric status. Statuses 1, 2 and 7
                        // to 10 fall through without a database change.
                        switch (int.Parse(MyMd5.Status))
                        {
                            case 1:
                                break;
                            case 2:
                                break;
                            case 3:
                                // Status 3 sets the same YX_OrderStart of 2 as the return page
                                // does, so an order updated by both pages ends in the same state.
                                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=2 where yx_id='" + orderid + "'");

                                break;
                            case 4:
                                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=3 where yx_id='" + orderid + "'");
                                break;
                            case 5:
                                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=5 where yx_id='" + orderid + "'");
                                break;
                            case 6:
                                Exsql.Executesql("update YX_OrderForm set YX_OrderStart=6 where yx_id='" + orderid + "'");
                                break;
                            case 7:
                                break;
                            case 8:
                                break;
                            case 9:
                                break;
                            case 10:
                                break;
                        }
                    #endregion
                    }
                    else
                    {
                    }
                }
            }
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
