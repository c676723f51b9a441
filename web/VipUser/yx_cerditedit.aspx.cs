/*
 * Builds the current user's review summary and review list. On the first request Page_Load calls
 * bind, which counts reviews through js for two yx_selltype values, three rating types and four
 * time spans. bind then derives row totals and good and bad percentages, reads two credit columns
 * and assembles two HTML tables in sb. s writes sb to the response, so it outputs the tables only
 * after bind has run in the same request. On every request chax binds a detailed list to DataG
 * from the action, cerdit and data values. mr emits a script that fills the filter drop-downs, and
 * countpinjia counts orders still awaiting a review.
 */
using System;

using System.Text;
using Standny.WebControls;
using DrabeTra;

    public partial class VipUser_yx_cerditedit : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by bind, js, countpinjia and chax. Only chax calls Open and Close itself, around
        /// the grid binding.
        /// </summary>
        YX_sql Exc_sql = new YX_sql();

        #region 声明变量
        /// <summary>
        /// Percentage strings: sgoodage and sporage for yx_selltype 2, goodage and poage for
        /// yx_selltype 1. Each holds a rounded value with a trailing '%', or "0.00%" when the
        /// all-time total is zero.
        /// </summary>
        public string sgoodage;
        public string sporage;
        public string goodage;
        public string poage;

        /// <summary>
        /// The sums are float, so sum7 / sum10 and similar divisions are not truncated. sum1, sum3
        /// and sum5 are the week, 7-to-30-day and 30-to-180-day totals for selltype 2, and sum2,
        /// sum4 and sum6 are the same for selltype 1. sum7 to sum9 and sum11 to sum13 are all-time
        /// counts per rating, with sum10 and sum14 as their totals.
        /// </summary>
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
        /// Each group holds counts for '好评', '中评' and '差评'. The s prefix is selltype 2 within 7
        /// days, ys is selltype 2 from 7 to 30 days and ls is selltype 2 from 30 to 180 days. No
        /// prefix, y and l cover the same spans for selltype 1.
        /// </summary>
        public int sgoodida = 0;
        public int smiida = 0;
        public int sporida = 0;
        public int goodida = 0;
        public int miida = 0;
        public int porida = 0;

        public int ysgoodida = 0;
        public int ysmiida = 0;
        public int ysporida = 0;

        public int ygoodida = 0;
        public int ymiida = 0;
        public int yporida = 0;

        public int lsgoodida = 0;
        public int lsmiida = 0;
        public int lsporida = 0;

        public int lgoodida = 0;
        public int lmiida = 0;
        public int lporida = 0;
        /// <summary>
        /// Hold the current user's yx_credit and yx_bcredit, which are printed in the two table
        /// headers.
        /// </summary>
        public int cerdit = 0;
        public int bcredit = 0;

        /// <summary>
        /// Filled only by bind and written out only by s. As a field of the page instance, it
        /// starts empty on each request.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Page_Load overwrites this with Request["action"] on every request, so the "1" default
        /// does not survive and the value is null when action is absent.
        /// </summary>
        public string ids = "1";
        #endregion

       
        #region 信用页面显示
        /// <summary>
        /// Runs 24 js count queries and two credit queries before any HTML is appended.
        /// </summary>
        public void bind()
        {
            string Cmdtext = "";
            DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();

            // Each rating type is counted over three disjoint spans (0–7, 7–30 and 30–180 days)
            // and once with days 360, which js treats as no date limit. The all-time count can
            // therefore exceed the sum of the spans: a review 200 days old adds to sum7 but not to
            // sgoodida, ysgoodida or lsgoodida.
            sgoodida = js(2, "好评", 7, 0);
            ysgoodida = js(2, "好评", 30, 7);
            lsgoodida = js(2, "好评", 180, 30);
            sum7 = js(2, "好评", 360, 0);


            smiida = js(2, "中评", 7, 0);
            ysmiida = js(2, "中评", 30, 7);
            lsmiida = js(2, "中评", 180, 30);
            sum8 = js(2, "中评", 360, 0);


            sporida = js(2, "差评", 7, 0);
            ysporida = js(2, "差评", 30, 7);
            lsporida = js(2, "差评", 180, 30);
            sum9 = js(2, "差评", 360, 0);



            // Row totals across rating types, added as int and then widened to float.
            sum1 = sgoodida + smiida + sporida;
            sum3 = ysgoodida + ysmiida + ysporida;
            sum5 = lsgoodida + lsmiida + lsporida;
            sum10 = sum7 + sum8 + sum9;



            // Percentages use the all-time counts. With sum7 = 3 and sum10 = 4, sum7 / sum10 * 100
            // is 75, which C1Round rounds to two places before '%' is appended. The zero check
            // avoids dividing by a zero total. The neutral share is not computed.
            if (sum10 != 0)
            {
                sgoodage = System.Convert.ToString(cms.C1Round(sum7 / sum10 * 100, 2)) + "%";
                sporage = System.Convert.ToString(cms.C1Round(sum9 / sum10 * 100, 2)) + "%";
            }
            else
            {
                sgoodage = "0.00%";
                sporage = "0.00%";

            }

            //买家
            goodida = js(1, "好评", 7, 0);
            // The same twelve counts for yx_selltype 1. js still requires the current user to be
            // yx_selluserid, as it does for selltype 2.
            ygoodida = js(1, "好评", 30, 7);
            lgoodida = js(1, "好评", 180, 30);
            sum11 = js(1, "好评", 360, 0);


            miida = js(1, "中评", 7, 0);
            ymiida = js(1, "中评", 30, 7);
            lmiida = js(1, "中评", 180, 30);
            sum12 = js(1, "中评", 360, 0);


            porida = js(1, "差评", 7, 0);
            yporida = js(1, "差评", 30, 7);
            lporida = js(1, "差评", 180, 30);
            sum13 = js(1, "差评", 360, 0);


            sum2 = goodida + miida + porida;
            sum4 = ygoodida + ymiida + yporida;
            sum6 = lgoodida + lmiida + lporida;
            sum14 = sum11 + sum12 + sum13;
            // The same zero guard for the selltype 1 percentages: a total of 0 gives "0.00%" for
            // both.
            if (sum14 != 0)
            {
                goodage = System.Convert.ToString(cms.C1Round(sum11 / sum14 * 100, 2)) + "%";
                poage = System.Convert.ToString(cms.C1Round(sum13 / sum14 * 100, 2)) + "%";
            }
            else
            {
                goodage = "0.00%";
                poage = "0.00%";

            }

            // Two separate scalar queries, both keyed by the current user's yx_userid, read
            // yx_credit and yx_bcredit.
            Cmdtext = "select yx_credit from YX_UserInfo where yx_userid='" + top_vip1.user_id + "'";
            cerdit = Exc_sql.YX_Execint(Cmdtext);
            Cmdtext = "select yx_bcredit from YX_UserInfo where yx_userid='" + top_vip1.user_id + "'";
            bcredit = Exc_sql.YX_Execint(Cmdtext);
            // The appends must stay in this order because each continues the previous markup. The
            // header carries cerdit and the selltype 2 percentages. The grid follows with rows for
            // 1 week, 1 month, 6 months and 评价总数, and cells for 好评, 中评, 差评 and 合计.
            sb.Append(" <table id=TABLE1 border=0 cellpadding=0 cellspacing=0 width=100%>\r\n" +
                "                    <tr align=middle>\r\n" +
                "                        <td align=left class=b height=36>\r\n" +
                "                            <img src=../images/browseshop_pic_human.gif />\r\n" +
                "                            <img src=../images/browseshop_pic_arrowright.gif />卖家信用度\r\n" +
                "                            <span style=color: #1835d1>" + cerdit.ToString() + "</span></td>");

            sb.Append(" <td align=right style=color: #1835d1>\r\n" +
               "                            好评率:<span class=font_orange>" + sgoodage + "</span> &nbsp;差评率:" + sporage + "</td>");

            sb.Append("</tr>\r\n" +
                "                </table>\r\n" +
                "                   <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC class=line_border width=100%>\r\n" +
                "                    <tr align=middle bgcolor=#EFEFEF>\r\n" +
                "                        <td class=line_solid>\r\n" +
                "                            &nbsp;</td>\r\n" +
                "                        <td class=line_solid>\r\n" +
                "                            <strong><font color=#ff0000>&nbsp;<img src=../images/rate_good.gif style=width: 20px />好评\r\n\r\n" +
                "</font></strong></td>\r\n" +
                "                        <td class=line_solid>\r\n" +
                "                            &nbsp;<img src=../images/rate_normal.gif style=width: 20px ><strong><font color=#7dc818>中\r\n\r\n" +
                "评</font></strong></td>\r\n" +
                "                        <td class=line_solid>\r\n" +
                "                            &nbsp;<img src=../images/rate_bad.gif style=width: 20px /><strong>差评</strong></td>\r\n" +
                "                        <td class=line_solid>\r\n" +
                "                            <strong>合计</strong></td>\r\n" +
                "                    </tr>\r\n" +
                "                    <tr align=middle>\r\n" +
                "                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>\r\n" +
                "                            <b>&nbsp; 过去1周</b></td>\r\n" +
                "                        <td class=line_solid  bgcolor=#ffffff>");
            // Week row cells: sgoodida, smiida and sporida, then their total sum1.
            sb.Append("<a ><span style=color: #1835d1>" + sgoodida.ToString() + "</span></a></td>");

            sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
               "                            <a><span style=color: #1835d1>" + smiida.ToString() + "</span></a></td>");

            sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
                "                            <a><span style=color: #1835d1>" + sporida.ToString() + "</span></a></td>");

            sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
               "                            <a><span style=color: #1835d1>" + sum1.ToString() + "</span></a></td>");

            sb.Append("</tr>\r\n" +
               "                    <tr align=middle style=color: #1835d1>\r\n" +
               "                        <td align=left class=line_solid  height=25 bgcolor=#F9F9F9>\r\n" +
               "                            <b>&nbsp; 过去1个月</b></td>\r\n" +
               "                        <td bgcolor=#ffffff class=line_solid>");
            // The month row uses the ys counts, which leave out the last 7 days.
            sb.Append("<a><span style=color: #1835d1>" + ysgoodida.ToString() + "</span></a></td>");

            sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
               "                            <a><span style=color: #1835d1>" + ysmiida.ToString() + "</span></a></td>");

            sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
                "                            <a><span style=color: #1835d1>" + ysporida.ToString() + "</span></a></td>");

            sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
                "                            <a><span style=color: #1835d1>" + sum3.ToString() + "</span></a></td>");

            // The six-month row uses the ls counts, which cover only reviews 30 to 180 days old.
            sb.Append(" </tr>\r\n" +
               "                    <tr align=middle style=color: #1835d1>\r\n" +
               "                        <td align=left class=line_solid height=25 bgcolor=#F9F9F9>\r\n" +
               "                            <b>&nbsp; 过去6个月</b></td>\r\n" +
               "                        <td  bgcolor=#ffffff class=line_solid>\r\n" +
               "                            <a><span style=color: #1835d1>" + lsgoodida.ToString() + "</span></a></td>");

            sb.Append("<td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
               "                            <a><span style=color: #1835d1>" + lsmiida.ToString() + "</span></a></td>");

            sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
               "                            <a><span style=color: #1835d1>" + lsporida.ToString() + "</span></a></td>");

            sb.Append(" <td class=line_solid bgcolor=#ffffff style=color: #1835d1>\r\n" +
              "                            <a><span style=color: #1835d1>" + sum5.ToString() + "</span></a></td>");

            // The total row prints the all-time counts sum7 to sum10.
            sb.Append(" </tr>\r\n" +
               "                    <tr align=middle style=color: #1835d1>\r\n" +
               "                        <td align=left class=line_solid height=25 style=height: 16px bgcolor=#F9F9F9>\r\n" +
               "                            <b>&nbsp; 评价总数</b></td>\r\n" +
               "                        <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n" +
               "                            " + sum7.ToString() + "</td>");

            sb.Append("<td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n" +
               "                            " + sum8.ToString() + "</td>");

            sb.Append("<td  bgcolor=#ffffff class=line_solid style=height: 16px>\r\n" +
              "                            " + sum9.ToString() + "</td>");

            sb.Append(" <td bgcolor=#ffffff class=line_solid style=height: 16px>\r\n" +
               "                           " + sum10.ToString() + "</td>");

            // The second block repeats the layout for selltype 1, headed by bcredit and the
            // goodage and poage percentages.
            sb.Append("</tr>\r\n" +
               "                </table>\r\n" +
               "                <table border=0 cellpadding=0 cellspacing=0 width=100%>\r\n" +
               "                    <tr align=middle>\r\n" +
               "                        <td align=left class=b height=36>\r\n" +
               "                            &nbsp;<img src=../images/browseshop_pic_human.gif />\r\n" +
               "                            <img src=../images/browseshop_pic_arrowleft.gif />买家信用度\r\n\r\n" +

               "                            <a >\r\n" +
               "                                <span style=color: #1835d1>" + bcredit.ToString() + "</span></a></td>");

            sb.Append("<td align=right style=color: #1835d1>\r\n" +
               "                            好评率:<span class=font_orange>" + goodage + "</span> &nbsp;差评率:" + poage + "</td>");

            sb.Append(" </tr>\r\n" +
               "                </table>\r\n" +
               "                <table  cellpadding=0 cellspacing=1 bgcolor=#CCCCCC  class=line_border width=100% style=height: 132px>\r\n" +
               "                    <tr align=middle  bgcolor=#efefef>\r\n" +
               "                        <td class=line_solid>\r\n" +
               "                            &nbsp;</td>\r\n" +
               "                        <td class=line_solid>\r\n" +
               "                            <strong><font color=#ff0000>\r\n" +
               "                                <img src=../images/rate_good.gif  style=width: 18px; height: 20px />好评\r\n\r\n" +
               "</font></strong></td>\r\n" +
               "                        <td class=line_solid>\r\n" +
               "                            &nbsp;<img src=../images/rate_normal.gif style=width: 20px /><strong><font color=#7dc818>中\r\n\r\n" +
               "评</font></strong></td>\r\n" +
               "                        <td class=line_solid style=text-align: left>\r\n" +
               "                            <strong>\r\n" +
               "                                <img src=../images/rate_bad.gif style=width: 20px />差评</strong></td>\r\n" +
               "                        <td class=line_solid>\r\n" +
               "                            <strong>合计</strong></td>\r\n" +
               "                    </tr>\r\n" +
               "                    <tr align=middle>\r\n" +
               "                        <td align=left height=25  bgcolor=#F9F9F9 class=line_solid>\r\n" +
               "                            <b>&nbsp; 过去1周</b></td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + goodida.ToString() + "</span></a> </span>");

            // In this block each cell's td is closed at the start of the next append. Moving or
            // removing one append breaks the cell that precedes it.
            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + miida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + porida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + sum2.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                    </tr>\r\n" +
               "                    <tr align=middle>\r\n" +
               "                        <td align=left bgcolor=#F9F9F9 height=25 class=line_solid>\r\n" +
               "                            <b>&nbsp; 过去1个月</b></td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + ygoodida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + ymiida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a><span style=color: #1835d1>\r\n" +
               "                                " + yporida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + sum4.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                    </tr>\r\n" +
               "                    <tr align=middle>\r\n" +
               "                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid>\r\n" +
               "                            <b>&nbsp; 过去6个月</b></td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                 " + lgoodida.ToString() + "</span></a> </span>");

            sb.Append("</td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                               " + lmiida.ToString() + "</span></a> </span>");

            sb.Append("</td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + lporida.ToString() + "</span></a> </span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff>\r\n" +
               "                            <span class=font_blue><a ><span style=color: #1835d1>\r\n" +
               "                                " + sum6.ToString() + "</span></a> </span>");

            // The selltype 1 total row prints the all-time counts sum11 to sum14.
            sb.Append(" </td>\r\n" +
               "                    </tr>\r\n" +
               "                    <tr align=middle>\r\n" +
               "                        <td align=left  bgcolor=#F9F9F9 height=25 class=line_solid style=height: 20px>\r\n" +
               "                            <b>&nbsp; 评价总数</b></td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n" +
               "                            <span class=font_blue>" + sum11.ToString() + "</span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n" +
               "                            <span class=font_blue>" + sum12.ToString() + "</span>");

            sb.Append("  </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n" +
               "                            <span class=font_blue>" + sum13.ToString() + "</span>");

            sb.Append(" </td>\r\n" +
               "                        <td class=line_solid bgcolor=#ffffff style=height: 20px>\r\n" +
               "                            <span class=font_blue>" + sum14.ToString() + "</span>");

            // Closes the last row and table. Nothing is written to the response here; that is left
            // to s.
            sb.Append(" </td>\r\n" +
               "                    </tr>\r\n" +
               "                </table>");

        }
        #region 娣诲姞椤甸潰灞曠ず
        /// <summary>
        /// On a postback bind does not run, so this writes an empty string.
        /// </summary>
        public void s()
        {
            Response.Write(sb.ToString());
        }
        #endregion
        /// <summary>
        /// Rebuilds the two filter drop-downs, marking the option that matches the current cerdit
        /// and data values as selected. A missing or unknown value selects the first option, value
        /// 7. The local sb hides the field, so the summary tables are untouched.
        /// </summary>
        public void mr()
        {
            StringBuilder sb = new StringBuilder();
            string cerdits = "";
            string datas = "";
            if (Request["cerdit"] != null)
            {
                cerdits = Request["cerdit"].ToString();
            }


            if (Request["data"] != null)
            {
                datas = Request["data"].ToString();
            }
            // These option values are the codes chax reads. For cerdit, 7 means all ratings and
            // 14, 21 and 30 mean the three rating types. For data, 7, 14 and 21 mean the last 7,
            // 30 and 180 days.
            sb.Append("<select  id=cerdit name=cerdit class=select_span onchange=\"sub();\">");
            if (cerdits == "7")
            {
                sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
            }
            else if (cerdits == "14")
            {
                sb.Append("<option value=7 >所有评价</option> <option value=14 selected>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
            }
            else if (cerdits == "21")
            {
                sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 selected>只看中评</option><option value=30>只看差评</option></select>");
            }
            else if (cerdits == "30")
            {
                sb.Append("<option value=7 >所有评价</option> <option value=14 >只看好评</option> <option value=21 >只看中评</option><option value=30 selected>只看差评</option></select>");
            }
            else
            {
                sb.Append("<option value=7 selected>所有评价</option> <option value=14>只看好评</option> <option value=21 >只看中评</option><option value=30>只看差评</option></select>");
            }


            if (datas == "7")
            {

                sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");
            }
            else if (datas == "14")
            {
                sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14 selected>一个月以内</option><option value=21 >六个月以内</option></select>");
            }
            else if (datas == "21")
            {
                sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 >一周以内</option><option value=14>一个月以内</option><option value=21 selected >六个月以内</option></select>");
            }
            else
            {
                sb.Append("<select id=data name=data class=select_span  onchange=\"sub();\"><option value=7 selected>一周以内</option><option value=14>一个月以内</option><option value=21 >六个月以内</option></select>");
            }



            // The markup goes inside a single-quoted JavaScript string assigned to the innerHTML
            // of the element with id mr. Option text and attributes must therefore contain no
            // single quotes or line breaks.
            string Script = "<script language=javascript>document.getElementById('mr').innerHTML='" + sb.ToString() + "';</script>";
            Response.Write(Script.ToString());

        }
        #endregion

        #region 待评价的列表数量
        /// <summary>
        /// Adds two counts of orders with yx_orderstart = 5. The first counts orders where the user
        /// is yx_userid and yx_ispj2 is not 1; the second counts orders where the user is
        /// yx_reuserid and yx_ispj is not 1. Under SQL comparison rules a NULL flag makes &lt;&gt;1
        /// unknown, so those orders are not counted.
        /// </summary>
        public int countpinjia()
        {

            int count = Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_userid=" + top_vip1.user_id + " and yx_orderstart=5 and yx_ispj2<>1") + Exc_sql.YX_Execint("select count(*) from yx_orderform where yx_reuserid=" + top_vip1.user_id + " and yx_orderstart=5 and yx_ispj<>1");
            return count;
        }
        #endregion
        #region js 计算评价数量
        /// <summary>
        /// Counts yx_sell rows for one yx_selltype and yx_pjtype where the current user is
        /// yx_selluserid. A days value of 7 means the last 7 days and ignores xcdays, and 360 means
        /// no date condition at all. Any other value counts rows within days but not within xcdays.
        /// For example, days 180 with xcdays 30 counts reviews older than 30 days and newer than
        /// 180.
        /// </summary>
        public int js(int usertype, string pjtype, int days, int xcdays)
        {
            string cmdtext = "";
            int counts = 0;
            if (days == 7)
            {
                // getdate()-7 subtracts days from the current server time, so the window runs back
                // from the moment of the query, not from midnight.
                cmdtext = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + top_vip1.user_id + "'";
            }
            else if (days == 360)
            {
                cmdtext = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + top_vip1.user_id + "'";
            }
            else
            {
                // The NOT IN subquery repeats the same filters with xcdays, so the spans 0–7, 7–30
                // and 30–180 never count a row twice.
                cmdtext = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + top_vip1.user_id + "'" + " and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + top_vip1.user_id + "')";
            }
            counts = Exc_sql.YX_Execint(cmdtext);
            return counts;
        }


        #endregion

        #region  SetUrl
        /// <summary>
        /// Returns System_Title from a new SolsaLio_DB on each call.
        /// </summary>
        public string SetUrl()
        {
            SolsaLio_DB db = new SolsaLio_DB();
            string url = db.System_Title();
            return url;
        }
        #endregion



        /// <summary>
        /// bind runs only on the first request, but chax runs on every request, including
        /// postbacks, so the grid is queried again each time. The action value is also copied into
        /// HiddenField1.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ids = Request["action"];
            if (!(IsPostBack))
            {
                bind();
            }
            string action = "";
            action = Request["action"];
            chax();
            HiddenField1.Value = action;



        }

        #region 评价显示

        /// <summary>
        /// Chooses a joined query from action, with no match falling back to the action 1 query.
        /// Every path assigns Cmdtext, so the grid is always bound.
        /// </summary>
        public void chax()
        {
            string action = ""; int flag = 0;
            action = Request["action"];
            if (action == "1")
            {
                flag = 1;
            }
            else if (action == "2")
            {
                flag = 2;
            }
            else if (action == "3")
            {
                flag = 3;
            }
            else if (action == "4")
            {
                flag = 4;
            }
            string Cmdtext = null;
            string sell = "";
            string selldate = "";
            string cerdits = "";
            if (Request["cerdit"] != null)
            {
                cerdits = Request["cerdit"].ToString();
            }


            string datas = "";
            if (Request["data"] != null)
            {
                datas = Request["data"].ToString();
            }


            // A cerdit of "7", or any missing or unknown value, adds no rating condition. "14",
            // "21" and "30" select '好评', '中评' and '差评'. Fragments start with "and" and no space
            // because they follow the user id's closing quote directly.
            if (cerdits == "7")
            {
                sell = "";
            }
            else if (cerdits == "14")
            {
                sell = "and s.yx_pjtype='好评'";
            }
            else if (cerdits == "21")
            {
                sell = "and s.yx_pjtype='中评'";
            }
            else if (cerdits == "30")
            {
                sell = "and s.yx_pjtype='差评'";
            }


            // A data value of "7", "14" or "21" keeps the last 7, 30 or 180 days; for example
            // data=21 appends yx_selldate>getdate()-180. Any other value adds no date condition.
            if (datas == "7")
            {

                selldate = "and yx_selldate>getdate()-7";
            }
            else if (datas == "14")
            {
                selldate = "and yx_selldate>getdate()-30";
            }
            else if (datas == "21")
            {
                selldate = "and yx_selldate>getdate()-180";
            }


            // Action 1 and the fallback list selltype '2' rows where the user is yx_selluserid,
            // naming the reviewer through s.yx_userid. Action 3 does the same for selltype '1'.
            // Actions 2 and 4 list rows where the user is yx_userid, naming s.yx_selluserid, for
            // selltype '1' and '2' respectively.
            if (flag == 1)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;


            }

            else if (flag == 2)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_userid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;
            }

            else if (flag == 3)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as  评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='1' and s.yx_selluserid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;


            }
            else if (flag == 4)
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 被评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_selluserid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_userid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;

            }
            else
            {
                Cmdtext = "select p.YX_ProductName as 商品,u.YX_User as 评价人,s.yx_sellcontent as 评价内容,s.yx_selldate as 评价日期,s.yx_pjtype as 评价 from yx_sell as s inner join YX_UserInfo as u on s.yx_userid=u.yx_userid inner join YX_Product as p on p.yx_id=s.yx_proid where s.yx_selltype='2' and s.yx_selluserid='" + top_vip1.user_id.ToString() + "'" + sell + selldate;
            }


            // Cmdtext is never null or empty here, since each branch above sets it. Open and Close
            // bracket the dispose, rebind and DataBind of DataG.
            if (Cmdtext != "")
            {

                Exc_sql.Open();
                DataG.Dispose();
                DataG.DataSource = Exc_sql.Re_dr(Cmdtext); ;
                DataG.DataBind();
                Exc_sql.Close();
            }
        }

            #endregion
    }
