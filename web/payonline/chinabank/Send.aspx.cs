/*
 * Prepares the values posted to the payment gateway's order form. It loads the merchant key and
 * merchant id chosen by falg, settles the amount, order id, currency and return URL, and signs
 * them with an MD5 the gateway checks. For falg user the amount comes from the stored order total;
 * for every other falg it is read from the request. The return URL points to Receive.aspx with the
 * same falg, so the lookup there takes the matching branch. Buyer and recipient fields are copied
 * afterwards because they are not part of the hash.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using cn.com.chinabank.CBSecurity;
using DrabeTra;

public partial class Send : System.Web.UI.Page
{
    protected string v_amount;
    protected string v_moneytype;
    protected string v_md5info;
    protected string v_mid;
    protected string v_url;
    protected string v_oid;
    protected string v_rcvname;
    protected string v_rcvaddr;
    protected string v_rcvtel;
    protected string v_rcvpost;
    protected string v_rcvemail;
    protected string v_rcvmobile;
    protected string v_ordername;
    protected string v_orderaddr;
    protected string v_ordertel;
    protected string v_orderpost;
    protected string v_orderemail;
    protected string v_ordermobile;
    protected string remark1;
    protected string remark2;
    protected string falg;
    protected string userid;
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, System.EventArgs e)
    {

        string payKey = "";
        string merchantId="";
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);

        }
        string query = "";
        falg = System.Web.HttpContext.Current.Request["falg"];
        if (falg == "user")
        {
            // v_oid must be numeric here; Convert.ToInt32 throws on other text and gives 0 for
            // null.
            SqlCommand sqlid = new SqlCommand("Select YX_userid from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]), Exsql.con);
            int id = Convert.ToInt32(sqlid.ExecuteScalar());
            // In this branch the signed amount is the order's YX_SumPrice, not a request value.
            SqlCommand sqlsuk = new SqlCommand("Select YX_SumPrice from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]), Exsql.con);
            v_amount = Convert.ToDouble(sqlsuk.ExecuteScalar()).ToString();
            query = "Select * from YX_Onlinepayment where YX_userid=" + id+"";
        }
        else if (falg == "rui")
        {
            query = "SELECT * FROM YX_Onlinepayment where YX_userid=@userid";
        }
        else
        {
            query = "SELECT * FROM YX_Onlinepayment where YX_ID=2";
        }
        SqlDataReader myReader=null;
        SqlCommand sqlid1 = new SqlCommand(query, Exsql.con);
        if (falg == "rui")
        {
            sqlid1.Parameters.AddWithValue("@userid", (object)HttpContext.Current.Request["userid"] ?? DBNull.Value);
        }
        try{
            myReader = sqlid1.ExecuteReader();
            // The third column is the key and the fourth the merchant id. Both stay empty when no
            // row is found or the query throws.
            if (myReader.Read())
            {
                payKey = myReader[2].ToString();
                merchantId = myReader[3].ToString();
            }
        }
        catch (Exception ex)
        {
            Response.Write("查询用户网银信息时出错！" + ex.Message+"_"+query);
        }
        if (myReader != null)
        {
            myReader.Close();
        }
        Exsql.Close();
        SolsaLio_DB oDBBase = new SolsaLio_DB();
        // The Receive.aspx paths below are appended to this base string as they are.
        string Url = oDBBase.System_Http();

        v_mid = merchantId;
        
        if (falg == "user")
        {
            // For user the order id is carried in the userid query value of the return URL.
            v_url = Url + "payonline/chinabank/Receive.aspx?falg=user&userid=" + HttpContext.Current.Request["v_oid"] + "";
        }
        else if (falg == "rui")
        {
            v_url = Url + "payonline/chinabank/Receive.aspx?falg=rui&userid=" + HttpContext.Current.Request["userid"] + "";
            v_amount = Request["v_amount"];
        }
        else
        {
            v_url = Url + "payonline/chinabank/Receive.aspx?userid=" + HttpContext.Current.Request["userid"] + "";
            v_amount = Request["v_amount"];
        }
        string key = payKey;
        //1商家系统产生唯一订单号
      

        v_oid = Request["v_oid"];
        // With no v_oid supplied, an id is built from the local date as yyyyMMdd, the merchant id
        // and the time as HHmmss. With merchant id 1001 it is 8 digits, then 1001, then 6 digits.
        if (v_oid == null || v_oid.Equals(""))
        {
            DateTime time = DateTime.Now;
            string wb_orderdate = time.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string wb_ordertime = time.ToString("HHmmss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            string wb_oid = wb_orderdate + this.v_mid + wb_ordertime;
            v_oid = wb_oid;
        }
        //2固定设定为CNY
        v_moneytype = "CNY";
        //3打包md5校验信息串
        string str1 = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
        v_md5info = MD5Util.getMD5(str1);
            //附加信息
        v_rcvname = Request["v_rcvname"];
        v_rcvaddr = Request["v_rcvaddr"];
        v_rcvtel = Request["v_rcvtel"];
        v_rcvpost = Request["v_rcvpost"];
        v_rcvemail = Request["v_rcvemail"];
        v_rcvmobile = Request["v_rcvmobile"];
        v_ordername = Request["v_ordername"];
        v_orderaddr = Request["v_orderaddr"];
        v_ordertel = Request["v_ordertel"];
        v_orderpost = Request["v_orderpost"];
        v_orderemail = Request["v_orderemail"];
        v_ordermobile = Request["v_ordermobile"];
        remark1 = Request["remark1"];
        remark2 = Request["remark2"];

    }
}
