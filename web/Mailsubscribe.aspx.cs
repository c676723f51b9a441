/*
 * Handles three actions chosen by the falg request value: subscribing an email address,
 * unsubscribing it, and recording a logged-in user's mark on a product class. Each branch checks
 * its input, counts matching rows through YX_Execint, and then inserts or deletes a row. It
 * reports the outcome through Show_Msg, often with a page to go to next. String values are put
 * into the concatenated SQL after SqlText doubles their single quotes. Any other falg value,
 * including none, matches no branch and writes nothing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Text;
using DrabeTra;
using CHP;
using CHP.ProductPages;

public partial class Mailsubscribe : System.Web.UI.Page
{

    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    ASCIIEncoding ascii = new ASCIIEncoding();
    /// <summary>
    /// One field is shared by every branch, which uses it first for the lookup and then for the
    /// following write.
    /// </summary>
    string sql = "";
    String falg = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        falg = Request["falg"];
        if (falg == "addmail")
        {
            if (Request["mai"] == null || Request["mai"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请填写邮箱");
            }
            else
            {
                //验证格式
                Regex userReg = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!userReg.IsMatch(Request["mai"].ToString()))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写正确的邮箱格式");
                }
            }
            sql = "select * from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
            // A count of zero is treated as not yet subscribed and leads to the insert; any other
            // count reports that the address is already subscribed.
            int ab = Exc_sql.YX_Execint(sql);
            if (ab == 0)
            {
                sql = "insert into YX_Mailsubscribe (yx_mail) values ('" + SqlText(Request["mai"]) + "')";
                Exc_sql.Executesql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("订阅成功","default.aspx");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("该邮箱已经订阅", "default.aspx");
            }

        }
        else if (falg == "delmail")
        {
            if (Request["mai"] == null || Request["mai"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请填写邮箱");
            }
            else
            {
                //验证格式
                Regex userReg = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
                if (!userReg.IsMatch(Request["mai"].ToString()))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请填写正确的邮箱格式");
                }
            }
            sql = "select * from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
            int ab = Exc_sql.YX_Execint(sql);
            // Only a non-zero count leads to the delete, which removes every row holding that
            // address.
            if (ab != 0)
            {
                sql = "delete from YX_Mailsubscribe where yx_mail='" + SqlText(Request["mai"]) + "'";
                Exc_sql.Executesql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("退订成功", "default.aspx");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("该邮箱无订阅", "default.aspx");
            }

        }
        else if (falg == "pals")
        {
           string urlstr="";
        // This is the first row's yx_openstart. A value of 1 selects the static product-page URL
        // below, and any other value selects the dynamic one.
        int startprice = Exc_sql.YX_Execint("select top 1 yx_openstart from YX_Product");

        //判断非空参数
            if (Request["names"] == null || Request["names"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("标记不能为空");
            }
            else
            {
            try
            {
                
                // Reads the user id from the cookie named by ProductCMS.GetCookieName. A missing
                // cookie or a non-numeric id throws and lands in the catch. An absent id converts
                // to 0, which is also treated as not logged in.
                if (Convert.ToInt32(System.Web.HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) == 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请登陆！");
                }
            }
            catch (Exception)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请登陆！");
            }
            // Counts the marks this user already has for the class. Convert.ToInt32 keeps the id
            // numeric, while classid goes through SqlText.
            sql = "select * from YX_Mark where yx_classid='"+ SqlText(Request["classid"]) + "' and yx_userid=" + Convert.ToInt32(System.Web.HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) + "";
            int ab = Exc_sql.YX_Execint(sql);
            if (ab == 0)
                {
                    // Drops the first and last characters of names, so the value arrives wrapped
                    // in a pair of delimiters; for example [Shoes] becomes Shoes. A one-character
                    // value gives a negative length and throws.
                    string name = Request["names"].ToString().Trim().Substring(1, Request["names"].ToString().Length - 2).ToString();
                    //判断商城系统（动态、第二套）
                    if (startprice == 1)
                    {
                    //标记2
                        if (Request["url"] != null && Request["url"] != "" && Request["name"]!=null && Request["name"]!="")
                        {
                        // url and name are HTML-encoded and then JavaScript-string-encoded, so
                        // quotes and markup characters are escaped for both the markup and the
                        // script string.
                        Response.Write("document.write('&nbsp;&nbsp;标记名称：<a href=\\'"+HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["url"].ToString()))+"\\'>"+HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(Request["name"].ToString()))+"</a>')");
                        }
                    // proid is embedded as given; for example, proid 15 gives
                    // shops/ShowProduct_15.html.
                    urlstr = "shops/ShowProduct_"+Request["proid"]+".html";
                }
                    //动态
                    else
                    {
                        // proid and name are URL-encoded, classid is not, and the nested url=
                        // value carries its own ?ClassId part.
                        urlstr = "ShowProduct.aspx?YX_MID=" + Server.UrlEncode(Request["proid"]) + "&url=Productlist.aspx?ClassId=" + Request["classid"] + "&name=" + Server.UrlEncode(name) + "";
                    }
                    //没有标记ID
                    sql = "insert into YX_Mark (yx_userid,yx_classid,yx_name) values (" + Convert.ToInt32(System.Web.HttpContext.Current.Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]) + ",'" + SqlText(Request["classid"]) + "','" + SqlText(name) + "')";
                    // The stored name is the unwrapped one, and duplicates were judged only by
                    // user and class, so a second name for the same class is never stored.
                    Exc_sql.Executesql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("标记成功", urlstr);
                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("已经标记");
                }
            }



        }

    }

    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example,
    /// it's becomes it''s. Null stays null, and null concatenates as an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
