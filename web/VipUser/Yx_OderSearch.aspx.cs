/*
 * Shows one order for the logged-in user. On a first GET with type=1 and an id, it expands the
 * "Yx_OrderSearch" CMS template. BindDate then loads the order header for the session user and
 * that id into the t fields, which replace the template placeholders, and OderShowBind supplies an
 * HTML table of the order's items. Both queries are limited to orders whose YX_OrderUser equals
 * the session user name.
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
using System.Text;

public class VipUser_Yx_OderSearch:System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();

    //定义定单
    public string t1 = "";
    public string t2 = "";
    public string t3 = "";
    public string t4 = "";
    public string t5 = "";
    public string t6 = "";
    public string t7 = "";
    public string t8 = "";
    public string t9 = "";
    public string t10 = "";
    public string t11 = "";



    /// <summary>
    /// The t fields are only filled by BindDate, so they must be bound before the placeholders are
    /// replaced.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!this.Page.IsPostBack)
        {
            // The page renders only for type "1" with an id present. Any other request gets an
            // empty response.
            if (Request.QueryString["type"].ToString() == "1")
            {
                if (Request.QueryString["id"] != null)
                {

                    //开始HTML
                    string temp = "";
                    StringBuilder Template = new StringBuilder();


                    DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
                    temp = cms.GetAllTag("Yx_OrderSearch");
                    temp = cms.GetUserTag(temp);
                    temp = cms.ReplaceHtmlTag(temp);


                    temp = cms.GetStaticTag(temp);
                    temp = cms.GetStaticTag(temp);

                    Template.Append(temp);
                    //开始绑定
                    BindDate(Session["username"].ToString(), Request.QueryString["id"].ToString());
                    // The placeholders do not follow field order: t6 is the recipient name, t4 the
                    // recipient e-mail and t5 the phone.
                    Template.Replace("{$Hope_SiteUserOrderID$}", t1);
                    Template.Replace("{$Hope_SiteUserOrderIDTime$}", t2);
                    Template.Replace("{$Hope_SiteUser$}", t3);
                    Template.Replace("{$Hope_SiteProSHR$}", t6);
                    Template.Replace("{$Hope_SiteProShrEmail$}", t4);
                    Template.Replace("{$Hope_SiteProShrTel$}", t5);
                    Template.Replace("{$Hope_SiteProAddr$}", t7);
                    Template.Replace("{$Hope_SiteProCode$}", t8);
                    Template.Replace("{$Hope_SiteProVoit$}", t9);
                    Template.Replace("{$Hope_SiteProMany$}", t10);
                    Template.Replace("{$Hope_SiteOrderPro$}", OderShowBind(Request.QueryString["id"].ToString()));
                    Template.Replace("{$Hope_Skin$}", cms.SitSkinName());
                    Response.Write(Template.ToString());

                    //End HTML
                }
            }
        }

    }

    //绑定定单表单
    private void BindDate(string id, string orderId)
    {
        try
        {

            Exc_sql.Open();
        }
        catch (Exception kl)
        {
            Response.Write("打开数据库是出错！" + kl.Message);
        }
        SqlDataReader dr = null;
        string sql;
        // Matching on both user and order id means one user cannot load another user's order by
        // guessing its id.
        sql = "Select * From YX_OrderForm where YX_OrderUser=@user and YX_OrderFormID=@orderid";
        SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
        cmd.Parameters.AddWithValue("@user", (object)id ?? DBNull.Value);
        cmd.Parameters.AddWithValue("@orderid", (object)orderId ?? DBNull.Value);
        dr = cmd.ExecuteReader();
        try
        {

            if (dr.Read())
            {
                t1 = dr["YX_OrderFormID"].ToString();
                t2 = dr["YX_OrderDate"].ToString();
                t3 = dr["YX_OrderUser"].ToString();
                t4 = dr["YX_RGoodsEmail"].ToString();
                t5 = dr["YX_RGoodsTel"].ToString();
                t6 = dr["YX_RGoodsUser"].ToString();
                t7 = dr["YX_RGoodsAddr"].ToString();
                t8 = dr["YX_RGoodsCode"].ToString();
                t9 = dr["YX_RGoodsFY"].ToString();
                // The totals are formatted to two decimals, e.g. 12.5 becomes "12.50".
                t10 = Convert.ToDouble(dr["YX_SumPrice"]).ToString("0.00");
                t11 = Convert.ToDouble(dr["YX_SumWB"]).ToString("0.00");





            }
            else
            {
                // When no row matches, a message is shown and the t fields stay "", so the
                // placeholders render blank.
                DrabeTra.DrabeTra_fc.Show_Msg("无此订单号，可能以被删除");
            }





        }
        catch (Exception eeff)
        {
            Response.Write("查询具体的订单信息(按照订单号)数据读取时出错！" + eeff.Message);
        }
        finally
        {
            // The reader and the connection are closed even when reading a column throws.
            dr.Close();
            Exc_sql.Close();
        }
    }




    //定单购物信息
    protected string OderShowBind(string orderId)
    {
        string strtr = "";

        // Header row for the item table. The item rows are appended after it, and the table is
        // closed at the end.
        string strtr1 = "<table width='100%'> <tr><td height='25' align='center' bgcolor='#6699FF'><span style='color:#ffffff'>商品编码</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商品名称</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>订购数量</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>市场单价</span></td><td align='center' bgcolor='#6699FF'><span  style='color:#ffffff'>商城单价</span></td></tr>";







        try
        {
            Exc_sql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！" + ee.Message);
        }

        // The EXISTS clause returns items only if the order belongs to the session user, which
        // mirrors the ownership check in BindDate.
        string sss = "SELECT * FROM YX_Shoping WHERE YX_OrderID=@orderid AND EXISTS (SELECT 1 FROM YX_OrderForm WHERE YX_OrderFormID=@orderid AND YX_OrderUser=@user)";
        try
        {
            SqlCommand cvcv = new SqlCommand(sss, Exc_sql.con);
            cvcv.Parameters.AddWithValue("@orderid", (object)orderId ?? DBNull.Value);
            cvcv.Parameters.AddWithValue("@user", Session["username"] == null ? (object)DBNull.Value : Session["username"].ToString());

            // CloseConnection lets the reader release Exsql's connection, and the finally block
            // closes the wrapper as well.
            SqlDataReader dddd = cvcv.ExecuteReader(CommandBehavior.CloseConnection);
            while (dddd.Read())
            {
                // Adds one table row per item, with its code, name, quantity, market price and
                // shop price.
                strtr = strtr + "<tr bg><td height='25' align='center' bgcolor='#D9E6FF'>" + dddd["YX_ProBianMa"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + dddd["YX_ProName"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + dddd["YX_OrderProNum"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + dddd["YX_Price"].ToString() + "</td><td height='25' align='center' bgcolor='#D9E6FF'>" + dddd["YX_ShopPrice"].ToString() + "</td></tr>";
            }
        }
        catch (Exception eeff)
        {
            Response.Write("查询具体的订单信息(按照订单号）数据绑定购物信息时出错！<br>" + eeff.Message);
        }
        finally
        {
            Exc_sql.Close();
        }


        // With no items, or after a query error, the result is just the header row and the closing
        // tag.
        strtr1 = strtr1 + strtr;
        strtr1 = strtr1 + "</table>";


        return strtr1;
    }
}
