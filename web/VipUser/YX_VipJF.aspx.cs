/*
 * Shows a member's points, the gifts they have redeemed and the gifts still in stock, and handles
 * a redemption request. Page_Load first reads YX_JF for Session["username"]. It fills the Yx_VipJF
 * template with the points, bindMy's history table and bind's gift table, and writes the result.
 * Then, when Flag is DH, it compares the points with ProJF. It either shows a shortage message or
 * runs CutLp, CutJF and InsertOKJP in that order. The page is written before this step, so the
 * figures shown are those from before the exchange.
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

public partial class VipUser_YX_VipJF :System.Web.UI.Page
{
    /// <summary>
    /// Shared by every method here. Each method opens and closes it around its own command, except
    /// bind, whose adapter opens and closes the closed connection itself.
    /// </summary>
    YX_sql Exsql=new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        string jf="";
         string Sta ="select YX_JF from YX_UserInfo where YX_User=@YX_User";
         SqlCommand commSta = new SqlCommand(Sta, Exsql.con);
         // Session["username"] must be set, or this line throws.
         commSta.Parameters.AddWithValue("@YX_User", Session["username"].ToString());
         SqlDataReader sdc=commSta.ExecuteReader();   
         if(sdc.Read()) {
             jf=sdc["YX_JF"].ToString();
         }
        sdc.Close();
        sdc.Dispose();
        Exsql.Close();



        string temp = "";
        StringBuilder strContent = new StringBuilder();
        DrabeTra_CMS DrabeTra_Skin = new DrabeTra_CMS(); 
            // The template passes run in this order before the placeholders are replaced, and
            // GetStaticTag is applied twice.
            temp= DrabeTra_Skin.GetAllTag("Yx_VipJF");
        temp = DrabeTra_Skin.GetUserTag(temp);
        temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        temp = DrabeTra_Skin.GetStaticTag(temp);
        strContent.Append(temp);
        strContent.Replace("{$Hope_UserJF$}", jf);
        strContent.Replace("{$Hope_UserLP$}", bindMy());
        strContent.Replace("{$Hope_Lp$}", bind());
        strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
        Response.Write(strContent.ToString()); 
        if (Request["Flag"] == "DH")
        {
            DrabeTra_fc.Check_num(Request["YX_ID"]);
            DrabeTra_fc.Check_num(Request["ProJF"]);

            if (Convert.ToDouble(jf) < Convert.ToDouble(Request["ProJF"]))
            {
                DrabeTra_fc.Show_Msg("对不起！你的积分不够");

            }
            else
            {
                // Each write opens and closes Exsql on its own, so the stock decrement, the points
                // deduction and the history insert are three separate commands. Convert.ToInt16
                // limits YX_ID to 32767.
                CutLp(Convert.ToInt16(Request["YX_ID"]));
                CutJF(Convert.ToDouble(Request["ProJF"]));
                InsertOKJP(Request["JPName"], Request["JPPic"], Session["username"].ToString(), Convert.ToDouble(Request["ProJF"]));
                DrabeTra_fc.Show_Msg("奖品兑换成功!，请等待管理员的确认");


            }

        }
        else
        {
            bindMy();
            bind();

        }
    }
    #region 绑定商品列表


    /// <summary>
    /// Builds the gift table from YX_Lp rows whose YX_LpNum is above 0. Each row's redeem link
    /// carries the values Page_Load reads back. A gift with YX_ID 5, YX_LpJF 200 and name Cup gives
    /// ?Flag=DH&amp;YX_ID=5&amp;ProJF=200&amp;JPName=Cup&amp;JPPic=, so JPPic arrives empty from
    /// this link.
    /// </summary>
    private string bind()
    {
        StringBuilder strContent= new StringBuilder();
        #region 页面头部

        strContent.Append(" <table border=1 bordercolor='#F7F7F7' cellpadding='0' cellspacing='0' width='100%'>");
        strContent.Append("<tr bgcolor='#ff9900'><td height='26px' style='color:#ffffff;'><b>礼品名称</b></td><td style='color:#ffffff;'><b>礼品价格</b></td><td style='color:#ffffff;'><b>所需积分</b></td><td style='color:#ffffff;'><b>兑换奖品</b></td></tr>");
        #endregion

        #region 绑定产品



        string cut="select * from YX_Lp where YX_LpNum>0";
        SqlDataAdapter adopro = new SqlDataAdapter(cut, Exsql.con);
        DataSet dsadopro = new DataSet();
        adopro.Fill(dsadopro, "Html");
        DataTable tater = dsadopro.Tables["Html"];
        for (int i = 0; i < tater.Rows.Count; i++)
        {
            DataRow dpro = tater.Rows[i];

            // CheckImg replaces an empty picture path with the default image, and the '../' prefix
            // resolves the path one folder above this page.
            strContent.Append(" <tr><td height='20px'><table><tr><td><img src='../" + CheckImg(dpro["YX_LpPic"].ToString()) + "' width='80px' height='50px' /></td></tr><tr><td><a href='Show_LpPic.aspx?YX_ID="+dpro["YX_ID"].ToString()+"'>"+ dpro["YX_LpName"].ToString()+"</a></td></tr></table></td><td>" + dpro["YX_LpPrie"].ToString() + "元</td><td>" + dpro["YX_LpJF"].ToString() + "分</td><td><a href='?Flag=DH&YX_ID=" + dpro["YX_ID"].ToString() + "&ProJF=" + dpro["YX_LpJF"].ToString() + "&JPName=" + dpro["YX_LpName"].ToString() + "&JPPic=' style='color:Red'>我要兑换</a></td></tr>");

        }

        #endregion

        #region 页面尾部

        strContent.Append("</table>");
        #endregion
        return strContent.ToString(); ;
    }
    #endregion
    #region 绑定商品列表


    /// <summary>
    /// Lists the current user's YX_OkJP rows with gift name, points and the status text from
    /// StatLp. Convert.ToInt16 throws if YX_LpStat is DBNull.
    /// </summary>
    private string bindMy()
    {
        StringBuilder strContent= new StringBuilder();

        #region 页面头部

        strContent.Append(" <table border=1 bordercolor='#F7F7F7' cellpadding='0' cellspacing='0' width='100%'>\r\n        <tr bgcolor='#ff9900'><td height='26px' style='color:#ffffff;'><b>礼品名称</b></td><td style='color:#ffffff;'><b>所需积分</b></td><td style='color:#ffffff;'><b>奖品状态</b></td></tr>");
        #endregion

        #region 绑定产品

        Exsql.Open();

        string cut = "select * from YX_OkJP where YX_UserName=@YX_UserName";
        SqlDataAdapter adopro = new SqlDataAdapter(cut, Exsql.con);
        adopro.SelectCommand.Parameters.AddWithValue("@YX_UserName", Session["username"].ToString());
        DataSet dsadopro = new DataSet();
        adopro.Fill(dsadopro, "h1");
        DataTable tater = dsadopro.Tables["h1"];
        for (int i = 0; i < tater.Rows.Count; i++)
        {
            DataRow dpro = tater.Rows[i];
            strContent.Append("   <tr><td height='20px'>" + HttpUtility.HtmlEncode(dpro["YX_JPName"].ToString()) + "</td><td>" + dpro["YX_JF"].ToString() + "分</td><td>" + StatLp(Convert.ToInt16(dpro["YX_LpStat"])) + "</td></tr>");
        }

        #endregion
        Exsql.Close();
        return strContent.ToString(); 

    }
    #endregion
    #region 积分相关
    #region 减掉积分
    /// <summary>
    /// Subtracts inside SQL rather than writing back jf, so the stored value is reduced from
    /// whatever it holds at update time. For example, 500 points minus a ProJF of 200 leaves 300.
    /// </summary>
    private void CutJF(double Projf)
    {
        Exsql.Open();

        string cut;
        cut = "update YX_UserInfo set YX_JF=YX_JF-@Projf where YX_User=@YX_User";
        SqlCommand comm = new SqlCommand(cut, Exsql.con);
        comm.Parameters.AddWithValue("@Projf", Projf);
        comm.Parameters.AddWithValue("@YX_User", Session["username"].ToString());
        comm.ExecuteNonQuery();
        Exsql.Close();
    }
   #endregion
    #region 把兑换成功的奖品插入到奖品表
    /// <summary>
    /// 把兑换成功的奖品插入到奖品表
    /// </summary>
    private void InsertOKJP(string JPname,string JPPic, string Username,double Jf)
    {
        // The text parameters are sized to 50 characters. JPPic comes from the request and is
        // empty for links built by bind.
        Exsql.Open();
        string insert;
        insert = "insert into YX_OKJP (YX_UserName,YX_JPPic,YX_JPName,YX_JF) values (@YX_UserName,@YX_JPPic,@YX_JPName,@YX_JF)";
        SqlCommand comm = new SqlCommand(insert, Exsql.con);
        comm.Parameters.Add(new SqlParameter("@YX_UserName", System.Data.SqlDbType.VarChar, 50));
        comm.Parameters.Add(new SqlParameter("@YX_JPPic", System.Data.SqlDbType.VarChar, 50));
        comm.Parameters.Add(new SqlParameter("@YX_JPName", System.Data.SqlDbType.VarChar, 50));
        comm.Parameters.Add(new SqlParameter("@YX_JF", System.Data.SqlDbType.Float));
        comm.Parameters[0].Value = Username;
        comm.Parameters[1].Value = JPPic;
        comm.Parameters[2].Value = JPname;
        comm.Parameters[3].Value = Jf;
        comm.ExecuteNonQuery();
        Exsql.Close();
    
    }
    #endregion

    #endregion
    #region 礼品相关
    /// <summary>
    /// Only 0 maps to the unprocessed label; every other value, negatives included, maps to
    /// processed.
    /// </summary>
    public string StatLp(int Sta)
    {
        string temp="";
        if(Sta==0){
        
         temp="未处理";
        }
        else
        {
             temp = "已处理";
        }
        return temp;
    }
    /// <summary>
    /// 兑换后减去礼品数量
    /// </summary>
    private void CutLp(int id)
    {
        // Takes one unit off the chosen gift's stock, which drops it from bind's list once the
        // count reaches 0.
        string cut = "update YX_Lp set YX_LpNum=YX_LpNum-1 where YX_ID="+id;
        Exsql.Open();
        Exsql.YX_ExecSql(cut);
        Exsql.Close();
    }
    #endregion
    #region 检查图片是否存在
    /// <summary>
    /// 检查图片是否存在
    /// </summary>
    public string CheckImg(string temp)
    {
        // Only an exact empty string gets the default image; any other value, including a path to
        // a file that does not exist, is returned unchanged.
        string str = "";
        if (temp == "")
        {
           str =  "YX_UpFile/UserJB/DefaultLp.jpg";
        }
        else
        {

             str = temp;
        }
        return str;
    }


    #endregion
}
