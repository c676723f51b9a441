/*
 * Shows the logged-in member's completed orders. When Session["username"] is set, the Yx_VipOder
 * template is rendered with {$Hope_UserOrder$} replaced by rows from OderBind. OderBind loads that
 * user's orders with YX_Ok=1, newest first, and formats each one using IsR for the order state.
 * IsPay builds an online-payment link from order fields when the first YX_Onlinepayment row
 * enables it. Without a session user the page writes nothing.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;

public partial class VipUser_Yx_VipOder : System.Web.UI.Page 
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["username"] != null)
        {
            string sb = "";
            System.Text.StringBuilder strhtml = new System.Text.StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            sb = cms.GetAllTag("Yx_VipOder");
            sb = cms.GetUserTag(sb);
            sb = cms.ReplaceHtmlTag(sb);
            sb = cms.GetStaticTag(sb);
            sb = cms.GetStaticTag(sb);
            strhtml.Append(sb);
            // OderBind returns only tr rows with no enclosing table element.
            strhtml.Replace("{$Hope_UserOrder$}", OderBind(Session["username"].ToString()));
            strhtml.Replace("{$Hope_Skin$}", cms.SitSkinName());
            Response.Write(strhtml.ToString());
        }
    }
    /// <summary>
    /// 定单信息连接数据库并绑定的方法
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    protected string OderBind(string userName)
    {
        string sb = "";
        try
        {
            Exsql.Open();
        }
        catch(Exception ex)
        {
            Response.Write("数据库连接失败!"+ex.Message);
        }  

       string sql = "SELECT * FROM YX_OrderForm WHERE YX_OrderUser=@YX_OrderUser and YX_Ok=1 ORDER BY YX_OrderDate DESC";
        try
        {
            // Fill reuses the connection opened above and leaves it open; the finally block closes
            // it even when filling fails.
            SqlDataAdapter ad = new SqlDataAdapter(sql, Exsql.con);
            ad.SelectCommand.Parameters.AddWithValue("@YX_OrderUser", userName);
            DataSet ds = new DataSet();
            ad.Fill(ds, "TempHtml");
            DataTable dt = ds.Tables["TempHtml"]; //生成DataTable对像数据表 
            // Each order becomes one row with id, date, state, total and a link to
            // Yx_OderSearch.aspx with type=1 and the order id. With no orders the result is an
            // empty string.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                sb += "<tr height=\"25px\"> <td align='Center'>" + dr["YX_OrderFormID"].ToString() + "</td> <td align='center'>" + dr["YX_OrderDate"].ToString() + "</td><td align='center'>" + IsR(Convert.ToInt32(dr["YX_OrderStart"])) + "</td>  <td align='center'>" + dr["YX_SumPrice"].ToString() + "</td><td align='center'><a href='Yx_OderSearch.aspx?type=1&id=" + dr["YX_OrderFormID"].ToString() + "'>查看</a>&nbsp;";
                sb += "</td> </tr>";
            }
        }
        catch(Exception ex)
        {
            Response.Write("数据绑定定单信息时出错！" + ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return sb;
    }
    public string IsR(int num)
    { 
        string sb ="";
        // Only 1 shows the red processed text; every other YX_OrderStart value shows unprocessed.
        if(num==1)  
         sb="<font color=red>已处理</font>";
        else
         sb="未处理";
        return sb;
    }
    //判断是否可以进行支付的方法
    public string IsPay(int num,string pname,string pprice,string pfee,int Post)
    {
        string sb = "";
        // Post 1, 2 and 3 map to EMS, POST and EXPRESS. Any other value leaves the shipping name
        // empty in the link.
        switch(Post.ToString())
        {
            case "1":
                 sb="EMS";
                break;
            case "2":
                 sb="POST";
                break;
            case "3":
                 sb="EXPRESS";
                break;
        }
        //连接到数据库
        string strA = "";
        Exsql.Open();
        //判断网站是否开启在线支付功能
        string ssql = "select YX_HankOk from YX_Onlinepayment";
        SqlDataReader YXread = Exsql.Re_dr(ssql);
        int YXk = 0;
        // Only the first YX_Onlinepayment row decides. With no row, YXk stays 0 and no link is
        // produced.
        if (YXread.Read())
        {
            YXk=Convert.ToInt16(YXread[0]); 
        }
        YXread.Close();
        if (YXk == 1)
        {
            // num equal to 1 suppresses the link. For example, num=0, pname=A, pprice=10, Post=1
            // gives a link to ../StandardPay.aspx?proName=A&proPrice=10&proPost=EMS, while num=1
            // gives an empty string.
            if (num == 1)
            {
                strA = "";
            }
            else
            {
                strA = "<a href='../StandardPay.aspx?proName=" + pname + "&proPrice=" + pprice + "&proPost=" + sb + "' target='_blank'>在线支付</a>";
            }
        }else
        {
            strA = "";
        }
        return strA;
    }
    /// <summary>
    /// 过滤sql字符串
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder sb = new StringBuilder();
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        sb.Append("");
                        break;
                    case '"':
                        sb.Append("");
                        break;
                    case '>':
                        sb.Append("");
                        break;
                    case '<':
                        sb.Append("");
                        break;
                    default:
                        sb.Append(inputstring[i]);
                        break;
                }
            }
            sb.Replace("'", "");
        }
        return sb.ToString();
    }
     
}
