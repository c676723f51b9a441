/*
 * Runs a logged-in member's shop account page: it shows the shop level, payment mode, expiry,
 * balance, consumer-protection status and paged withdrawal records, and handles the page's
 * buttons. Page_Load fills the labels and the level list only on the first request; every button
 * handler runs on a postback and reads the dropdowns and text boxes that were filled then. All
 * handlers share the Exc_sql connection and the sql and shop fields, opening the connection at the
 * start and closing it at the end. Withdrawal records go through a PagedDataSource of 20 rows,
 * either from the iPage query string (bind) or from the page dropdown (sic).
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DrabeTra;
public partial class VipUser_YX_Entrust : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();//实例化数据库操作类
    DateTime endtime;//到期时间
    string sql = "";//执行的SQL语句
    string falg = "";//用于存储是否可购买标识标识符
    string strdj = "";//用于存储该用户可购买的专柜等级字符串
    string strje = "";//用于存储开通该等级专柜等需付款的金额
    string endtimes = "";//用于存储专柜的到期时间
    /// <summary>
    /// Stays -1 when the member has no YX_Shop row, so the level loop finds no match and the quota
    /// line is skipped.
    /// </summary>
    int shopdj = -1;//跟存储该用户的专柜等级序号
    int shopms = 0;//用于存储专柜的付费模式
    int djid = 0;//用于标识该等级是否存在。存在：1  不存在：0
    int userid = 0;//声明用户id
    protected void Page_Load(object sender, EventArgs e)
    {
        #region 前台登录验证
        // A missing login cookie sends the member to the login page, and Response.End stops the
        // request before userid or any query is used.
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        { DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx"); Response.End(); }
        userid = top_vip1.user_id;

      
        #endregion
        if (!IsPostBack)
        {
            // bind runs before Exc_sql.Open because its finally block closes Exc_sql; opening
            // first would leave the queries below without a connection.
            bind();
            Exc_sql.Open();
            //专柜等级绑定
            sql = "select * from YX_Store";
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            SqlDataAdapter sda = new SqlDataAdapter();
            sda.SelectCommand = cmd;
            DataSet ds = new DataSet();
            // The "ListTab" table holds every YX_Store row, which becomes the level list with
            // YX_Name as the text and YX_ID as the value.
            sda.Fill(ds, "ListTab");
            DropDdj.DataSource = ds;
            DropDdj.DataTextField = "YX_Name";
            DropDdj.DataValueField = "YX_ID";
            DropDdj.DataBind();

            //提现记录数与佣金率绑定
            sql = "select count(yx_id) from yx_rui where yx_userid=" + userid + "";
            // Shows the number of yx_rui withdrawal rows for this member and the site commission
            // ratio written as "value/100".
            Label4.Text = "您有<font color=red>" + Exc_sql.YX_Execint(sql) + "</font>提现记录,当前佣金率是：<font color=red>" + Exc_sql.YX_GetObj("select YX_Ratio from YX_WebInfo") + "/100</font>比例！";
            //专柜金额绑定
            sql = "select yx_money from YX_Store";
            // These queries have no level filter, so the price and quota boxes start filled before
            // any level is picked; DropDdj_SelectedIndexChanged refills them for the chosen YX_ID.
            Text_money.Text = Convert.ToDouble(Exc_sql.YX_GetObj(sql)).ToString("0.00");
            sql = "select YX_Num from yx_store";
            Text_num.Text = (Exc_sql.YX_GetObj(sql)).ToString();

            //查询数据库中开店信息表中所在这个用户开店申请的信息；
            sql = "select yx_shopdj,yx_shopms,yx_endtime from YX_Shop where yx_shopuserid=" + userid + "";
            SqlDataReader dr = Exc_sql.Re_dr(sql);
            // With no YX_Shop row, shopdj keeps -1, shopms keeps 0 and endtimes stays empty.
            if (dr.Read())
            {
                shopdj = Convert.ToInt32(dr["yx_shopdj"].ToString());
                shopms = Convert.ToInt32(dr["yx_shopms"].ToString());
                endtimes = dr["yx_endtime"].ToString();
            }
            dr.Close();

            //获取专柜信息
            for (int i = 0; i < DropDdj.Items.Count; i++)
            {
                // Matches the stored level number against each YX_ID value; on the first match it
                // appends that level's name and stops.
                if (shopdj == Convert.ToInt32(DropDdj.Items[i].Value))
                {
                    strdj = strdj + "专柜等级为<font color=red>" + DropDdj.Items[i].Text + "</font>,";
                    djid = 1; break;
                }
            }
            if (djid == 0) { strdj += "专柜等级为<font color=red>尚未开通</font>,"; }
            // shopms 0 is shown as self-service and any other value as application.
            if (shopms == 0) { strdj += "付费模式为<font color=red>自助</font>"; }
            else { strdj += "付费模式为<font color=red>申请</font>"; }
            if (shopdj != -1)
            {
                // The product quota is read from the YX_Store row whose yx_id equals the member's
                // level.
                strdj = strdj + ",商品发布量为<font color=red>" + (Exc_sql.YX_GetObj("select YX_Num from yx_store where yx_id=" + shopdj + "")).ToString() + "</font>";
            }
            if (endtimes.ToString() != null && endtimes.ToString() != "")
            {
                // Only the date part of the stored expiry is shown.
                strdj += ",到期时间：<font color=red>" + Convert.ToDateTime(endtimes).Date + "</font>";
            }

            Label3.Text = strdj;

            //用于读取该用户的余额
            string curr_money = (Exc_sql.YX_GetObj("select yx_money from YX_UserInfo  where yx_userid=" + userid + "")).ToString();
            Label2.Text = "当前余额：<font color=red>" + Convert.ToDouble(curr_money).ToString("0.00") + "</font>元";
            //用于读取该用户的金蛋
            string curr_jf = (Exc_sql.YX_GetObj("select yx_jf from YX_UserInfo  where yx_userid=" + userid + "")).ToString();
            //用于查询该用户的消费者保障
            sql = "select yx_guastart from YX_Shop where yx_shopuserid=" + userid + "";
            int yx_guastart = Exc_sql.YX_Execint(sql);
            // Status 0 means not joined, 2 under review, 3 ended and 1 joined; any other value
            // leaves Label1 unchanged.
            if (yx_guastart == 0)
            { Label1.Text = "消费者保障计划<font color=red>尚未参加</font>"; }
            else if (yx_guastart == 2)
            { Label1.Text = "消费者保障计划<font color=red>审核中</font>"; }
            else if (yx_guastart == 3)
            { Label1.Text = "消费者保障计划<font color=red>终止</font>"; }
            else if (yx_guastart == 1)
            {
                // For a joined member, yx_shopclass from YX_Shop selects the YX_ProductClass row,
                // and its name and deposit (two decimals) are shown.
                Label1.Text = "消费者保障计划<font color=red>已加入</font>，保障类别：<font color=red>" + (Exc_sql.YX_GetObj("select yx_classname from YX_ProductClass where yx_id=" + Exc_sql.YX_Execint("select yx_shopclass from YX_Shop where yx_shopuserid=" + userid + "") + "")).ToString() + "</font>，保障金：<font color=red>" + Convert.ToDouble((Exc_sql.YX_GetObj("select yx_money from YX_ProductClass where yx_id=" + Exc_sql.YX_Execint("select yx_shopclass from YX_Shop where yx_shopuserid=" + userid + "") + "")).ToString()).ToString("0.00") + "</font>";

            }
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// 取金生银比率
    /// </summary>
    /// <returns></returns>
    public string Setjf()
    {
        // Builds one table row per YX_Divide record with name, divide and comparison cells each
        // spanning two columns; with no records it returns an empty string.
        string strjf = "";
        Exc_sql.Open();
        sql = "select * from YX_Divide";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        while (dr.Read())
        {
            strjf += "<tr style='background-color:#ffffff'>" +
                    "<td  align='center' colspan='2'>" + dr["yx_name"].ToString() + "</td>" +
                    "<td align='center' colspan='2'>" + dr["yx_divide"].ToString() + "</td>" +
                    "<td align='center' colspan='2'>" + dr["yx_comparison"].ToString() + "</td>" + "</tr>";
        }
        Exc_sql.Close();
        return strjf;
    }
    public string SetUrl()
    {
        SolsaLio_DB u = new SolsaLio_DB();
        // Returns System_Title from SolsaLio_DB unchanged.
        string url = u.System_Title();
        return url;
    }
    public string RelStart(int start)
    {
        string backstr = "";
        // Status 0 gives the not-credited text, 20 gives the red credited text, and any other
        // value gives an empty string.
        if (start == 0)
        {
            backstr = "未入帐";
        }
        else if (start == 20)
        {
            backstr = "<font color=red>已入帐</font>";
        }
        return backstr;
    }
    //数据绑定【开店信息提现记录信息显示】
    private void bind()
    {
        try
        {
            sql = "select * from yx_rui where yx_userid=" + userid + "";
            SolsaLio_DB u = new SolsaLio_DB();
            // Loads every yx_rui row of this member; any exception is written to the response
            // instead of the grid.
            DataSet ds = u.Db_ds(sql, "order");
            dg1.DataSource = datalistbind(ds);
            dg1.DataBind();

        }
        catch (Exception y)
        { Response.Write(y.Message); }
        finally
        {
            Exc_sql.Close();
        }
    }
    //数据绑定【开店信息提现记录信息显示】给其加上分页功能
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource p = new PagedDataSource();
        // The pager works on the in-memory default view, so all of the member's rows are loaded
        // and only one page is shown.
        p.DataSource = dst.Tables[0].DefaultView;
        p.AllowPaging = true;
        p.PageSize = 20;//每页显示的数量
        int page;
        if (Request["iPage"] != null)
        { page = Convert.ToInt32(Request["iPage"]); }
        else
        { page = 1; }
        // The query string page is 1-based and CurrentPageIndex is 0-based; for example, iPage=2
        // selects index 1, rows 21 to 40.
        p.CurrentPageIndex = page - 1;
        // With 45 records and page 2 the labels read 第2/3页 and 共有45条记录 20/页, since 45 rows at 20
        // per page make 3 pages.
        L1.Text = "当前页：第" + page.ToString() + "/" + p.PageCount + "页";
        L2.Text = "共有" + p.DataSourceCount + "条记录　" + p.PageSize + "/页";
        // The previous link gets a target only when not on the first page, and the next link only
        // when not on the last.
        if (p.IsFirstPage != true)
        { prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(page) - 1); }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (p.IsLastPage != true)
        { next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(page) + 1); }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + p.PageCount;

        // The page dropdown is filled only on the first request, with one item per page whose
        // value is the page number.
        if (!IsPostBack)
        { for (int i = 1; i < p.PageCount + 1; i++)
            { iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString())); }
        }
        return p;
    }
    //用于选择的跳页
    protected void sic(object sender, EventArgs e)
    {
        // Does the same paging as datalistbind but takes the page from the dropdown selection
        // instead of the query string, then binds the grid itself.
        sql = "select * from yx_rui where yx_userid=" + userid + "";
        SolsaLio_DB u = new SolsaLio_DB();
        DataSet ds = u.Db_ds(sql, "orders");
        PagedDataSource p = new PagedDataSource();
        p.DataSource = ds.Tables[0].DefaultView;
        p.AllowPaging = true;
        p.PageSize = 20;//每页显示的数量
        int page;
        if (iPage.SelectedValue != null)
        { page = Convert.ToInt32(iPage.SelectedValue); }
        else
        { page = 1; }
        p.CurrentPageIndex = page - 1;
        L1.Text = "当前页：第" + page.ToString() + "/" + p.PageCount + "页";
        L2.Text = "共有" + p.DataSourceCount + "条记录　" + p.PageSize + "/页";
        if (p.IsFirstPage != true)
        { prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(page) - 1); }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (p.IsLastPage != true)
        { next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(page) + 1); }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + p.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i < p.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = p;
        dg1.DataBind();

    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)//商品数据绑定添加鼠标样式
    {
        // An ItemIndex of -1 marks header and footer rows, which get no hover styling.
        if (e.Item.ItemIndex == -1) return;
        //当鼠标停留时更改背景色 
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The attribute name and value render together as
        // onMouseOver=this.style.backgroundColor="#DBE3FA", an inline handler that sets the row
        // colour; the mouse-out one restores #F6F6F6.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        //当鼠标移开时还原背景色 
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void DropDdj_SelectedIndexChanged(object sender, EventArgs e)//专柜等级判断运用来改变专柜的显示金额
    {
        Exc_sql.Open();
        // The selected YX_ID chooses the price and product quota shown; Butdj_Click later charges
        // the price from Text_money.
        sql = "select yx_money from YX_Store where yx_id =" + Convert.ToInt32(DropDdj.SelectedValue) + "";
        Text_money.Text = Convert.ToDouble(Exc_sql.YX_GetObj(sql)).ToString("0.00");
        sql = "select YX_Num from YX_Store where yx_id =" + Convert.ToInt32(DropDdj.SelectedValue) + "";
        Text_num.Text = (Exc_sql.YX_GetObj(sql)).ToString();
        Exc_sql.Close();
    }
    //购买专柜的等级
    protected void Butdj_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            sql = "select YX_ShopOpen from yx_webinfo";
            // A nonzero YX_ShopOpen blocks the purchase; returning inside try still runs finally,
            // which closes the connection.
            if (Exc_sql.YX_Execint(sql) != 0)
            {
                DrabeTra_fc.Show_Msg ("此功能尚未开启");
                return;
            }
            sql = "select yx_shopdj,yx_endtime from YX_Shop where yx_shopuserid  =" + userid + "";
            SqlDataReader dr = Exc_sql.Re_dr(sql);
            if (dr.Read())//如果该用户已开店也就是在开店信息表中有该用户的信息则判断该用户的专柜等级与所要开的专柜等级是否一样,如果一样则判断该用户的专柜是否已过期,如没过期则可以改变专柜的付费模式如果过期则弹出对话框并且无效
            {
                shopdj = Convert.ToInt32(dr["yx_shopdj"].ToString());
                endtimes = dr["yx_endtime"].ToString();                
            }
            else
            {
                DrabeTra_fc.Show_Msg("您未开店不能开通此功能");
                // The reader is closed before returning so the connection can be closed by the
                // finally block.
                dr.Close();
                return;
            }
            dr.Close();
            if (shopdj == Convert.ToInt32(this.DropDdj.SelectedValue.ToString()) && endtime < DateTime.Now)
            {
                // When the stored level equals the selected one, only the payment mode is updated;
                // nothing is charged and the expiry stays the same.
                sql = "update YX_Shop set yx_shopms=" + Convert.ToInt32(this.DropDMs.SelectedValue) + " where yx_shopuserid  =" + userid + "";
                Exc_sql.YX_ExecSql(sql);
                DrabeTra_fc.Show_Msg(this.DropDdj.SelectedItem.Text + "尚未过期,可以改变付费模式");
            }
            else if (shopdj != Convert.ToInt32(this.DropDdj.SelectedValue.ToString()))//否则说明有变动也就是该用户可以开通专柜
            {
                sql = "SELECT yx_money FROM YX_UserInfo where yx_userid=" + userid + "";
                double money = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());//读取用户的金额
                // The price is read back from the text box, so the amount charged is the one last
                // shown for the selected level.
                double ttmoney = Convert.ToDouble(Text_money.Text.Trim().ToString());//读取专柜所需要的金额
                if (money >= ttmoney)//如果用户的金额满足了专柜所需要的金额则可以开通
                {
                    // yx_daytime stores the chosen day count and yx_endtime is now plus that many
                    // days; choosing 30 gives an expiry 30 days from now.
                    sql = "update YX_Shop set yx_daytime='" + Convert.ToInt32(DropDDate.SelectedValue) + "',yx_endtime='" + DateTime.Now.AddDays(Convert.ToInt32(DropDDate.SelectedValue)) + "',yx_shopdj=" + Convert.ToInt32(this.DropDdj.SelectedValue) + ",yx_shopms=" + Convert.ToInt32(this.DropDMs.SelectedValue) + " where yx_shopuserid  =" + userid + "";
                    Exc_sql.YX_ExecSql(sql);
                    //计算完成后用户的余额
                    money = money - ttmoney;
                    sql = "update YX_UserInfo set yx_money=" + money + " where yx_userid=" + userid + "";
                    Exc_sql.YX_ExecSql(sql);
                    // The "?" target reloads the page, so Page_Load shows the new level, expiry
                    // and balance.
                    DrabeTra_fc.Show_Msg("操作成功", "?");
                }
                else
                {
                    DrabeTra_fc.Show_Msg("余额不足", "?");
                }
            }
            else
            {
                DrabeTra_fc.Show_Msg("你尚未开通专柜等级");
            }
        }
        catch (Exception y)
        {
            DrabeTra_fc.Show_Msg ("操作失败");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    //购买金蛋
    protected void ButtCz_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            // The order id joins year, month, day, hour, minute and millisecond as unpadded
            // numbers, so its length varies.
            string orderid = (DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString()).ToString();
            // The amount is formatted with two decimals, so 12.5 becomes 12.50; non-numeric input
            // throws and shows the format message.
            string money = Convert.ToDouble(Text_moenys.Text.Trim()).ToString("0.00");
            sql = "insert into YX_Worth (yx_orderid,yx_userid,yx_money)values('" + orderid + "'," + userid + "," + money + ")";
            Exc_sql.YX_ExecSql(sql);
            // Sends the new order id and amount to YX_Worth.aspx; the finally block closes the
            // connection.
            Response.Redirect("YX_Worth.aspx?orderid=" + orderid + "&money=" + money + "", true);
        }
        catch (Exception y)
        {
            DrabeTra_fc.Show_Msg("货币格式不对");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    //用于终止消费者保障计划
    protected void But_del_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        sql = "select yx_guastart from YX_Shop  where yx_shopuserid=" + userid + "";
        int yx_guastart = Exc_sql.YX_Execint(sql);
        // Status 1, 2 or any other value besides 0 and 3 is set to 3 with the current time; status
        // 0 shows a message and status 3 changes nothing and shows nothing.
        if (yx_guastart != 3 && yx_guastart != 0)
        {
            sql = "update YX_Shop set yx_guastart=3,yx_guatime='" + DateTime.Now + "' where yx_shopuserid=" + userid + "";
            Exc_sql.YX_ExecSql(sql);
            DrabeTra_fc.Show_Msg("终止成功", "?");
        }
        else if (yx_guastart == 0)
        {
            DrabeTra_fc.Show_Msg("你尚未开通专柜等级");
        }
        Exc_sql.Close();
    }
    //提现
    protected void But_Rui_Click(object sender, EventArgs e)
    {
        //先判断是否设置了提现帐户然后在是联网的提现金额要大于多少
        try {
            // A non-numeric amount throws here and goes to the catch, which shows the bank-account
            // message and redirects to the alipay page.
            double rui = Convert.ToDouble(Text_Rui.Text.Trim());
            Exc_sql.Open();


            //判断yx_bankmny是否已填值如果已填值就说明提交了如果没有则弹出对话框
            sql = "SELECT YX_HankUser FROM YX_Onlinepayment where YX_userid=" + userid + "";
            string yx_bankmny = Exc_sql.YX_GetObj(sql).ToString();
            if (yx_bankmny == null || yx_bankmny == "")
            {
                DrabeTra_fc.Show_Msg("提现帐户尚未数值", "yx_alipay.aspx");
                return;
            }
            sql = "select YX_Rui from YX_WebInfo";
            // YX_Rui in YX_WebInfo is the smallest amount that can be withdrawn.
            double ruim = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());//最小提现金额
            if (rui < ruim)
            {
                DrabeTra_fc.Show_Msg("不满足最小提现金额");
            }
            else 
            {
                sql = "SELECT yx_money FROM YX_UserInfo where yx_userid=" + userid + "";
                double tt_money = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());//读取余额数量
                if (rui <= tt_money)   //如果满足提取金额则可以提取 
                {
                    // The update subtracts only while the stored balance still covers the amount,
                    // so the balance is checked again in the same statement that changes it.
                    sql = "update YX_UserInfo set yx_money=yx_money-" + rui + " where yx_userid=" + userid + " and yx_money>=" + rui + "";
                    // A new SqlCommand on the shared connection is used to get the affected row
                    // count; exactly one row means the balance was deducted.
                    if (new SqlCommand(sql, Exc_sql.con).ExecuteNonQuery() == 1)
                    {
                        // A withdrawal record is inserted only after the deduction succeeded, with
                        // the amount and current time.
                        sql = "insert into yx_rui (yx_userid,yx_money,yx_time) values(" + userid + "," + rui + ",'" + DateTime.Now + "') ";
                        Exc_sql.YX_ExecSql(sql);
                        DrabeTra_fc.Show_Msg("提现成功，等到官方入帐", "?");
                    }
                    else
                    {
                        DrabeTra_fc.Show_Msg("余额不满足提现金额");
                    }
                }
                else 
                {
                    DrabeTra_fc.Show_Msg("余额不满足提现金额");
                }
            }
        }
        catch (Exception y)
        { 
            DrabeTra_fc.Show_Msg("尚未设置网银","YX_alipay.aspx");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
}
