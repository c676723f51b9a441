/*
 * Handles the payment gateway's server-to-server notice. It loads the merchant key for the payer
 * chosen by the falg parameter, recomputes the MD5 over order id, status, amount and currency plus
 * that key, and answers with the text ok or error. A verified notice then updates one of three
 * places: YX_OrderForm for falg user, yx_rui for falg rui, and yx_worth for anything else. On
 * yx_worth, status 20 also credits the member's balance once. The connection is opened for the key
 * lookup, closed, and reopened only for that balance step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using cn.com.chinabank.CBSecurity;

using System.Data.SqlClient;


public partial class AutoReceive : System.Web.UI.Page
{
    protected string v_oid;
    protected string v_pstatus;
    protected string v_pstring;
    protected string v_pmode;
    protected string v_md5info;
    protected string v_amount;
    protected string v_moneytype;
    protected string remark1;
    protected string remark2;
    protected string v_md5str;
    /// <summary>
    /// Selects the branch for both the key lookup and the status update: "user", "rui", or any
    /// other value including null.
    /// </summary>
    protected string falg;
    protected string userid;
    private string sql = "";
DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
   protected void Page_Load(object sender, System.EventArgs e)
    {
        string payKey="";
        string query = "";
        try
        { 
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！" + ex.Message);
            
        }
        //接收页面变量
        v_oid = Request["v_oid"];
        v_pstatus = Request["v_pstatus"];
        v_pstring = Request["v_pstring"];
        v_pmode = Request["v_pmode"];
        v_md5str = Request["v_md5str"];
        v_amount = Request["v_amount"];
        v_moneytype = Request["v_moneytype"];
        remark1 = Request["remark1"];
        remark2 = Request["remark2"];
        falg = HttpContext.Current.Request["falg"];
        // Each branch only chooses the query text; for rui the userid request value is bound as a
        // parameter once the command exists.
        if (falg == "rui")
        {
            query = "SELECT * FROM YX_Onlinepayment where YX_userid=@userid";
        }
        else if (falg == "user")
        {
            // For user the key belongs to the order's owner. v_oid is converted to an integer to
            // find YX_userid, so a null v_oid becomes 0 and non-numeric text throws.
            SqlCommand sqlid = new SqlCommand("Select YX_userid from YX_OrderForm where YX_ID=" + Convert.ToInt32(Request["v_oid"]), Exsql.con);
            int id = Convert.ToInt32(sqlid.ExecuteScalar());
            query = "SELECT * FROM YX_Onlinepayment where YX_userid=" + id + "";
        }
        else
        {
            // Any other falg reads the single row with YX_ID 2.
            query = "SELECT * FROM YX_Onlinepayment where YX_ID=2";
        }
		 SqlDataReader myReader =null;
                SqlCommand sqlid1 = new SqlCommand(query, Exsql.con);
                if (falg == "rui")
                {
                    sqlid1.Parameters.AddWithValue("@userid", (object)HttpContext.Current.Request["userid"] ?? DBNull.Value);
                }
                try
                {
                    myReader = sqlid1.ExecuteReader();
					// Only the first matching row is read, and its third column is taken as the
					// key. payKey stays empty if there is no row or the query throws.
					if(myReader.Read()){
		  payKey = myReader[2].ToString();}
                }
                catch (Exception ex)
                {
                    Response.Write("查询用户支付宝信息时出错！" + ex.Message);
                }
                if (myReader != null)
                {
                    myReader.Close();
                }
		
        Exsql.Close();
       
        string key = payKey;//密钥
        //根据对方提供的算法拼凑成相同字符串
        string str2 = v_oid + v_pstatus + v_amount + v_moneytype + key;
        // An empty key fails here before MD5Util is called. For example, v_oid 123, v_pstatus 20,
        // v_amount 10.00, v_moneytype CNY and key K give 1232010.00CNYK, whose MD5 must match
        // v_md5str.
        bool md5flag = !string.IsNullOrEmpty(key) && MD5Util.verifyMD5(str2, v_md5str);
        if (md5flag)
            {
                // ok is written as soon as the signature matches, before the status branch below
                // runs.
                Response.Write("ok");
                if (falg == "user")
                {
                    if (v_pstatus.Equals("20"))
                    {
                        // Status 20 sets YX_OrderStart to 2, and other statuses leave the order as
                        // it is. Single quotes in v_oid are doubled because the value is spliced
                        // into the SQL text.
                        Exsql.Executesql("update YX_OrderForm set YX_OrderStart=2 where yx_id='"+(v_oid ?? "").Replace("'", "''")+"'");
                    }
                }
                else if (falg == "rui")
                {
                    // For rui the gateway status itself, 20 or 30, is stored in yx_start; any
                    // other status changes nothing.
                    if (v_pstatus.Equals("20"))
                    {
                        sql = "update yx_rui set yx_start=20 where yx_orderid='" + (v_oid ?? "").Replace("'", "''") + "'";
                        Exsql.Executesql(sql);
                    }
                    else if (v_pstatus.Equals("30"))
                    {
                        sql = "update yx_rui set yx_start=30 where yx_orderid='" + (v_oid ?? "").Replace("'", "''") + "'";
                        Exsql.Executesql(sql);
                    }
                }
                else
                {
                    if (v_pstatus.Equals("20"))
                    {
                        //充值到帐：金额相符且尚未到帐时才加到会员余额
                        SqlCommand topup = new SqlCommand("update yx_worth set yx_start=20 where yx_orderid=@oid and yx_money=@money and yx_start<>20", Exsql.con);
                        topup.Parameters.AddWithValue("@oid", v_oid);
                        topup.Parameters.AddWithValue("@money", Convert.ToDouble(v_amount, System.Globalization.CultureInfo.InvariantCulture));
                        // Reopened because the connection was closed after the key lookup, and
                        // topup runs on Exsql.con.
                        Exsql.Open();
                        if (topup.ExecuteNonQuery() == 1)
                        {
                            // Reuses the same @oid and @money parameters to add the paid amount to
                            // the balance of the user who owns that yx_worth row.
                            topup.CommandText = "update YX_UserInfo set yx_money=yx_money+@money where yx_userid=(select yx_userid from yx_worth where yx_orderid=@oid)";
                            topup.ExecuteNonQuery();
                        }
                        Exsql.Close();
                        // This update matches on order id alone, so the row ends at status 20
                        // whatever count the guarded update returned.
                        sql = "update yx_worth set yx_start=20 where yx_orderid='" + (v_oid ?? "").Replace("'", "''") + "'";
                        Exsql.Executesql(sql);
                    }
                    else if (v_pstatus.Equals("30"))
                    {
                        sql = "update yx_worth set yx_start=30 where yx_orderid='" + (v_oid ?? "").Replace("'", "''") + "'";
                        Exsql.Executesql(sql);
                    }
                }
            }
            else
            {
                Response.Write("error");
            }
        }
}
