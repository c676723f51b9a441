/*
 * Builds a member's rating profile from the yx_sell rating records. Page_Load resolves the user id
 * and the action code. On the first load, bind counts positive, neutral and negative ratings for
 * each role over fixed periods and renders the counts as HTML into sb. On every request, chax
 * binds the DataG grid to a listing chosen by the action, rating-type and period query values. The
 * other public methods write the stored tables and the filter dropdowns, or return user details,
 * label content and a pending-rating count. Every query goes through the shared Exc_sql helper,
 * and the user queries need userid set first.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

using Discuz.Forum;
using Discuz.Common;
using Discuz.Entity;
using Discuz.Config;

public class creditrate : System.Web.UI.Page
{
    /// <summary>
    /// Single query helper shared by every database call in the class; chax wraps its grid binding
    /// in Exc_sql.Open and Close, while the other calls use it directly.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// Supplies rounding, contact display, the template id and label processing used below.
    /// </summary>
    public DrabeTra_CMS Cms = new DrabeTra_CMS();
    //买家
    public int sgoodida = 0;
    public int smiida = 0;
    public int sporida = 0;
    //卖家
    public int goodida = 0;
    public int miida = 0;
    public int porida = 0;
    //买家
    public int ysgoodida = 0;
    public int ysmiida = 0;
    public int ysporida = 0;

    //卖家
    public int ygoodida = 0;
    public int ymiida = 0;
    public int yporida = 0;

    //买家
    public int lsgoodida = 0;
    public int lsmiida = 0;
    public int lsporida = 0;

    //卖家
    public int lgoodida = 0;
    public int lmiida = 0;
    public int lporida = 0;
    /// <summary>
    /// Positive and negative shares of all-time ratings as text ending in "%": sgoodage and sporage
    /// for the buyer role, goodage and poage for the seller role; only bind sets them.
    /// </summary>
    public string sgoodage;
    public string sporage;
    public string goodage;
    public string poage;
    //评价总数
    public float sum1;
    public float sum2;
    public float sum3;
    public float sum4;
    public float sum5;
    public float sum6;
    public float sum7;
    public float sum8;
    public float sum9;
    public float sum10;
    public float sum11;
    public float sum12;
    public float sum13;
    public float sum14;
    /// <summary>
    /// Credit scores from YX_UserInfo: cerdit (yx_credit) goes in the seller heading and bcredit
    /// (yx_bcredit) in the buyer heading.
    /// </summary>
    public int cerdit = 0, bcredit = 0;
    /// <summary>
    /// Holds the two rating tables bind renders; s writes it out, so it stays empty on a postback,
    /// when bind is skipped.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    public string ids = "1";
    /// <summary>
    /// After Page_Load this is always a decimal integer string, and the user queries concatenate
    /// it, so it must be set before bind, chax or the other query methods run.
    /// </summary>
    public string userid="";
    protected HtmlHead Head1;
    protected VipUser_Top_vip top1;
    protected HiddenField HiddenField1;
    protected DataGrid DataG;
    protected HtmlForm formsp;
    protected VipUser_Foot_vip foot1;
    /// <summary>
    /// Resolves userid before anything else because bind and chax both build queries from it; bind
    /// runs only on the first request, while chax rebinds the grid on every request, postbacks
    /// included.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        ids = Request["action"];
        int parsedUserId;
        // Example: userid=42 gives "42", while userid=abc or no value gives "0", so the queries
        // then look up user 0.
        userid = int.TryParse(Request["userid"], out parsedUserId) ? parsedUserId.ToString() : "0";
        if (!IsPostBack)
        { bind(); }
        string type = "";
        type = Request["action"];
        chax();
        // Copies the raw action value into the hidden field on every request.
        HiddenField1.Value = type;
    }
    /// <summary>
    /// Calls js once per role, rating type and period (24 count queries), derives row totals and
    /// percentage strings, and reads the two credit scores. It then appends both tables to sb,
    /// buyer first, and must run before s writes sb.
    /// </summary>
    public void bind()
    {
        string data1 = "";
        //买家
        //7天
        sgoodida = js(1, "好评", 7, 0);
        ysgoodida = js(1, "好评", 30, 7);
        lsgoodida = js(1, "好评", 180, 30);
        sum7 = js(1, "好评", 360, 0);
        smiida = js(1, "中评", 7, 0);
        ysmiida = js(1, "中评", 30, 7);
        lsmiida = js(1, "中评", 180, 30);
        sum8 = js(1, "中评", 360, 0);
        sporida = js(1, "差评", 7, 0);
        ysporida = js(1, "差评", 30, 7);
        lsporida = js(1, "差评", 180, 30);
        sum9 = js(1, "差评", 360, 0);
        // Row totals across the three rating types; sum10 also counts ratings older than 180 days,
        // so it can exceed sum1+sum3+sum5.
        sum1 = sgoodida + smiida + sporida;
        sum3 = ysgoodida + ysmiida + ysporida;
        sum5 = lsgoodida + lsmiida + lsporida;
        sum10 = sum7 + sum8 + sum9;

        // Guards against zero ratings, where float 0/0 would give NaN; the text then falls back to
        // "0.00%". Example: 45 positive, 3 neutral and 2 negative make sum10 50, and 45/50*100
        // passes 90 to C1Round.
        if (sum10 != 0)
        {
            sgoodage = System.Convert.ToString(Cms.C1Round(sum7 / sum10 * 100, 2)) + "%";
            sporage = System.Convert.ToString(Cms.C1Round((sum9 / sum10) * 100, 2)) + "%";
        }
        else
        {
            sgoodage = "0.00%";
            sporage = "0.00%";
        }
        //卖家
        goodida = js(2, "好评", 7, 0);
        ygoodida = js(2, "好评", 30, 7);
        lgoodida = js(2, "好评", 180, 30);
        sum11 = js(2, "好评", 360, 0);
        miida = js(2, "中评", 7, 0);
        ymiida = js(2, "中评", 30, 7);
        lmiida = js(2, "中评", 180, 30);
        sum12 = js(2, "中评", 360, 0);
        porida = js(2, "差评", 7, 0);
        yporida = js(2, "差评", 30, 7);
        lporida = js(2, "差评", 180, 30);
        sum13 = js(2, "差评", 360, 0);
        sum2 = goodida + miida + porida;
        sum4 = ygoodida + ymiida + yporida;
        sum6 = lgoodida + lmiida + lporida;
        sum14 = sum11 + sum12 + sum13;
        // Same zero guard as on the buyer side; with 8 positive ratings out of 10, 80 goes to
        // C1Round for goodage.
        if (sum14 != 0)
        {
            goodage = System.Convert.ToString(Cms.C1Round(sum11 / sum14 * 100, 2)) + "%";
            poage = System.Convert.ToString(Cms.C1Round(sum13 / sum14 * 100, 2)) + "%";
        }
        else
        {
            goodage = "0.00%";
            poage = "0.00%";
        }
        // Reads the seller credit (yx_credit) and then the buyer credit (yx_bcredit) with two
        // separate scalar queries.
        data1 = "select yx_credit from YX_UserInfo where yx_userid='" + userid + "'";
        cerdit = Exc_sql.YX_Execint(data1);
        data1 = "select yx_bcredit from YX_UserInfo where yx_userid='" + userid + "'";
        bcredit = Exc_sql.YX_Execint(data1);
        // Buyer table: a heading with bcredit and the buyer shares, then rows for the week, the
        // 7-30 band, the 30-180 band and all-time totals, each with positive, neutral, negative
        // and total cells. The appends must stay in this order because each fragment closes cells
        // or rows opened by the one before.
        sb.Append(" <table id=TABLE1 border=0 cellpadding=0 cellspacing=0 width=100%>\r\n                    <tr align=middle>\r\n                        <td align=left class=b height=36>\r\n                            <img src=images/browseshop_pic_human.gif />\r\n                            <img src=images/browseshop_pic_arrowright.gif /> 买家信用度\r\n                            <span style=color: #1835d1>" + bcredit.ToString() + "</span></td>");
        sb.Append(" <td align=right style=color: #1835d1>\r\n                            好评率:<span class=font_orange>" + sgoodage + "</span> &nbsp;差评率:" + sporage + "</td>");
        sb.Append("</tr>\r\n                </table>\r\n                   <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC class=line_border width=100%>\r\n                    <tr align=middle bgcolor=#EFEFEF>\r\n                        <td class=line_solid>\r\n                            &nbsp;</td>\r\n                        <td class=line_solid>\r\n                            <strong><font color=#ff0000>&nbsp;<img src=images/rate_good.gif style=width: 20px />好评\r\n\r\n</font></strong></td>\r\n                        <td class=line_solid>\r\n                            &nbsp;<img src=images/rate_normal.gif style=width: 20px ><strong><font color=#7dc818>中\r\n\r\n评</font></strong></td>\r\n                        <td class=line_solid>\r\n                            &nbsp;<img src=images/rate_bad.gif style=width: 20px /><strong>差评</strong></td>\r\n                        <td class=line_solid>\r\n                            <strong>合计</strong></td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 过去1周</b></td>\r\n                        <td class=line_solid  bgcolor=#ffffff>");

        sb.Append("<a ><span style=color: #1835d1>" + sgoodida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + smiida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sporida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum1.ToString() + "</span></a></td>");
        sb.Append("</tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid  height=25 bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 过去1个月</b></td>\r\n                        <td bgcolor=#ffffff class=line_solid>");

        sb.Append("<a><span style=color: #1835d1>" + ysgoodida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + ysmiida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + ysporida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum3.ToString() + "</span></a></td>");
        sb.Append(" </tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 过去6个月</b></td>\r\n                        <td  bgcolor=#ffffff class=line_solid>\r\n                            <a><span style=color: #1835d1>" + lsgoodida.ToString() + "</span></a></td>");
        sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + lsmiida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + lsporida.ToString() + "</span></a></td>");
        sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n                            <a><span style=color: #1835d1>" + sum5.ToString() + "</span></a></td>");

        sb.Append(" </tr>\r\n                    <tr align=middle style=color: #1835d1>\r\n                        <td align=left class=line_solid height=25 style=height: 16px bgcolor=#F9F9F9>\r\n                            <b>&nbsp; 评价总数</b></td>\r\n                        <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum7.ToString() + "</td>");
        sb.Append("<td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum8.ToString() + "</td>");
        sb.Append("<td  bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                            " + sum9.ToString() + "</td>");
        sb.Append(" <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n                           " + sum10.ToString() + "</td>");
        // The seller section starts here, with cerdit in its heading and goodage and poage on the
        // right, followed by the same four rows built from the seller counts.
        sb.Append("</tr>\r\n                </table>\r\n                <table border=0 cellpadding=0 cellspacing=0 width=100%>\r\n                    <tr align=middle>\r\n                        <td align=left class=b height=36>\r\n                            &nbsp;<img src=images/browseshop_pic_human.gif />\r\n                            <img src=images/browseshop_pic_arrowleft.gif /> 卖家信用度\r\n\r\n                            <a >\r\n                                <span style=color: #1835d1>" + cerdit.ToString() + "</span></a></td>");
        sb.Append("<td align=right style=color: #1835d1>\r\n                            好评率:<span class=font_orange>" + goodage + "</span> &nbsp;差评率:" + poage + "</td>");

        sb.Append(" </tr>\r\n                </table>\r\n                <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC  class=line_border width=100% style=height: 132px>\r\n                    <tr align=middle  bgcolor=#efefef>\r\n                        <td class=line_solid>\r\n                            &nbsp;</td>\r\n                        <td class=line_solid>\r\n                            <strong><font color=#ff0000>\r\n                                <img src=images/rate_good.gif  style=width: 18px; height: 20px />好评\r\n\r\n</font></strong></td>\r\n                        <td class=line_solid>\r\n                            &nbsp;<img src=images/rate_normal.gif style=width: 20px /><strong><font color=#7dc818>中\r\n\r\n评</font></strong></td>\r\n                        <td class=line_solid style=text-align: left>\r\n                            <strong>\r\n                                <img src=images/rate_bad.gif style=width: 20px />差评</strong></td>\r\n                        <td class=line_solid>\r\n                            <strong>合计</strong></td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left height=25  bgcolor=#F9F9F9 class=line_solid>\r\n                            <b>&nbsp; 过去1周</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + goodida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + miida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + porida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum2.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left bgcolor=#F9F9F9 height=25 class=line_solid>\r\n                            <b>&nbsp; 过去1个月</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + ygoodida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + ymiida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a><span style=color: #1835d1>\r\n                                " + yporida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum4.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid>\r\n                            <b>&nbsp; 过去6个月</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                 " + lgoodida.ToString() + "</span></a> </span>");
        sb.Append("</td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                               " + lmiida.ToString() + "</span></a> </span>");
        sb.Append("</td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + lporida.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff>\r\n                            <span class=font_blue><a ><span style=color: #1835d1>\r\n                                " + sum6.ToString() + "</span></a> </span>");
        sb.Append(" </td>\r\n                    </tr>\r\n                    <tr align=middle>\r\n                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid style=height: 20px>\r\n                            <b>&nbsp; 评价总数</b></td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum11.ToString() + "</span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum12.ToString() + "</span>");
        sb.Append("  </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum13.ToString() + "</span>");
        sb.Append(" </td>\r\n                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n                            <span class=font_blue>" + sum14.ToString() + "</span>");
        // Closes the seller table; sb now holds both complete tables.
        sb.Append(" </td>\r\n                    </tr>\r\n                </table>");
    }
    //获得信息
    public string getuserinfo()
    {
        // userid is placed here without quotes, which relies on Page_Load having reduced it to a
        // plain integer.
        string sbsql = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid="+userid;
        SqlDataReader dr = Exc_sql.Re_dr(sbsql);
        string conten = "";
        string otherqq = "";//咨询会员
        string proname = "";//yx_user
        try
        {
            if (dr.Read())
            {
                // The contact cell is filled only when yx_userqq has text; the value is converted
                // to an int before Cms.dis_userQQ formats it, so non-numeric text throws into the
                // catch.
                if ((dr["yx_userqq"].ToString() != null) && (dr["yx_userqq"].ToString() != ""))
                {
                    otherqq = Cms.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));
                }
                proname = dr["yx_user"].ToString();
                conten = "<table width=\"100%\"><tr><td width=\"40%\" align=\"right\">会员昵称：</td><td width=\"60%\" align=\"left\">";
                // The nickname is HTML-encoded for both the title and the link text; the user name
                // is URL-encoded with the response encoding and then attribute-encoded for the
                // href.
                string nickname = HttpUtility.HtmlEncode(dr["YX_Nickname"].ToString());
                string userlink = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["yx_user"].ToString(), Response.ContentEncoding));
                conten += "<A title=\"" + nickname + "\" href=\"infouser.aspx?uin=" + userlink + "\" target=_blank>" + nickname + " </A></td></tr><tr><td align=\"right\">咨询会员：</td><td align=\"left\">" + otherqq + "</td></tr>";
                conten += "<tr><td align=\"right\">最近登录：</td><td align=\"left\">" + dr["yx_logintime"].ToString() + "</td></tr><tr><td align=\"right\">注册时间：</td><td align=\"left\">" + dr["YX_Regtime"].ToString() + "</td></tr>";
                // The verification image appears only when YX_Authentication equals 1; any other
                // value gives the not-verified text.
                if ((dr["yx_sfzpic"] != null) && (Convert.ToInt32(dr["YX_Authentication"]) == 1))
                {
                    conten += "<tr><td align=\"right\">认证信息：</td><td align=\"left\"><img alt='身份证认证' src=images/idcard.gif></td></tr>";
                }
                else
                {
                    conten += "<tr><td align=\"right\">认证信息：</td><td align=\"left\">暂未认证</td></tr>";
                }
                conten += "</table>";
            }
        }
        catch (Exception exp)
        {
            // Rewraps the failure with the same message and the original as its inner exception;
            // the finally block still closes the reader before the exception propagates.
            throw new Exception(exp.Message, exp);
        }
        finally
        {
            // Runs on both success and failure, so the reader is released on each call.
            dr.Close();
            dr.Dispose();
        }
        return conten;
    }
    //comment 得到cms标签
    public string getcmslabel(string labelname)
    {
        // Single quotes in the name are doubled so it stays one SQL string literal; a null name
        // searches for the empty name.
        SqlDataReader cr = Exc_sql.Re_dr("select yx_modcmscode from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and yx_modcmsname='" + (labelname ?? "").Replace("'", "''") + "'");
        string strcms = "";
        if(cr.Read())
        {
    strcms=cr["yx_modcmscode"].ToString();
        }
        cr.Close();

        strcms = Cms.ReplaceHtmlTag(strcms);
        strcms = Cms.GetStaticTag(strcms);
        return strcms;
    }
    /// <summary>
    /// Picks one of four listing queries from the action value, adds optional rating-type and
    /// period filters from the cerdit and data query values, and binds DataG to the result.
    /// </summary>
    public void chax()
    {
        //type 1 买家默认 2 卖家
        string type = "";
        // Action values 1 to 4 map to groups 1 to 4; any other value, including none, leaves 0,
        // whose query is the same as group 1's.
        int group = 0;
        type = Request["action"];
        if (type == "1")
        {
            group = 1;
        }
        else
            if (type == "2")
            {
                group = 2;
            }
            else
                if (type == "3")
                {
                    group = 3;
                }
                else
                    if (type == "4")
                    {
                        group = 4;
                    }
        string sql = null; ;
        string sql1 = "";
        string sql2 = "";
        // This local string shadows the cerdit credit field and holds the rating-type filter code.
        string cerdit = "";
        if (Request["cerdit"] != null)
        {
            cerdit = Request["cerdit"].ToString();
        }
        string data = "";
        if (Request["data"] != null)
        {
            data = Request["data"].ToString();
        }
        // The filter codes match mr's dropdown: 7 means all types, 14 positive, 21 neutral, 30
        // negative; an unknown value also adds no filter.
        if (cerdit == "7")
        {
            sql1 = "";
        }
        else
            if (cerdit == "14")
            {
                sql1 = "and s.yx_pjtype='好评'";
            }
            else
                if (cerdit == "21")
                {
                    sql1 = "and s.yx_pjtype='中评'";
                }
                else
                    if (cerdit == "30")
                    {
                        sql1 = "and s.yx_pjtype='差评'";
                    }

        // Period codes: 7 keeps the last 7 days, 14 the last 30 and 21 the last 180, and any other
        // value adds no date limit. Unlike js, these are plain windows, so 14 also includes the
        // last week.
        if (data == "7")
        {
            sql2 = "and yx_selldate>getdate()-7";
        }
        else
            if (data == "14")
            {
                sql2 = "and yx_selldate>getdate()-30";
            }
            else
                if (data == "21")
                {
                    sql2 = "and yx_selldate>getdate()-180";
                }
        // Groups 1 and 3 match rows whose yx_selluserid is the page user and name the rater
        // (yx_userid). Groups 2 and 4 match rows whose yx_userid is the user and name the rated
        // party (yx_selluserid). Groups 1 and 4 use selltype '2', groups 2 and 3 selltype '1'.
        if (group == 1)
        {
            sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + userid + "'" + sql1 + sql2;


        }
        else
            if (group == 2)
            {
                sql = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_userid='" + userid +"'" + sql1 + sql2;

            }
            else
                if (group == 3)
                {
                    sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as  评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_selluserid='"+userid+"'" + sql1 + sql2;

                }
                else
                    if (group == 4)
                    {
                        sql = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_userid='"+userid+"'" + sql1 + sql2;

                    }
                    else
                    {
                        sql = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='"+userid+"'" + sql1 + sql2;

                    }

        if (sql != "")
        {
            Exc_sql.Open();
            DataG.Dispose();
            // The grid binds straight to the reader returned by Re_dr, so DataBind reads every row
            // here, before Exc_sql.Close.
            DataG.DataSource = Exc_sql.Re_dr(sql);
            DataG.DataBind();
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Writes the tables built by bind into the response where it is called; it writes nothing when
    /// bind did not run.
    /// </summary>
    public void s()
    {
        Response.Write(sb.ToString());
    }
    /// <summary>
    /// Rebuilds the rating-type and period dropdowns with the current cerdit and data values
    /// preselected, both calling sub() on change. It then writes a script that puts them into the
    /// element with id mr.
    /// </summary>
    public void mr()
    {
        // A local builder that shadows the field, so the rating tables held in the field sb are
        // left untouched.
        StringBuilder sb = new StringBuilder();
        string cerdit = "";
        string data = "";
        if (Request["cerdit"] != null)
        {
            cerdit = Request["cerdit"].ToString();
        }
        if (Request["data"] != null)
        {
            data = Request["data"].ToString();
        }
        sb.Append("<select  id=cerdit name=cerdit class=select_span onchange=\"sub();\">");
        // A missing or unknown cerdit value falls to the last branch, which preselects 7 (all
        // ratings).
        if (cerdit == "7")
        {
            sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
        }
        else
            if (cerdit == "14")
            {
                sb.Append("<option value=7 >所有评价</option> <option value=14 selected>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
            }
            else
                if (cerdit == "21")
                {
                    sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 selected>只看中评</option><option value=30>只看差评</option></select>");
                }
                else
                    if (cerdit == "30")
                    {
                        sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 >只看中评</option><option value=30 selected>只看差评</option></select>");

                    }
                    else
                    {
                        sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
                    }
        // Likewise, a missing or unknown data value preselects 7, the one-week option.
        if (data == "7")
        {
            sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");
        }
        else
            if (data == "14")
            {
                sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14 selected>一个月以内</option><option value=21 >六个月以内</option></select>");
            }
            else
                if (data == "21")
                {
                    sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14>一个月以内</option><option value=21 selected >六个月以内</option></select>");
                }
                else
                {
                    sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");

                }
        // The markup sits inside a single-quoted JavaScript string, so it must contain no single
        // quotes or line breaks.
        string mychko2 = "<script language=javascript>document.getElementById('mr').innerHTML='" + sb.ToString() + "';</script>";
        Response.Write(mychko2.ToString());
    }

    //获得未评价数量
    public int countpinjia()
    {
        int pjcount = Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_userid=" + userid + " and yx_orderstart=5 and yx_ispj2<>1") + Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_reuserid=" + userid + " and yx_orderstart=5 and yx_ispj<>1");
        return pjcount;
    }
    //usertype1 买家 2 卖家
    public int js(int usertype, string pjtype, int days, int xcdays)
    {
        string YX_sql = "";
        int count = 0;
        if (days == 7)
        {
            // getdate()-N subtracts whole days from the current server time, so each window is
            // measured back from now, not from midnight.
            YX_sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
        }
        else if (days == 360)
        {
            YX_sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
        }
        else
        {
            // The NOT IN subquery removes rows already inside the newer xcdays window, so the
            // bands bind requests do not overlap.
            YX_sql = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
        }
        count = Exc_sql.YX_Execint(YX_sql);
        return count;
    }

    /// <summary>
    /// Returns the site title string given by SolsaLio_DB.System_Title.
    /// </summary>
    public string SetUrl()
    {
        SolsaLio_DB ch=new SolsaLio_DB ();
        string sitename=ch.System_Title();
        return sitename;
    }
}
