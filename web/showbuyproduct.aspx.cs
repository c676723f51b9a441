/*
 * Renders the detail page for one purchase-request product, chosen by the YX_MID request value.
 * All the work is done in Page_Load, and only on a non-postback request. It reads the login cookie
 * and handles two write actions, saving a collection entry or posting a comment, each of which
 * ends the response. Otherwise it queries the product, its class, the owner's user record, brand,
 * attributes, latest comments and skin, and increments the view count. It then substitutes every
 * fragment into a template fetched through DrabeTra_CMS. The exsql wrapper is opened once and
 * carries every query, including those in the helper methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Timers;
using DrabeTra;
using CHP.ProductPages;


public partial class showbuyproduct : System.Web.UI.Page
{

    /// <summary>
    /// Read from the request when the page object is constructed, so it holds the same YX_MID value
    /// that Page_Load reads again; it is null when the parameter is absent.
    /// </summary>
    public string id = HttpContext.Current.Request["YX_MID"];

    #region 定义全局变量

    /// <summary>
    /// Shared query wrapper. Page_Load opens it before its first query, and every later statement
    /// in the class goes through it, defaultskin and both Hope_ helpers included.
    /// </summary>
    YX_sql exsql = new YX_sql();
    /// <summary>
    /// Reused for several queries; each use starts with Clear so text from the previous statement
    /// is not carried into the next one.
    /// </summary>
    StringBuilder sql = new StringBuilder();

    /// <summary>
    /// Holds a comma-separated list of viewed product ids. It is filled and added to the response
    /// in Page_Load.
    /// </summary>
    HttpCookie Cooki = new HttpCookie("showpro");


    /// <summary>
    /// Text fields filled from the product record or built as HTML fragments during Page_Load, then
    /// substituted into template placeholders at the end of the same method.
    /// </summary>
    public string proname1;
    public string procon;
    public string YX_Spic;
    public string prospric;
    public string classname;
    public string Prokc;
    public string strsf;
    public string strcs;
    public string strbx;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public string strxx;
    public string sysj;
    public string proskin;

    /// <summary>
    /// Numeric values copied from the product record; userid is the owner's id, which is compared
    /// with the logged-in id to decide who may reply or delete.
    /// </summary>
    public int classid;
    public int YXProyb;
    public int yx_sf;
    public int yx_cs;
    public int YXviewnum;
    public int userid;
    public int YX_Proyxq;
    public int skinid;
    public int yx_zt;
    public int kcnum;
    #endregion

    /// <summary>
    /// Runs in a fixed order: write actions that end the response, then data loading into fields,
    /// then the view-count update, then template substitution and output. The page ends the
    /// response itself after writing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc.Check_num(Request["YX_MID"]);
        if (!IsPostBack)
        {
            #region 公共参数
            /************公共参数加载*************/
            int loginid = 0;
            string username = "";
            // When the login cookie is missing, loginid stays 0 and username stays empty. Later
            // checks treat both values as meaning not logged in, and Convert.ToInt32 also gives 0
            // if the CH_userid value is missing.
            if (Request.Cookies[ProductCMS.GetCookieName()] != null)
            {
                loginid = Convert.ToInt32(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
                username = ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()].Values["CH_username"]);
            }
            /**********************************/
            #endregion
            exsql.Open();
            DrabeTra_fc.Check_num(id);
            DrabeTra_CMS Cmtv = new DrabeTra_CMS();

            string newsid = "";
            // newsid carries the Proname query value. The collection branch below needs it to be
            // non-empty.
            if (Request.QueryString["Proname"] != null)
            {
                newsid = Request.QueryString["Proname"];
            }
            // A missing Flag still passes the first test, because null is not equal to "". In
            // practice the branch is entered whenever Proname is present and non-empty.
            if (Request.QueryString["Flag"] != "" && newsid != "")
            {

                // Response.End stops the request here, so an anonymous visitor never reaches the
                // insert below.
                if (username == null || username == "")
                {
                    DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                    Response.End();
                }


                // Saves a collection row with the user name, the Proname text, the product id
                // parsed as an int and the current time, all passed as typed parameters.
                string fc = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_CollTime) values (@YX_CollUser,@YX_CollName,@YX_CollID,@YX_CollTime)";
                SqlCommand fccmd = new SqlCommand(fc, exsql.con);
                fccmd.Parameters.Add(new SqlParameter("@YX_CollUser", SqlDbType.VarChar, 50));
                fccmd.Parameters["@YX_CollUser"].Value = username.ToString();
                fccmd.Parameters.Add(new SqlParameter("@YX_CollName", SqlDbType.VarChar, 50));
                fccmd.Parameters["@YX_CollName"].Value = newsid;
                fccmd.Parameters.Add(new SqlParameter("@YX_CollID", SqlDbType.Int));
                fccmd.Parameters["@YX_CollID"].Value = Convert.ToInt32(id);
                fccmd.Parameters.Add(new SqlParameter("@YX_CollTime", SqlDbType.DateTime));
                fccmd.Parameters["@YX_CollTime"].Value = System.DateTime.Now;
                fccmd.ExecuteNonQuery();
                // Ending the response after the message means the product page itself is not
                // rendered on this request.
                DrabeTra_fc.Show_Msg("成功收藏！", "ShowbuyProduct.aspx?YX_MID=" + id + "");
                Response.End();

            }
            string action = "";
            // Any non-empty action value is turned into "ly", so the comment branch runs for every
            // non-empty action, not only for "ly".
            if ((Request["action"] != null) && (Request["action"] != ""))
                action = "ly";
            if (action == "ly")
            {
                // Empty content is rejected before the login check; both checks end the response
                // when they fail.
                if (Request.Form["leavemsgarea"] == null || Request.Form["leavemsgarea"] == "")
                {
                    DrabeTra_fc.Show_Msg("请填写留言评论内容！");
                    Response.End();
                }

                if (username == null || username == "")
                {
                    DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "yx_viplogin.aspx");
                    Response.End();
                }
                // The type value is fixed at 1, and the comment list below reads back only rows of
                // type 1. YX_SellUser comes from the hidden yx_user field of the form built below,
                // and YX_maiuser is the logged-in id from the cookie.
                string shopvote = "insert into yx_vote (YX_voidType,YX_SellUser,YX_ProID,YX_VoidhfTime,YX_voteContent,YX_maiuser) ";
                shopvote += "values (1,@YX_SellUser,@YX_ProID,@YX_VoidhfTime,@YX_voteContent,@YX_maiuser)";
                SqlCommand votecmd = new SqlCommand(shopvote, exsql.con);
                votecmd.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.Int));
                votecmd.Parameters["@YX_SellUser"].Value = Convert.ToInt32(Request["yx_user"]);
                votecmd.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.Int));
                votecmd.Parameters["@YX_ProID"].Value = Convert.ToInt32(id);
                votecmd.Parameters.Add(new SqlParameter("@YX_VoidhfTime", SqlDbType.DateTime));
                votecmd.Parameters["@YX_VoidhfTime"].Value = DateTime.Now;
                votecmd.Parameters.Add(new SqlParameter("@YX_voteContent", SqlDbType.Text));
                votecmd.Parameters["@YX_voteContent"].Value = Request["leavemsgarea"].ToString();
                votecmd.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.Int));
                votecmd.Parameters["@YX_maiuser"].Value = loginid;
                votecmd.ExecuteNonQuery();
                DrabeTra_fc.Show_Msg("留言评论成功！", "ShowbuyProduct.aspx?YX_MID=" + id + "");


                Response.End();
            }




            //加载cookie
            Cooki.Value = "0";
            Response.Cookies.Add(Cooki);
            // When the browser sent no showpro cookie, the fallback is Cooki itself, whose value
            // is the "0" just set.
            Cooki.Value = (Request.Cookies["showpro"] ?? Cooki).Value;
            Response.Cookies.Add(Cooki);
            Response.Cookies["showpro"].Value += "," + id;
            // Sets the expiry to ten minutes from now. It is set on the object already added and
            // before anything is written to the response.
            Cooki.Expires = DateTime.Now.Add(TimeSpan.FromMinutes(10));
            #region 商品信息及相关信息绑定
            // Same numeric value as id; this int form is used to load the product and in the
            // queries below.
            int YX_MyID = Convert.ToInt32(Request["YX_MID"]);
            SolsaLio_Product product = new SolsaLio_Product();

            // The product properties read below are taken after SelectBuyPro is called with this
            // id.
            product.SelectBuyPro(YX_MyID);
            yx_zt = product.YXsj;
            YX_sj = product.addsj;
            YX_Proyxq = product.YXProyxq;
            // The end time is the add time plus YX_Proyxq days; for example, a value of 30 places
            // the end 30 days after the start shown in the first list item.
            DateTime sjjy = Convert.ToDateTime(YX_sj);
            DateTime dt2 = sjjy.AddDays(YX_Proyxq);
            DateTime dt3 = System.DateTime.Now;
            TimeSpan d3 = dt2.Subtract(dt3);
            strxx += " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx += " <LI><B>结束时间：</B> " + dt2.ToString() + " </LI>";
            // The integer from Getprosj is embedded in a script that loads Include/showtime.js and
            // calls showtime on the span with id time2.
            int Mydatetime = product.Getprosj(YX_sj, YX_Proyxq);
            StringBuilder Mysb = new StringBuilder();
            Mysb.Append("<script type='text/javascript' src='Include/showtime.js' charset='gb2312'></script>\r\n            <span id='time2'></span>\r\n            <script>");
            Mysb.Append("showtime('time2'," + Mydatetime + ",1);</script>");
            sysj = Mysb.ToString();
            prospric = product.YXProPrice.ToString();
            
            yx_sf = product.YXProsf;
            yx_cs = product.YXProcs;

            // Region names are looked up only for non-zero codes. If both codes are 0,
            // concatenating the two null strings gives "". If only the province is set, strsf
            // holds just its name.
            if (yx_sf != 0)
            {
                strsf = DrabeTra_CMS.province(yx_sf);
            }
            if (yx_cs != 0)
            {
                strcs = DrabeTra_CMS.province(yx_cs);
            }
            strsf += strcs;
            YXProyb = product.YXProyb;
            // Codes 0 and 1 both give "全新", 2 gives "二手", and any other value, negatives included,
            // gives "陈列品".
            if (YXProyb == 0)
            {
                strbx = "全新";
            }
            else if (YXProyb == 1)
            {
                strbx = "全新";
            }
            else if (YXProyb == 2)
            {
                strbx = "二手";
            }
            else
            {
                strbx = "陈列品";
            }

            YXviewnum = product.YXViewNum;


            proname1 = product.YXProductName;



            procon = product.YXProCon;
            classid = product.YXClass;
            YX_Spic = product.YXSpic;
            // An empty image path is replaced by images/nopic.gif so the image tag always has a
            // source; a null value does not match this test.
            if (YX_Spic == "")
            {
                YX_Spic = "images/nopic.gif";
            }
            Prokc = product.YXKcNum.ToString();
            userid = product.YXUserid;
            pinpai = product.YXPinPai;
            strsxid = product.YXProsxid;
            skinid = product.YXproskin;

            sql.Clear();
            // If no class row matches, classname keeps its previous value; the reader is closed
            // before the next query uses the connection.
            sql.Append("select YX_ClassName from YX_ProductClass where YX_ID=" + classid + "");
            SqlDataReader datara = exsql.Re_dr(sql.ToString());
            if (datara.Read())
            {
                classname = datara[0].ToString();
            }
            datara.Close();
            #endregion
            #region 卖家信息
            sql.Clear();
            // Loads the owner's record, using the user id taken from the product.
            sql.Append("select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,yx_usertname,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "");
            SqlDataReader dr = exsql.Re_dr(sql.ToString());
            string yx_struserinfo = "";
            string yx_strqq = "";
            string YX_Userstar = "";
            try
            {


                if (dr.Read())
                {
                    // The QQ fragment is built only when the column holds a non-empty value,
                    // because Convert.ToInt32 is applied to it.
                    if (dr["yx_userqq"].ToString() != null && dr["yx_userqq"].ToString() != "")
                    {
                        yx_strqq = Cmtv.dis_userQQ(Convert.ToInt32(dr["yx_userqq"]));
                    }
                    YX_Userstar = dr["yx_user"].ToString();
                    // The nickname is HTML-encoded both in the link title and in the link text,
                    // and the user name is URL-encoded in the query string. Both credit figures
                    // are shown raw, each followed by the result of Cmtv.credit.
                    yx_struserinfo = "<DIV id=CommInfo><DIV id=UserInfoHead><B>买家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>买家昵称：<SPAN id=sellerName>&nbsp;" + "<A title=\"" + HttpUtility.HtmlEncode(dr["yx_nickname"].ToString()) + "\" href=infouser.aspx?uin=" + Server.UrlEncode(dr["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(dr["yx_nickname"].ToString()) + " </A></SPAN></DIV><DIV>咨询买家： <SPAN align=left>" + yx_strqq + "</SPAN> </DIV><DIV>卖家信用： <SPAN align=left>" + dr["yx_credit"] + "&nbsp;" + Cmtv.credit(Convert.ToInt32(dr["yx_credit"])) + "</SPAN> </DIV><DIV>买家信用： <SPAN align=left>" + dr["yx_bcredit"] + "&nbsp;" + Cmtv.credit(Convert.ToInt32(dr["yx_bcredit"])) + "</SPAN> </DIV>";
                    yx_struserinfo += "<DIV>最近登录： " + dr["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + dr["YX_Regtime"].ToString() + " </DIV>";
                    // The identity-card icon appears only when YX_Authentication equals 1;
                    // otherwise the text for "not yet verified" is written.
                    if (dr["yx_sfzpic"] != null && Convert.ToInt32(dr["YX_Authentication"]) == 1)
                    {
                        yx_struserinfo += "<DIV>认证信息：<img alt='身份证认证' src=images/idcard.gif></DIV>";
                    }
                    else
                    {
                        yx_struserinfo += "<DIV>认证信息：暂未认证</DIV></DIV></DIV>";
                    }
                    yx_struserinfo += "<DIV id=userInfoShop><A href=browse_offer.aspx><img src=images/info_btn_buypro.gif></A></DIV>";

                }
            }
            catch (Exception errs)
            {
                // Rethrows with the original exception kept as the inner exception. The finally
                // block closes the reader whether or not reading succeeded.
                throw new Exception(errs.Message, errs);
            }
            finally
            {
                dr.Close();
                dr.Dispose();
            }
            #endregion

            string m_strpinpai = "";

            #region 获取品牌信息
            // The brand is looked up only for an id that is non-null, non-empty and not "0".
            // m_strpinpai keeps the bare name for {$Hope_Brand$}, while strpinpai gets the name
            // wrapped in a div.
            if (pinpai != "" && pinpai != null && pinpai != "0")
            {
                sql.Clear();
                sql.Append("select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "");
                strpinpai = exsql.YX_GetObj(sql.ToString()).ToString();
                m_strpinpai = strpinpai;
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN>" + strpinpai + "</DIV>";
            }
            string pcss = "";
            string ppsx = "";
            #endregion


            #region 获取品牌属性列表
            if (strsxid != null && strsxid != "")
            {
                // strsxid is a comma-separated list of attribute ids, and each id that is not "0"
                // costs two queries. The first gets the parent attribute's name, used as the
                // label; the second gets the attribute's own name, used as the value. Example:
                // "12,0,15" gives two list items, for 12 and 15.
                string[] m_stra = strsxid.Split(',');

                for (int i = 0; i < m_stra.Length; i++)
                {
                    if (m_stra[i] != "0")
                    {
                        int sxid = Convert.ToInt32(m_stra[i]);
                        sql.Clear();
                        sql.Append("select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxid + ") ");
                        pcss = exsql.YX_GetObj(sql.ToString()).ToString();
                        sql.Clear();
                        sql.Append("select yx_name from yx_prosx where yx_id=" + sxid + "");
                        ppsx = exsql.YX_GetObj(sql.ToString()).ToString();

                        strsx += "<LI class= title=" + pcss + "><B>" + pcss + "：</B>" + ppsx + " </LI>";
                    }
                }
            }
            #endregion
            #region 留言评论绑定
            // Takes at most five type-1 comments for this product, joined to yx_userinfo so that
            // the poster's user name is available.
            string checkstrsql = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + YX_MyID + " and yx_voidtype=1 ";
            // Both branches append the same ordering, newest reply time first.
            if (loginid == userid)
            {
                checkstrsql = checkstrsql + " order by yx_voidhftime desc";
            }
            else
            {
                checkstrsql = checkstrsql + " order by yx_voidhftime desc";
            }
            SqlDataReader strcdr = exsql.Re_dr(checkstrsql);
            StringBuilder strhy = new StringBuilder();
            int i1 = 0;
            string coulr = "";
            // An exception while reading the comments is caught and dropped, so the page still
            // renders with whatever comment markup was built before it.
            try
            {
                while (strcdr.Read())
                {

                    // Rows alternate in background: the first, third and later odd-positioned
                    // comments are white, and the others are #F8F8F8.
                    if (i1 % 2 == 0)
                    {
                        coulr = "#ffffff";
                    }
                    else
                    {

                        coulr = "#F8F8F8";

                    }
                    strhy.Append("<table width='100%' border=0 bgcolor=" + coulr + "><tr><td align=left><a href=../infouser.aspx?uin=" + strcdr["yx_user"] + ">" + strcdr["yx_user"] + "</a></td><td width=130>");





                    // Only the product owner gets management links: a reply and a delete link
                    // while no reply exists, and just the delete link after a reply is saved.
                    if (loginid == userid)
                    {
                        if (strcdr["yx_hfContent"].ToString() == "")
                        {
                            strhy.Append("<a href=../yx_provotere.aspx?buyproif=yes&proid=" + id + "&voteid=" + Convert.ToInt32(strcdr["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?buyproif=yes&Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(strcdr["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            strhy.Append("<a href=../yx_provotere.aspx?buyproif=yes&Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(strcdr["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                        }
                    }

                    // Comment and reply text are HTML-encoded. The two timestamps are printed as
                    // the reader returns them.
                    strhy.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(strcdr["yx_votecontent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + strcdr["yx_votetiem"] + "]</td></tr>");
                    strhy.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(strcdr["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + strcdr["yx_voidhftime"] + "]</td></tr></table>");
                    i1++;
                }





                // A visitor who is not the owner sees either a login prompt, when loginid is 0, or
                // a form. The form's hidden fields supply the action, yx_user and YX_MID values
                // that the comment branch at the top of Page_Load reads.
                if (loginid != userid)
                {
                    if (loginid == 0)
                    {
                        strhy.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给买家留言 :)");
                    }
                    else
                    {
                        strhy.Append("<form action=# method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                        strhy.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR><TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV><TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR><TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                strcdr.Close();
                strcdr.Dispose();
            }
            #endregion
            #region 加载皮肤
            // A non-zero skin id whose row exists gives procss/<content>.css. A missing row, or a
            // skin id of 0, falls back to defaultskin.
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                object yx_obj = exsql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");

                if (yx_obj != null)
                {
                    proskin = "procss/" + yx_obj.ToString() + ".css";
                }
                else
                {
                    proskin = defaultskin();

                }
            }
            else
            {
                proskin = defaultskin();
            }

            #endregion




            // Runs after YXviewnum has been read from the product, so the count shown on the page
            // is the value from before this view.
            string update = "update YX_buyProduct set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id) + "";
            exsql.YX_ExecSql(update);
            #region 生成脚本输出到页面
            string Html = "";
            StringBuilder sb = new StringBuilder();

            DrabeTra_CMS CMS1 = new DrabeTra_CMS();

            // Fetches the "show_buyproduct" template and passes it through the same three
            // processing calls in order; the placeholders below are then replaced in the builder.
            Html = CMS1.GetAllTag("show_buyproduct");
            Html = CMS1.GetUserTag(Html);
            Html = CMS1.ReplaceHtmlTag(Html);
            Html = CMS1.GetStaticTag(Html);


            sb.Append(Html);


            int ccount = 0;
            // The mark placeholders are filled only when both url and name are non-empty, and the
            // values are HTML-encoded. Otherwise all three tokens are removed so none stays in the
            // output.
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                sb.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                sb.Replace("{$Hope_pal$}", HttpUtility.HtmlEncode(Request["url"].ToString()));
                sb.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"].ToString()));
            }
            else
            {
                sb.Replace("{$Hope_pals$}", "");
                sb.Replace("{$Hope_pal$}", "");
                sb.Replace("{$Hope_palname$}", "");
            }

            // The owner nickname query runs twice, once to test for null and once to read the
            // value; with no matching row the token is cleared.
            if (exsql.YX_GetObj("select yx_nickname from yx_userinfo where yx_userid=(select yx_userid from yx_buyproduct where yx_id=" + YX_MyID + ")") != null)
            {
                sb.Replace("{$Hope_ShopUser$}", exsql.YX_GetObj("select yx_nickname from yx_userinfo where yx_userid=(select yx_userid from yx_buyproduct where yx_id=" + YX_MyID + ")").ToString());
            }
            else
            {
                sb.Replace("{$Hope_ShopUser$}", "");
            }
            sb.Replace("{$Hope_classid$}", Convert.ToString(exsql.YX_GetObj("select YX_Class from yx_buyproduct where yx_id=" + YX_MyID + "")));
            sb.Replace("{$Hope_proskin$}", proskin.ToString());
            sb.Replace("{$Hope_LyContent$}", strhy.ToString());

            // The owner's user id fills this token.
            sb.Replace("{$Hope_Voteid$}", userid.ToString());

            sb.Replace("{$yx_sysj$}", sysj);
            sb.Replace("{$yx_strxx$}", strxx);
            sb.Replace("{$yx_strsx$}", strsx);
            sb.Replace("{$strpinpai$}", strpinpai);
            sb.Replace("{$YX_struserinfo$}", yx_struserinfo);
            sb.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            sb.Replace("{$YX_bx$}", strbx.ToString());
            sb.Replace("{$YX_area$}", strsf.ToString());
            sb.Replace("{$yx_num$}", Prokc);
            sb.Replace("{$Hope_Show_ProID$}", id);
            sb.Replace("{$Hope_Show_ClassName$}", classname);
            sb.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            sb.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            sb.Replace("{$Hope_Show_ProName$}", "[求购]" + proname1);
            sb.Replace("{$Hope_Show_Procon$}", procon);
            // The price is rounded to two decimals by C1Round, so 12.345 shows as 12.35 and 7
            // shows as 7.
            sb.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());
            sb.Replace("{$Hope_Context$}", "[求购]" + proname1 + "-");
            sb.Replace("{$Hope_Brand$}", m_strpinpai);
            sb.Replace("{$Hope_Type$}", "-" + classname + "-求购商品-");
            sb.Replace("{$Hope_Skin$}", CMS1.SitSkinName());
            Response.Write(sb.ToString());

            #endregion

            // Ends the request right after writing the assembled page, so nothing else is added to
            // the output.
            Response.End();

        }
    }



    /// <summary>
    /// Rounds by scaling, adding 0.5 and flooring. With value 3.14159 and digit 2: 314.159 + 0.5 =
    /// 314.659, floored to 314, divided by 100 gives 3.14. Halves round toward positive infinity,
    /// so -2.5 with digit 0 gives -2.
    /// </summary>
    private double C1Round(double value, int digit)
    {
        double df = Math.Pow(10, digit);
        double temp = value * df;
        temp += 0.5;
        return (Math.Floor(temp) / df);
    }


    /// <summary>
    /// Uses the skin row marked yx_default=1. When no such row exists it returns procss/skin1.css.
    /// </summary>
    public string defaultskin()
    {
        object obj_skin = exsql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string skinstr = "";
        if (obj_skin != null)
        {
            skinstr = "procss/" + obj_skin.ToString() + ".css";
        }
        else
        {
            skinstr = "procss/skin1.css";
        }
        return skinstr;
    }


    /// <summary>
    /// Doubles each single quote so the value can sit inside a quoted SQL literal; for example a'b
    /// becomes a''b, and null stays null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }


    /// <summary>
    ///标签控件 店家留言
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopVote()
    {
        // Returns the message form only when the login cookie exists and its decrypted user name
        // is non-empty; otherwise it returns a prompt to log in.
        if (Request.Cookies[ProductCMS.GetCookieName()] != null)
        {
            if (ProductCMS.Decrypt(Request.Cookies[ProductCMS.GetCookieName()]["CH_username"]) != "")
            {
                int id = 0;
                StringBuilder str = new StringBuilder();
                // The form posts back with the uin value and Action=Save in the query string. Its
                // image path keeps template tokens in the markup.
                str.Append("<FORM onsubmit='return checkleavemsg()' method='post' action='?uin=" + Request["uin"] + "&Action=Save'>");
                str.Append("<SPAN \r\n                id=html_tem_msgPage>\r\n                <DIV><IMG height='11' src='{$Hope_SitUrl$}{$Hope_Skin$}images/logo_question.gif' width='16'>咨询或评论:(字数在2~250之间）</DIV>\r\n                <DIV>\r\n                  <textarea onKeyUp='CountWord(this,200) ' tabindex='1' name='leavemsgarea' rows='10' cols='50' id='leavemsgarea'></textarea>\r\n                </DIV>\r\n                <DIV>请输入右侧验证码:<INPUT tabIndex='2' id='verifycode' maxLength='4' size='16' name='verifycode' msg='附加码长度为4字节' min='4'><iframe height='40' id='ifrm' width='70' frameborder='0' scrolling='no' src='include/Image.aspx' ></iframe><span onclick='refreshImg()' style='cursor:hand'>刷 新</span><a name='nn1'></a></DIV>\r\n                <DIV>\r\n                  <INPUT tabIndex='3' type='submit' value='确 定' name='Submit'>\r\n                  <INPUT tabIndex='4' type='reset' value=' 清 空 ' name='Submit'>");
                // The hidden seller id is resolved from uin, with the name escaped by SqlText for
                // the quoted literal.
                str.Append("<input name='sellid' type='hidden' value='" + exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'") + "' />");
                // The buyer id is copied as-is from the CH_userid cookie value.
                str.Append("<input name='maiid' type='hidden' value='" + Request.Cookies[ProductCMS.GetCookieName()]["CH_userid"] + "' />");
                str.Append("</DIV>\r\n                    </FORM>");
                return str.ToString();
            }
        }
        return "<p><p>---你还没有登录,留言请登陆!---";
    }

    /// <summary>
    /// 显示店家留言内容的
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopVoteContent()
    {
        // Builds the table of comments for the user named by uin. The ShowVote procedure supplies
        // the rows, with the user id passed as @Uid. A pager row goes after the rows, and the
        // table tags are added at both ends.
        DrabeTra_CMS Cmtv = new DrabeTra_CMS();
        StringBuilder str = new StringBuilder();
        #region save 部分
        int Uid = exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'");
        // Sets up a single input parameter: an int of size 4 named @Uid.
        DrabeTra.YX_sql.YX_ProceducreParameter[] Pa = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        Pa[0].L_dbtPType = System.Data.SqlDbType.Int;
        Pa[0].L_iPSize = 4;
        Pa[0].L_obPValue = Uid;
        Pa[0].L_pdDirection = System.Data.ParameterDirection.Input;
        Pa[0].L_strPName = "@Uid";
        DataSet Ds = exsql.YX_PROCEDURE_DataSet("ShowVote", Pa);
        DataTable dt = Ds.Tables[0];



        string sel_user = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            // Each row costs one query to turn the poster's id into a user name.
            sel_user = exsql.YX_GetObj("select YX_User from YX_Userinfo where YX_Userid=" + Convert.ToInt32(dr["YX_maiuser"]) + "").ToString();
            // Every second row (i+1 even) uses shopvote2 for both its lines and adds a colon after
            // the name. The other rows use shopvote1 for the comment line.
            if ((i + 1) % 2 == 0)
            {
                str.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>" + sel_user + ":</td><td>" + HttpUtility.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                str.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>求购者回复：</td><td>" + HttpUtility.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");
            }
            else
            {
                str.Append("<tr class='shopvote1' height='25'><td width='15%' align=center>" + sel_user + "</td><td>" + HttpUtility.HtmlEncode(dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_votetiem"].ToString() + "]</td></tr>");
                str.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>求购者回复：</td><td>" + HttpUtility.HtmlEncode(dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + dr["YX_voidhftime"].ToString() + "]</td></tr>");
            }
        }
        #endregion
        int startnum = 0;
        // startnum defaults to 0 when the query string has no startnum.
        if (HttpContext.Current.Request.QueryString["startnum"] != null)
        {
            startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
        }
        int uid = exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlText(Request["uin"]) + "'");
        // The total comment count for the seller is passed to Pager1 together with startnum and a
        // page size of 6.
        int reocrdcount = exsql.YX_Execint("select count(*) from YX_Vote where YX_SellUser=" + uid + "");
        str.Append("<tr><td colspan=3>" + Cmtv.Pager1(startnum, reocrdcount, 6) + "</td></tr>");
        // The opening tag is inserted at the start after all rows exist, and the closing tag is
        // added at the end.
        str.Insert(0, "<table width='100%' cellpadding='0' cellspacing='0'>");
        str.Insert(str.Length, "</table>");
        return str.ToString();
    }



}
