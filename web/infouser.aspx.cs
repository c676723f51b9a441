/*
 * Renders a shop owner's public profile page for the user named by the uin request value, and
 * renders nothing on postback. The template goes through the DrabeTra_CMS chain, and its
 * placeholders are then filled from helper methods. Each helper starts again from the user name
 * and queries YX_Userinfo, YX_Shop, YX_Area or YX_ShopTemplate through Exsql, between the Open and
 * Close calls in Page_Load. Opinion sets the userid field that js reads in its WHERE clauses, so
 * js counts for this user only after Opinion has set it.
 */
using System;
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
public partial class infouser : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    public int userid = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //显示前台静态页面
            string str = DrabeTra_fc.newstr(Request["uin"]);

            Exsql.Open();

            //替换模版
            string temp = "";
            StringBuilder stringBulider = new StringBuilder();
            DrabeTra_CMS Exc_CMS = new DrabeTra_CMS();
            temp = Exc_CMS.GetAllTag("infouser");
            temp = Exc_CMS.GetUserTag(temp);
            temp = Exc_CMS.ReplaceHtmlTag(temp);
            temp = Exc_CMS.GetStaticTag(temp);
            // ReplaceHtmlTag runs again on GetStaticTag's output, and the fully filled page goes
            // through GetStaticTag once more before output.
            temp = Exc_CMS.ReplaceHtmlTag(temp);
            stringBulider.Append(temp);

            //客服配置
            stringBulider.Replace("{$Hope_ShopQQ$}", Exc_CMS.dis_userQQ(Convert.ToInt32(Exsql.YX_GetObj("select YX_UserQQ from YX_Userinfo where YX_User='" + Convert.ToString(Request["uin"]).Replace("'", "''") + "'").ToString())));
            stringBulider.Replace("{$Hope_Skin$}", Exc_CMS.SitSkinName());
            stringBulider.Replace("{$Hope_Tname$}", HttpUtility.HtmlEncode(SolsaLio_ExcUser.User_column("YX_Userinfo", str, "YX_Nickname", "YX_User").ToString()));
            temp = Exc_CMS.GetStaticTag(temp);
            
            stringBulider.Replace("{$Hope_ShopUser$}", HttpUtility.HtmlEncode(Request["uin"]));
            stringBulider.Replace("{$Hope_ShopArea$}", Hope_ShopArea());
            // Convert.ToString turns a null or DBNull value into an empty string, which leaves the
            // date blank; otherwise the stored time is reformatted as yyyy-MM-dd.
            if (Hope_ShopInfo("YX_CreateShopTime") != "")
            {
                stringBulider.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));
            }
            else
            {
                stringBulider.Replace("{$Hope_ShopDate$}", "");
            }
            stringBulider.Replace("{$YX_ShopName$}", Hope_ShopInfo("YX_ShopName").ToString());
            // Hope_UserInformation substitutes a fixed text for any null field, and a default
            // image path for photo.
            stringBulider.Replace("{$Hope_userLoginNum$}", Hope_UserInformation("yx_loginnum"));
            stringBulider.Replace("{$Hope_userLoginTime$}", Hope_UserInformation("yx_logintime"));
            stringBulider.Replace("{$Hope_userLoginIP$}", Hope_UserInformation("yx_LoginIP"));
            stringBulider.Replace("{$Hope_userPhoto$}", Hope_UserInformation("photo"));
            stringBulider.Replace("{$Hope_ShopContent$}", Hope_ShopContent());
            stringBulider.Replace("{$Hope_Context$}", HttpUtility.HtmlEncode(Request["uin"]));
            stringBulider.Replace("{$Hope_Brand$}", "");
            stringBulider.Replace("{$Hope_Type$}", "-店铺用户信息-");
            stringBulider.Replace("{$Hope_ShopCssDirName$}", Hope_ShopCssDirName());
            stringBulider.Replace("{$Hope_Skin$}", Exc_CMS.SitSkinName());
            // Opinion receives the newstr-processed name, the same form the helpers use.
            stringBulider.Replace("{$Hope_Opinion$}", Opinion(str));
            
            temp = Exc_CMS.GetStaticTag(stringBulider.ToString());
            Response.Write(temp);
            Exsql.Close();
        }


    }
    /// <summary>
    /// 取店铺介绍
    /// </summary>
    private string Hope_ShopContent()
    {
        string str = DrabeTra_fc.newstr(Request["uin"]);
        // xyz is the numeric user id found by name. If the lookup returns null, Convert.ToInt32
        // gives 0, so the shop query runs for owner id 0.
        int xyz = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + str + "'"));
        string sqlcont = "select YX_ShopContent from YX_Shop where YX_ShopUserId=" + xyz + "";
        return Convert.ToString(Exsql.YX_GetObj(sqlcont));
    }
    /// <summary>
    /// 取店铺信息字段
    /// </summary>
    /// <param name="zdname"></param>
    private string Hope_ShopInfo(string zdname)
    {
        string str = DrabeTra_fc.newstr(Request["uin"]);
        int xyz = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + str + "'"));
        string sqlcont = "", mystr = "";
        // zdname goes into the select list as a column name, so callers pass literal column names
        // such as YX_ShopName.
        sqlcont = "select " + zdname + " from YX_Shop where YX_ShopUserId=" + xyz + "";
        mystr = Convert.ToString(Exsql.YX_GetObj(sqlcont));
        return mystr;
    }
    /// <summary>
    /// 取店铺找地区
    /// </summary>
    private string Hope_ShopArea()
    {
        try
        {
            string str = DrabeTra_fc.newstr(Request["uin"]);
            // ret_Arry is given a comma separator, and the first two elements are parsed as area
            // ids. For example, 12,34 yields the name of area 12, then --, then the name of area
            // 34.
            string arid = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + str + "'").ToString();

            //重新组
            string[] arid1 = DrabeTra_fc.ret_Arry(arid, ',');
            string arid2 = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arid1[0]) + "").ToString() + "--" + Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(arid1[1]) + "").ToString();
            return arid2;
        }
        catch
        {
            // Any failure, such as a missing user, fewer than two parts or a non-numeric id,
            // yields an empty string, so the area is left blank instead of stopping the page.
            return "";
        }
    }
    /// <summary>
    /// 取UserInfo表用户资料
    /// </summary>
    private string Hope_UserInformation(string FieldName)
    {
        //获得用户名
        string str = DrabeTra_fc.newstr(Request["uin"]);
        // When the value is present, the same query runs twice. A DBNull result picks a fallback:
        // images/nopic.gif for photo and a fixed text for every other field.
        if (Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + str + "'") != DBNull.Value)
        {
            return Exsql.YX_GetObj("select  " + FieldName + "  from yx_userinfo where yx_user='" + str + "'").ToString();
        }
        else
        {
            if (FieldName == "photo")
            {
                return "images/nopic.gif";
            }
            else
            {
                return "这家伙很懒什么都没有留下";
            }
        }
    }

    /// <summary>
    /// 获取CSS目录名称
    /// </summary>
    public string Hope_ShopCssDirName()
    {
        // uin must be present, because a missing value throws at ToString. An empty result goes to
        // Show_Msg with Erro.aspx.
        string str = DrabeTra_fc.newstr(Request["uin"].ToString());
        if (str == "")
        {
            DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx");
        }
        int xyz = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + str + "'"));
        // The nested query uses the shop's YX_ShopTemplate id to select that template's
        // YX_Cssname. With no shop or template, Convert.ToString yields an empty string.
        string sqlz = "select YX_Cssname from YX_ShopTemplate where YX_id=(select YX_ShopTemplate from YX_Shop where YX_ShopUserID=" + xyz + ") ";

        return Convert.ToString(Exsql.YX_GetObj(sqlz));
    }


    /// <summary>
    /// 显示用户信用评价
    /// </summary>
    public string Opinion(string uname)
    {
        // userid is set before the js calls because every js query filters on it.
        userid = DrabeTra_fc.Checknumber(SolsaLio_ExcUser.User_column("yx_userinfo", uname, "yx_userid", "yx_user").ToString());
        // ab and ba first hold the total seller (type 2) and buyer (type 1) counts, then become
        // the good-rating share using integer division. For example, 7 of 9 gives 700/9 = 77. A
        // zero total leaves the rate at 0.
        int ab = js(2, "", 360, 30);
        int ba = js(1, "", 360, 30);
        if (ab != 0)
        {
            ab = js(2, "好评", 360, 30) * 100 / ab;
        }
        if (ba != 0)
        {
            ba = js(1, "好评", 360, 30) * 100 / ba;
        }
        DrabeTra_CMS Exchop = new DrabeTra_CMS();
        string temp = "";

        string sql = "select yx_userid,yx_credit,yx_bcredit from yx_userinfo where yx_user='" + uname + "'";
        SqlDataReader Sqldrs;
        Sqldrs = Exsql.Re_dr(sql);
        if (Sqldrs.Read())
        {
            // Reassigns userid from the row for the same user before the links are built from it.
            userid = Convert.ToInt32(Sqldrs["yx_userid"]);
            temp = "<b>卖家信用：</b><a href=\"creditrate.aspx?userid=" + Sqldrs["yx_userid"].ToString() + "\">" + Exchop.credit(Convert.ToInt32(Sqldrs["yx_credit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + Sqldrs["yx_userid"].ToString() + "\">" + ab + "%</a></SPAN><br><b>买家信用：</b><a href=\"creditrate.aspx?userid=" + Sqldrs["yx_userid"].ToString() + "\">" + Exchop.credit(Convert.ToInt32(Sqldrs["yx_bcredit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + Sqldrs["yx_userid"].ToString() + "\">" + ba + "%</a></SPAN>";
        }
        Sqldrs.Close();
        return temp;
    }
    /// <summary>
    /// Builds a count query over yx_sell, filtered by usertype and the userid field. The days value
    /// picks the shape. With 7, only rows within the last 7 days are counted. With 360, no date
    /// limit applies at all. With any other value, rows within days are counted, minus those with
    /// the same pjtype within the last xcdays.
    /// </summary>
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        //usertype  1代表买 2代表卖
        //pjtype 0代表好评

        //days 7一周7360一年360总计
        //xcdays 续约时间段
        string sql = "";
        int a = 0;
        if (days == 7)
        {
            // An empty pjtype means no filter on the rating type.
            if (pjtype == "")
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
            else
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
        }
        else if (days == 360)
        {
            if (pjtype == "")
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + userid + "'";
            }
            else
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
            }
        }
        else
        {
            // getdate()-days subtracts whole days from the database server's current time.
            if (pjtype == "")
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
            else
            {
                sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
        }
        a = Exsql.YX_Execint(sql);
        return a;
    }
}
