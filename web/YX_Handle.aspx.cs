using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Text;

public class YX_Handle : System.Web.UI.Page
{
    public string proname1;//产品名称   
    public string probm;//产品编码
    public string prodw;//单位
    public string prowht;//规格
    public string procon;//介绍
    public string YX_Bpic;//大图
    public string YX_Spic;//小图
    public string prospric;//开始价格
    public string proxxcon;

    public string proskin;//皮肤
    public string yx_zffs;//支付方式
    public string comity;
    public string num;//数量
    public string prodzpric;//最低拍卖价
    public int classid;//栏目代码
    public int YXProyb;
    public int YX_Progmfs;//购买方式
    public int YX_Proyfdyf;//运费
    public int yx_sf;//省份
    public int yx_cs;//城市
    public int YXviewnum;//浏览数
    public int userid;//用户id
    public int YX_Probx;//保修
    public int YX_Prohp;//货品
    public int YX_cSendType;//配送方式
    public int YX_Proyxq;//有效期
    public int skinid;//皮肤
    public int yx_zt;
    public double YX_Propy;
    public double YX_Prokd;
    public string Dzstr;
    public string classname;
    public string Prokc;
    public string strgmfs;//购买方式
    public string Hope_gmfs;//购买方式按钮
    public string stryfdyf;//运费
    public string strgmfspic;//购买方式图片
    public string strsf;//省份
    public string strcs;
    public string strbx;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public string strxx;
    public string sysj;//剩余时间
    public string xxqk;//销售情况
    public string Hope_xxjl;//销售记录
    public int kcnum;
    public int endnum;
    public int yx_num = 0;

    DrabeTra.YX_sql exsql = new DrabeTra.YX_sql();
    DrabeTra.DrabeTra_CMS cm = new DrabeTra.DrabeTra_CMS();
    public string Lab;

    protected void Page_Load(object sender, EventArgs e)
    {
        string pharse = Request["YX_ID"];
        string falg = Request["Falg"];
        int uid = Convert.ToInt32(Request["userid"]);

        if (IsPostBack == false)
        {
            int user_ID = 0;
            string user_Name = "";
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                user_ID = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
                user_Name = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
            }

            int tt = exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
            if (tt == 1)
            {

                if (falg == "{$Hope_Vote$}") //留言板
                {
                    int proid;
                    int.TryParse(pharse, out proid);
                    string sql3 = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + proid + " and yx_voidtype=1 ";
                    if (user_ID != 0 && user_ID == uid)
                    {
                        sql3 = sql3 + " order by yx_voidhftime desc";
                    }
                    else
                    {
                        sql3 = sql3 + " and yx_hfcontent<>'' order by yx_voidhftime desc";
                    }
                    SqlDataReader myreader;
                    myreader = exsql.Re_dr(sql3);
                    StringBuilder strTable = new StringBuilder();
                    int i = 0;
                    string BgColor = "";
                    try
                    {
                        while (myreader.Read())
                        {
                            if (i % 2 == 0)
                                BgColor = "#ffffff";
                            else
                                BgColor = "#F8F8F8";
                            strTable.Append("<table width=100% border=0 bgcolor=" + BgColor + "><tr><td align=left><a href=../infouser.aspx?uin=" + myreader["yx_user"] + ">" + myreader["yx_user"] + "</a></td><td width=130>");
                            if (user_ID != 0 && user_ID == uid)
                            {
                                if (myreader["yx_hfContent"].ToString() == "")
                                {
                                    strTable.Append("<a href=../yx_provotere.aspx?proid=" + proid + "&voteid=" + Convert.ToInt32(myreader["yx_id"]) + "><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + proid + "&voteid=" + Convert.ToInt32(myreader["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");

                                }
                                else
                                {
                                    strTable.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + proid + "&voteid=" + Convert.ToInt32(myreader["yx_id"]) + " ><img src=../images/comm_btn_delete.gif></a>");
                                }
                            }
                            strTable.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(myreader["yx_votecontent"].ToString()) + "</td><td width=130 style=color:#959595>[" + myreader["yx_votetiem"] + "]</td></tr>");
                            strTable.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(myreader["yx_hfContent"].ToString()) + "</td><td width=130 style=color:#959595>[" + myreader["yx_voidhftime"] + "]</td></tr></table>");
                            i += 1;

                        }
                        if (user_ID != uid || user_ID == 0)
                        {
                            if (user_ID == 0)
                            {
                                strTable.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                            }
                            else
                            {
                                strTable.Append("<form action=../ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + proid + "><input type=hidden name=yx_user value=" + uid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                                strTable.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：（字数在2~120之间）</TD><TD align=right></TD></TR><TR><TD align=middle colSpan=2><DIV id=hide_msg></DIV><TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD></TR><TR><TD height=24 colspan=2 align=center><INPUT type=submit value= 确　定  name=Submit><INPUT type=reset value= 清　空  name=Submit></TD></TR></TBODY></TABLE></Form>");
                            }
                        }
                    }
                    catch
                    {


                    }
                    finally
                    {
                        myreader.Close();
                        myreader.Dispose();
                    }
                    Response.Write("document.write('" + ScriptText(strTable.ToString()) + "')");

                }
                else if (falg == "{$Hope_xxjl$}") //销售记录
                {
                    DrabeTra.SolsaLio_Product prouse = new DrabeTra.SolsaLio_Product();
                    prouse.updatepaipai();
                    prouse.SelectPro(Convert.ToInt32(pharse));
                    yx_zt = prouse.YXsj;
                    comity = prouse.comitys;
                    yx_num = prouse.yx_num;
                    YX_sj = prouse.addsj;
                    YX_Proyxq = prouse.YXProyxq;
                    DateTime newdate = Convert.ToDateTime(YX_sj);//使用指定日期和时间的值初始化 DateTime
                    DateTime newdate2 = newdate.AddDays(YX_Proyxq);//加上有效天数
                    DateTime dt = System.DateTime.Now; //获取当前系统时间
                    TimeSpan ts = newdate2.Subtract(dt);   //获取时间差

                    strxx = strxx + " <LI><B>开始时间：</B>" + YX_sj + "</LI>";//订单开始日期
                    strxx = strxx + " <LI><B>结束时间：</B>" + newdate2.ToString() + "</LI>";

                    int endtime = prouse.Getprosj(YX_sj, YX_Proyxq);
                    StringBuilder Hope_endtime = new StringBuilder();
                    Hope_endtime.Append("<script type='text/javascript' src='../Include/showtime.js' charset='gb2312'></script><span id='time2'></span><script>");
                    Hope_endtime.Append("showtime('time2'," + endtime + ",1);</script>");
                    sysj = Hope_endtime.ToString();
                    if (yx_zt != 0)
                    {
                        sysj = "暂未上架";
                    }
                    StringBuilder strTable1 = new StringBuilder();
                    strTable1.Append("<table width=100%  border=0 cellpadding=0 cellspacing=0 id=price_list align=center><tr align=center><td height=24 class=price_list_head>买家</td><td class=price_list_head>&nbsp;</td><td class=price_list_head>出价</td><td class=price_list_head>购买数量</td><td class=price_list_head>时间</td><td class=price_list_head>状 态</td></tr>");
                    YX_Progmfs = prouse.YXProgmfs;
                    if (YX_Progmfs == 0)
                    {
                        strgmfs = "一口价";
                        if (yx_zt == 0 && comity != "团购")
                        {
                            if (endtime > 0 && prouse.YXKcNum > 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,1);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                            }
                            else if (endtime > 0 && prouse.YXKcNum <= 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,3);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                            }
                            else
                            {
                                strgmfspic = "<script language=javascript>showBuyType(1,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                            }

                        }
                        else if (yx_zt == 0 && comity == "团购")
                        {
                            if (endtime > 0 && prouse.YXKcNum > 0 && prouse.YXKcNum < prouse.yx_num)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                            }
                            else if (endtime > 0 && prouse.YXKcNum > 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,1);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                            }
                            else if (endtime > 0 && prouse.YXKcNum <= 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,3);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                            }
                            else
                            {
                                strgmfspic = "<script language=javascript>showBuyType(2,2);</script>";
                                Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                            }

                        }
                        prospric = prouse.YXProPrice.ToString();
                        xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN>售出<SPAN class=number b fontOrange> " + prouse.YXXSNum + "</SPAN>&nbsp;件；还剩&nbsp;<SPAN class=number b fontOrange id=auction_num></SPAN>" + prouse.YXKcNum + "件</DIV>";
                        string sqlxx = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + pharse + " order by yx_orderdate desc";
                        SqlDataReader myreaderj;
                        myreaderj = exsql.Re_dr(sqlxx);

                        string QQ0 = "";
                        while (myreaderj.Read())
                        {
                            if (Convert.ToInt32(myreaderj["yx_orderdis"]) != 0)
                            {
                                QQ0 = cm.dis_userQQ(Convert.ToInt32(myreaderj["yx_userqq"]));
                            }
                            else
                            {
                                QQ0 = "(已隐藏)";
                            }
                            strTable1.Append("<tr align=center class=LineBg0><td height=30 class=price_list_main width=20%>" + myreaderj["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + QQ0 + "</td><td class=price_list_main>" + myreaderj["yx_sumprice"] + "</td><td class=price_list_main>" + myreaderj["yx_sumcount"] + "件</td><td class=price_list_main>" + myreaderj["yx_orderdate"] + "</td><td class=price_list_main>成功</td></tr>");
                        }
                        strTable1.Append("</table>");
                        myreaderj.Close();
                        myreaderj.Dispose();
                        Hope_xxjl = strTable1.ToString();
                        Response.Write("document.write('" + ScriptText(Hope_xxjl.ToString()) + "')");
                    }
                    else
                    {
                        strgmfs = "拍卖价";
                        if (yx_zt == 0)
                        {
                            if (endtime > 0 && prouse.YXKcNum > 0)
                            {
                                strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";//拍卖出价
                                Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                            }
                            else
                            {
                                strgmfspic = "<script language=javascript>showBuyType(3,3);</script>"; //拍卖结束
                                Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                            }

                        }
                        else //没有上架
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                        }

                        xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class=number b fontOrange> " + prouse.YXProPrice + "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class=number b fontOrange id=auction_num></SPAN>" + prouse.YXProjjpd + "元</DIV>";
                        string sqlxx = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + pharse + " order by yx_adddate desc";
                        SqlDataReader myreaderp;
                        myreaderp = exsql.Re_dr(sqlxx);

                        string QQ01 = "";
                        string strnum = "";
                        int j = 1;
                        while (myreaderp.Read())
                        {
                            QQ01 = cm.dis_userQQ(Convert.ToInt32(myreaderp["yx_userqq"]));
                            if (j == 1 && endtime < 0)
                            {
                                strnum = "成功购卖<img src=../images/okhank.gif>";
                            }
                            else if (j == 1)
                            {
                                strnum = "领先<img src=../images/okhank.gif>";
                            }
                            else
                            {
                                strnum = "出局";
                            }
                            strTable1.Append("<tr align=center class=LineBg0><td height=30 class=price_list_main width=20%>" + myreaderp["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + QQ01 + "</td><td class=price_list_main>" + myreaderp["yx_reusercj"] + "</td><td class=price_list_main>1件</td><td class=price_list_main>" + myreaderp["yx_adddate"] + "</td><td class=price_list_main>" + strnum + "</td></tr>");
                            j++;
                        }
                        strTable1.Append("</table>");

                        myreaderp.Close();
                        myreaderp.Dispose();
                        exsql.Close();
                        Hope_xxjl = strTable1.ToString();
                        Response.Write("document.write('" + ScriptText(Hope_xxjl.ToString()) + "')");
                    }
                }
            }
        }
    }

    //把 HTML 放进 document.write 的单引号字符串：转义反斜杠、单引号和换行
    private static string ScriptText(string html)
    {
        return html.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
    }
}
