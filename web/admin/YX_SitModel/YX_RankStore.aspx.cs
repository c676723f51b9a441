/*
 * Manages store levels and the shops assigned to them, for an admin page. Page_Load copies query
 * values into shared fields and, on the first request only, either shows one of four panels or
 * runs a single delete or approval; click handlers cover add, edit, multi-delete and batch shop
 * actions. Approval and renewal read a level's price from YX_Store and the owner's balance from
 * YX_UserInfo, and only when the balance covers the price set the shop's end time some days ahead
 * and subtract the price. bind and binds load the level and shop grids and pass the rows to
 * datalistbind and datalistbinds, which page them 20 at a time and fill labels, links and page
 * lists; sic and sics do the same for a page picked in a drop-down. All database work goes through
 * one Exc_sql wrapper, opened before each operation and closed after it.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


public partial class Admin_YX_SitModel_YX_RankStore : System.Web.UI.Page
{
    /// <summary>
    /// Scratch fields shared by every handler: sql holds the statement about to run, and name, id,
    /// money, dj and the numeric fields are overwritten by whichever path runs, so a value is only
    /// meaningful right after the step that set it.
    /// </summary>
    string sql = "";
    string falg = "";
    string name = "";
    string id = "";
    string money = "";
    string djstart = "";
    string dj = "";
    int xuehao = 0;
    int num = 0;
    int daynum = 0;
    /// <summary>
    /// meony holds a level's price read from YX_Store and meonys a user's balance from YX_UserInfo;
    /// approval and renewal compare the two.
    /// </summary>
    double meony = 0;
    double meonys = 0;
    /// <summary>
    /// One wrapper serves every query; each method opens it before its statements and closes it
    /// when done, mostly in a finally block.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    DateTime date;
    /// <summary>
    /// Runs on every request, postbacks included, before any click handler, so the fields read here
    /// (id above all) are in place when But_edit_Click uses them.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        falg = Request["falg"];
        id = Request["YX_MID"];
        name = Request["names"];
        money = Request["moneys"];
        // A missing xuehao or num converts to 0; a non-numeric value throws here, outside any try
        // block.
        xuehao = Convert.ToInt32(Request["xuehao"]);
        num = Convert.ToInt32(Request["num"]);
        // Panel switching and the query-string actions run only on the first request; postbacks
        // leave the panels as they were and go to the click handlers.
        if (!(IsPostBack))
        {
            // P3 holds the level list, P2 the add form, P1 the edit form and P4 the shop list;
            // each branch shows exactly one of them.
            if (falg == "mager")
            {
                P3.Visible = true;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = false;
                this.bind();
            }
            else if (falg == "add")
            {
                P3.Visible = false;
                P2.Visible = true;
                P1.Visible = false;
                P4.Visible = false;
            }
            else if (falg == "edit")
            {
                P3.Visible = false;
                P2.Visible = false;
                P1.Visible = true;
                P4.Visible = false;
                // The edit form is filled from the query-string values sent with the link, not
                // reread from YX_Store.
                Text_dls.Text = name.ToString();
                Text_Jes.Text = money.ToString();
                Text_sxs.Text = xuehao.ToString();
                Text_nums.Text = num.ToString();
            }
            else if (falg == "check")
            {
                this.binds();
                P3.Visible = false;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = true;
            }
            else if (falg == "del")
            {
                try
                {
                    // The level with id "0" is refused. A non-numeric id makes int.Parse throw,
                    // which the catch turns into the failure message with nothing deleted.
                    if (id != "0")
                    {
                        
                        Exc_sql.Open();
                        sql = "delete from YX_Store where yx_id=" + int.Parse(id) + "";
                        Exc_sql.YX_ExecSql(sql);
                        DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "?");
                    }
                    else
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("不能删除默认值", "?");
                    }
                }
                catch (Exception ex)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                }
                finally
                {
                    Exc_sql.Close();
                }
            }
            else if (falg == "start")
            {
                // djstart is the shop's current approval state and dj its level id in YX_Store; id
                // here is the user id, not a level id.
                djstart = Request["djstart"];
                dj = Request["dj"];
                // A state of "0" is the approved state, the same value Set_ZT renders as approved,
                // so an approved shop is not charged again.
                if (djstart == "0")
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("已审核");
                }
                else
                {
                    try
                    {
                        Exc_sql.Open();
                        // The level's price is read first, then the user's balance; both must be
                        // found and convert to a number, or the catch shows the failure message.
                        sql = "select yx_money from YX_Store where yx_id=" + int.Parse(dj) + "";
                        meony = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                        sql = "select yx_money from YX_UserInfo where yx_userid=" + int.Parse(id) + "";
                        meonys = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                        // Example: price 100 and balance 150 approve the shop and leave 50; a
                        // balance of 80 only shows the insufficient-balance message and changes
                        // nothing.
                        if (meonys >= meony)
                        {
                            // The day count is read by user id and the update also matches on user
                            // id, so every shop row of that user gets approval state 0 and an end
                            // time daynum days from now.
                            sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                            daynum = Exc_sql.YX_Execint(sql);
                            sql = "update YX_Shop set yx_shopdjstart=0,yx_endtime='" + System.DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                            Exc_sql.YX_ExecSql(sql);
                            // The balance is reduced after the shop update, as a separate
                            // statement, by the price read above.
                            sql = "update YX_UserInfo set yx_money =yx_money-" + meony + " where yx_userid=" + id + "";
                            Exc_sql.YX_ExecSql(sql);
                            DrabeTra.DrabeTra_fc.Show_Msg("审核成功", "?falg=check");
                        }
                        else
                        {
                            DrabeTra.DrabeTra_fc.Show_Msg("该帐户余额不足");
                        }
                    }
                    catch (Exception ex)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                    }
                    finally
                    {
                        Exc_sql.Close();
                    }
                }

            }
            else if ((falg == null) || (falg == ""))
            {
                P3.Visible = true;
                P2.Visible = false;
                P1.Visible = false;
                P4.Visible = false;
                this.bind();
            }
        }
    }
    /// <summary>
    /// 设置店铺类型名
    /// </summary>
    /// <param name="DJ">类型ID</param>
    /// <returns>类型名</returns>
    public string Set_DJ(int DJ)
    {
        // Returns the level's name for a level id; any exception during the lookup is swallowed,
        // so the caller gets an empty string.
        string Strs = "";
        try
        {
            Exc_sql.Open();
            sql = "select yx_name from YX_Store where yx_id=" + DJ + "";
            Strs = Exc_sql.YX_GetObj(sql).ToString();
        }
        catch (Exception ex)
        {
        }
        finally
        {
            Exc_sql.Close();
        }
        return Strs;
    }
    /// <summary>
    /// 设置店铺类型数量
    /// </summary>
    /// <param name="dj">类型ID</param>
    /// <returns>类型数量</returns>
    public string Set_SL(int dj)
    {
        // Same pattern as Set_DJ but returns the level's yx_num value, or an empty string when the
        // lookup throws.
        string Strs = "";
        try
        {
            Exc_sql.Open();
            sql = "select yx_num from YX_Store where yx_id=" + dj + "";
            Strs = Exc_sql.YX_GetObj(sql).ToString();
        }
        catch (Exception ex)
        {
        }
        finally
        {
            Exc_sql.Close();
        }
        return Strs;
    }
    /// <summary>
    /// 设置店铺状态
    /// </summary>
    /// <param name="zt">状态值</param>
    /// <returns>状态名</returns>
    public string Set_ZT(int zt)
    {
        string Strs = "";
        // 0 is the approved state written by the approval paths and gets the red label; any other
        // value, including 1 from the unload filter, gets the plain not-approved text.
        if (zt == 0)
        {
            Strs = "<font color=red>审核</font>";
        }
        else
        {
            Strs = "未审核";
        }
        return Strs;
    }
    /// <summary>
    /// 设置购买方式
    /// </summary>
    /// <param name="ms">购买方式值</param>
    /// <returns>购买方式名</returns>
    public string Set_MS(int ms)
    {
        string Strs = "";
        // Only 1 maps to the plain label; 0 and every other value get the red one. The shop
        // filters use 0 for "ato" and 1 for "cal".
        if (ms == 1)
        {
            Strs = "申请";
        }
        else 
        {
            Strs = "<font color=red>自助</font>";
        }
        return Strs;
    }
    //增加鼠标移动事件
    protected void dg1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1, so only data rows get colours and
        // mouse handlers.
        if (e.Item.ItemIndex == -1) return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The attribute key carries the handler text, so the row renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF", which the browser reads as an unquoted
        // handler that recolours the row on hover; the next line restores a colour when the mouse
        // leaves.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void dg2_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
    {
        // Same row styling as dg1_ItemDataBound, applied to the shop grid.
        if (e.Item.ItemIndex == -1) return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    public void bind()
    {
        // Levels are listed by ordinal, the value But_add_Click and But_edit_Click check for
        // duplicates.
        sql = "select * from YX_Store order by YX_Ordinal asc";
        
        dg1.Dispose();
        Exc_sql.Open();
        // The adapter uses the wrapper's connection, so Open must come before Fill.
        System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        da.Fill(ds);
        // With no rows the grid is left unbound and datalistbind never runs, so the pager labels,
        // links and page list stay unset.
        if (ds.Tables[0].Rows.Count != 0)
        {
            dg1.DataSource = datalistbind(ds.Tables[0]);
            dg1.DataBind();
        }
        Exc_sql.Close();
    }
    public void binds()
    {
        // Stat picks the shop filter: load gives approved shops (state 0), unload unapproved ones
        // (state 1), ato mode 0, cal mode 1, old those whose end time has passed, and anything
        // else, including no value, every shop.
        string Strs = Request["Stat"];
        switch (Strs)
        {
            case "load":
                // Every filter keeps YX_shopdj<>0, so shops whose level is set to 0 by
                // But_check_Click drop out of all these lists.
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=0  order by YX_ShopID desc";
                break;
            case "unload":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=1 order by YX_ShopID desc";
                break;
            case "ato":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=0 order by YX_ShopID desc";
                break;
            case "cal":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=1 order by YX_ShopID desc";
                break;
            case "old":
                // The current time is written into the statement as text in the server's date
                // format.
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_endtime<='"+System.DateTime.Now+"' order by YX_ShopID desc";
                break;
            default:
                sql = "select * from YX_Shop  where YX_shopdj<>0 order by YX_shopid desc";
                break;
        }
        dg2.Dispose();
        Exc_sql.Open();
        System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        da.Fill(ds);
        if (ds.Tables[0].Rows.Count != 0)
        {
            dg2.DataSource = datalistbinds(ds.Tables[0]);
            dg2.DataBind();
        }
        Exc_sql.Close();
    }

    //第二种分页效果处理方式
    private PagedDataSource datalistbind(DataTable dt)
    {
        // Wraps the rows in 20-row pages and fills the level grid's pager controls; bind only
        // calls it when there is at least one row.
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = dt.DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int nowpage;
        // When iPage is sent, its number is used as is. In the other branch the value is null,
        // which converts to 0, and with at least one row PageCount is at least 1, so the page
        // becomes 1.
        if (Request["iPage"] != null)
        {
            nowpage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            if (Convert.ToInt32(Request["iPage"]) > ps.PageCount)
            {
                nowpage = ps.PageCount;
            }
            else
            {
                nowpage = 1;
            }
        }
        // CurrentPageIndex is zero-based. Example: 45 rows give PageCount 3; iPage=3 sets index 2
        // and shows rows 41 to 45, and the labels read 3/3 pages and 45 records at 20 per page.
        ps.CurrentPageIndex = nowpage - 1;
        Label1.Text = "当前：" + nowpage.ToString() + "/" + ps.PageCount + "页";
        Label2.Text = "共有   " + ps.DataSourceCount + "   记录　" + ps.PageSize + "/页";
        if (!ps.IsFirstPage)
        {
            // Previous and next links are set only when such a page exists. Each link carries only
            // iPage, so the reload has no falg and takes the empty-falg branch, which rebinds this
            // list at that page.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(nowpage) - 1) + "";
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + "1";
        if (!ps.IsLastPage)
        {
            // Query-string keys are matched without regard to case, so ipage is read back as
            // iPage.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(nowpage) + 1) + "";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + ps.PageCount;
        // Adds one entry per page, 1 through PageCount; with 45 rows that is three entries, each
        // valued by its page number.
        for (int i = 1; i < ps.PageCount + 1; i++)
        {
            iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return ps;
    }

    private PagedDataSource datalistbinds(DataTable dt)
    {
        // Mirrors datalistbind for the shop grid, reading iPages and filling Label3, Label4 and
        // the links and list whose names end in s.
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = dt.DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int nowpage;
        if (Request["iPages"] != null)
        {
            nowpage = Convert.ToInt32(Request["iPages"]);
        }
        else
        {
            if (Convert.ToInt32(Request["iPages"]) > ps.PageCount)
            {
                nowpage = ps.PageCount;
            }
            else
            {
                nowpage = 1;
            }
        }
        ps.CurrentPageIndex = nowpage - 1;
        Label3.Text = "当前：" + nowpage.ToString() + "/" + ps.PageCount + "页";
        Label4.Text = "共有   " + ps.DataSourceCount + "   记录　" + ps.PageSize + "/页";
        if (!ps.IsFirstPage)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + (Convert.ToInt32(nowpage) - 1) + "";
        }
        starts.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + "1";
        if (!ps.IsLastPage)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?ipages=" + (Convert.ToInt32(nowpage) + 1) + "";
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + ps.PageCount;
        for (int i = 1; i < ps.PageCount + 1; i++)
        {
            iPages.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return ps;
    }
    protected void sic(object sender, System.EventArgs e)
    {
        // Rebinds the level grid for the page picked in iPage; rows are loaded through SolsaLio_DB
        // into a table named tab2 instead of through Exc_sql.
        sql = "select * from YX_Store order by YX_Ordinal asc";
        DrabeTra.SolsaLio_DB list = new DrabeTra.SolsaLio_DB();
        DataSet ds = list.Db_ds(sql, "tab2");
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = ds.Tables["tab2"].DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int nowpage;
        if (iPage.SelectedValue != null)
        {
            nowpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            nowpage = 1;
        }
        ps.CurrentPageIndex = nowpage - 1;
        Label1.Text = "当前：" + nowpage.ToString() + "/" + ps.PageCount + "页";
        Label2.Text = "共有   " + ps.DataSourceCount + "   记录　" + ps.PageSize + "/页";
        if (!ps.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(nowpage) - 1) + "";
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + "1";
        if (!ps.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(nowpage) + 1) + "";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + ps.PageCount;
        // Page entries are added only on a first request; on a postback the drop-down keeps the
        // items it already has.
        if (!IsPostBack)
        {
            // This loop stops before PageCount, so it adds pages 1 through PageCount minus 1.
            for (int i = 1; i < ps.PageCount; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = ps;
        dg1.DataBind();
    }
    protected void sics(object sender, System.EventArgs e)
    {
        // Stat is read from the query string, so the filter chosen by the link stays in force on
        // postbacks; the cases match binds one for one.
        string Strs = Request["Stat"];
        switch (Strs)
        {
            case "load":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=0  order by YX_ShopID desc";
                break;
            case "unload":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopdjstart=1 order by YX_ShopID desc";
                break;
            case "ato":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=0 order by YX_ShopID desc";
                break;
            case "cal":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_shopms=1 order by YX_ShopID desc";
                break;
            case "old":
                sql = "select * from YX_Shop where YX_shopdj<>0 and yx_endtime<='" + System.DateTime.Now + "' order by YX_ShopID desc";
                break;
            default:
                sql = "select * from YX_Shop  where YX_shopdj<>0 order by YX_shopid desc";
                break;
        }
        DrabeTra.SolsaLio_DB list = new DrabeTra.SolsaLio_DB();
        // Loaded into a table named tab, then paged and linked the same way as in datalistbinds,
        // but with the page taken from iPages.
        DataSet ds = list.Db_ds(sql, "tab");
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = ds.Tables["tab"].DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int nowpage;
        if (iPages.SelectedValue != null)
        {
            nowpage = Convert.ToInt32(iPages.SelectedValue);
        }
        else
        {
            nowpage = 1;
        }
        ps.CurrentPageIndex = nowpage - 1;
        Label3.Text = "当前：" + nowpage.ToString() + "/" + ps.PageCount + "页";
        Label4.Text = "共有   " + ps.DataSourceCount + "   记录　" + ps.PageSize + "/页";
        if (!ps.IsFirstPage)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + (Convert.ToInt32(nowpage) - 1) + "";
        }
        starts.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + "1";
        if (!ps.IsLastPage)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?ipages=" + (Convert.ToInt32(nowpage) + 1) + "";
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + ps.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < ps.PageCount; i++)
            {
                iPages.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg2.DataSource = ps;
        dg2.DataBind();
    }
    //过滤函数
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Trims, cuts to maxlength, then drops double quotes, angle brackets and spaces, and
        // finally removes single quotes. Example: " a 'b' <c> " with maxlength 20 trims to "a 'b'
        // <c>", loses spaces and brackets to give "a'b'c", then becomes "abc". Null or empty input
        // returns an empty string.
        System.Text.StringBuilder ret = new System.Text.StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            // Cutting happens before characters are removed, so the result can be shorter than
            // maxlength.
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        ret.Append(""); break;
                    case '<':
                        ret.Append(""); break;
                    case '>':
                        ret.Append(""); break;
                    case ' ':
                        ret.Append(""); break;
                    default:
                        ret.Append(inputstring[i]); break;
                }
            }
            ret.Replace("'", "");
        }
        return ret.ToString();
    }
    //添加	
    protected void But_add_Click(object sender, System.EventArgs e)
    {
        // Clears values left from Page_Load's query-string read, so only form input is used.
        name = "";
        money = "";
        try
        {
            Exc_sql.Open();
            // The length passed is the trimmed text's own length, so no cutting happens and only
            // the character removal applies.
            name = ClearInputString(YX_Dl.Text.Trim().ToString(), YX_Dl.Text.Trim().ToString().Length);
            // Money is parsed to a double and back to text, so a non-numeric amount throws and the
            // catch shows the format message; the text is then placed unquoted in the insert.
            money = Convert.ToDouble(YX_Je.Text.Trim().ToString()).ToString();
            xuehao = Convert.ToInt32(Text_sx.Text.Trim().ToString());
            num = Convert.ToInt32(Text_num.Text.Trim().ToString());
            sql = "select YX_Ordinal from YX_Store where YX_Ordinal=" + xuehao + "";
            // A result of 0 is taken to mean no level uses this ordinal yet; any other result
            // refuses the add with the priority-exists message.
            if (Exc_sql.YX_Execint(sql) == 0)
            {
                sql = "insert into YX_Store(yx_name,yx_money,YX_Ordinal,YX_Num)values('" + name + "'," + money + "," + xuehao + "," + num + ")";
                Exc_sql.YX_ExecSql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("添加成功");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("店铺优先级已存在");
            }
        }
        catch (Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请注意各项格式");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void But_edit_Click(object sender, System.EventArgs e)
    {

        try
        {
            Exc_sql.Open();
            name = ClearInputString(Text_dls.Text.Trim().ToString(), Text_dls.Text.Trim().ToString().Length);
            money = Convert.ToDouble(Text_Jes.Text.Trim().ToString()).ToString();
            xuehao = Convert.ToInt32(Text_sxs.Text.Trim().ToString());
            num = Convert.ToInt32(Text_nums.Text.Trim().ToString());
            // id comes from the YX_MID query value read in Page_Load; a non-numeric id throws and
            // ends in the failure message.
            sql = "select YX_Ordinal from YX_Store where yx_id=" + int.Parse(id) + "";
            // If the ordinal is unchanged, the row is updated directly. Example: level 5 has
            // ordinal 3; saving with 3 updates at once, while saving with 4 first checks that no
            // level uses 4.
            if (Exc_sql.YX_Execint(sql) == xuehao)
            {
                sql = "update YX_Store set yx_name='" + name + "',yx_money=" + money + ",YX_Ordinal=" + xuehao + ",YX_Num=" + num + " where yx_id=" + id + "";
                Exc_sql.YX_ExecSql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("修改成功");
            }
            else
            {
                // A changed ordinal is accepted only when the lookup for it returns 0, the same
                // test as in But_add_Click.
                if (Exc_sql.YX_Execint("select YX_Ordinal from YX_Store where YX_Ordinal=" + xuehao + "") == 0)
                {
                    sql = "update YX_Store set yx_name='" + name + "',yx_money=" + money + ",YX_Ordinal=" + xuehao + ",YX_Num=" + num + " where yx_id=" + id + "";
                    Exc_sql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("修改成功");
                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("店铺优先级已存在");
                }
            }
        }
        catch (Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void But_del_Click(object sender, System.EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            // yx_id is the posted set of checked level ids, joined by commas when several boxes
            // share the name.
            string happy = HttpContext.Current.Request.Form["yx_id"];
            string[] ids = happy.Split(',');
            for (int i = 0; i < ids.Length; i++)
            {
                // Each id is parsed to an int and written back, so a non-numeric entry throws and
                // nothing is deleted; a missing field makes Split fail the same way. Example:
                // "3,7" becomes delete ... in(3,7).
                ids[i] = int.Parse(ids[i]).ToString();
            }
            sql = "delete from YX_Store where yx_id in(" + string.Join(",", ids) + ")";
            Exc_sql.YX_ExecSql(sql);
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功","?");
        }
        catch(Exception ex)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    protected void But_check_Click(object sender, System.EventArgs e)
    {
        // YX_CH holds the checked shop ids as a comma-separated list; with none checked, only a
        // prompt is shown.
        string check = HttpContext.Current.Request.Form["YX_CH"];
        if (check != "" && check != null)
        {
            string[] array = check.Split(',');
            // DropD_type picks the batch action: 0 approves, 1 renews or drops expired shops, 2
            // renews or drops by purchase mode.
            if (DropD_type.SelectedValue == "0")
            {
                try
                {
                    Exc_sql.Open();
                    // All statements for all shops run on one open connection; an exception stops
                    // the loop, leaves earlier shops' updates in place and shows the exception
                    // text.
                    for (int i = 0; i < array.Length; i++)
                    {
                        // A shop whose approval state reads "0" is passed over; any other result,
                        // including an empty one, goes on to the charge step.
                        if (Convert.ToString(Exc_sql.YX_GetObj("select YX_Shopdjstart from YX_Shop where yx_shopdj<>0 and yx_shopid=" + int.Parse(array[i]) + "")) != "0")
                        {
                            // dj and id are reset for each shop from its own row: its level id and
                            // its owner's user id.
                            sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + array[i] + "";
                            dj = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + array[i] + "";
                            id = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                            meony = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                            meonys = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            // A shop whose owner cannot pay is skipped without a message; the same
                            // price and balance rule as the single approval in Page_Load applies.
                            if (meonys >= meony)
                            {
                                sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                daynum = Exc_sql.YX_Execint(sql);
                                // Matches on user id, so all shops of the owner are approved and
                                // given the new end time, not only the checked one.
                                sql = "update YX_Shop set yx_shopdjstart=0,yx_endtime='" + System.DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                                sql = "update YX_UserInfo set yx_money =yx_money-" + meony + " where yx_userid=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception ex)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg(ex.ToString());
                }
                finally
                {
                    Exc_sql.Close();
                }

            }
            else if (DropD_type.SelectedValue == "1")
            {
                try
                {
                    Exc_sql.Open();
                    for (int i = 0; i < array.Length; i++)
                    {
                        // The lookup matches only a shop with a level whose end time has passed;
                        // renewal happens only when its yx_shopms value is "0".
                        if (Convert.ToString(Exc_sql.YX_GetObj("select yx_shopms from YX_Shop where yx_shopdj<>0 and yx_endtime<='" + System.DateTime.Now + "' and yx_shopid=" + int.Parse(array[i]) + "")) == "0")
                        {
                            sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + array[i] + "";
                            dj = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + array[i] + "";
                            id = Exc_sql.YX_GetObj(sql).ToString();
                            sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                            meony = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                            meonys = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                            if (meonys >= meony)
                            {
                                sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                daynum = Exc_sql.YX_Execint(sql);
                                // Renewal resets the end time to daynum days from now and charges
                                // the price, without touching the approval state.
                                sql = "update YX_Shop set yx_endtime='" + System.DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                                sql = "update YX_UserInfo set yx_money =yx_money-" + meony + " where yx_userid=" + id + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                        else
                        {
                            // Reached for a checked shop that is not both expired and in mode 0
                            // with a level, including one whose end time is still ahead; its level
                            // and day count go to 0, which drops it from every shop list.
                            sql = "update YX_Shop set YX_Shopdj=0,yx_daytime=0 where yx_shopid=" + array[i] + "";
                            Exc_sql.YX_ExecSql(sql);
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception ex)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg(ex.ToString());
                }
                finally
                {
                    Exc_sql.Close();
                }

            }
            else if (DropD_type.SelectedValue == "2")
            {
                try
                {
                    Exc_sql.Open();

                    for (int i = 0; i < array.Length; i++)
                    {
                        if (((object)Exc_sql.YX_GetObj("select yx_shopid from YX_Shop where YX_shopdj<>0 and yx_endtime<='" + System.DateTime.Now + "' and yx_shopid=" + int.Parse(array[i]) + ""))!="0")
                        {
                             // Mode "0" shops are renewed as in mode 1; any other mode has its
                             // level, day count and mode reset to 0.
                             if ( Exc_sql.YX_GetObj("select yx_shopms from YX_Shop where yx_shopdj<>0 and yx_shopid=" + array[i] + "").ToString()=="0")
                             {
                                sql = "select YX_Shopdj from YX_Shop where yx_shopid=" + array[i] + "";
                                dj = Exc_sql.YX_GetObj(sql).ToString();
                                sql = "select YX_SHOPUserID from YX_Shop where yx_shopid=" + array[i] + "";
                                id = Exc_sql.YX_GetObj(sql).ToString();
                                sql = "select yx_money from YX_Store where yx_id=" + dj + "";
                                meony = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                                sql = "select yx_money from YX_UserInfo where yx_userid=" + id + "";
                                meonys = Convert.ToDouble(Exc_sql.YX_GetObj(sql).ToString());
                                if (meonys >= meony)
                                {
                                    sql = "select yx_daytime from YX_Shop where YX_shopuserID=" + id + "";
                                    daynum = Exc_sql.YX_Execint(sql);
                                    sql = "update YX_Shop set yx_endtime='" + System.DateTime.Now.AddDays(daynum) + "' where YX_shopuserID=" + id + "";
                                    Exc_sql.YX_ExecSql(sql);
                                    sql = "update YX_UserInfo set yx_money =yx_money-" + meony + " where yx_userid=" + id + "";
                                    Exc_sql.YX_ExecSql(sql);
                                }
                             }
                             else
                             {
                                // Unlike mode 1, this reset also sets yx_shopms back to 0.
                                sql = "update YX_Shop set YX_Shopdj=0,yx_daytime=0,yx_shopms=0 where yx_shopid=" + array[i] + "";
                                Exc_sql.YX_ExecSql(sql);
                            }
                        }
                    }
                    DrabeTra.DrabeTra_fc.Show_Msg("自动筛选操作完成", "?falg=check");
                }
                catch (Exception ex)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg(ex.ToString());
                }
                finally
                {
                    Exc_sql.Close();
                }

            }
        }
        else
        {
            // Shown when no shop box was checked.
            DrabeTra.DrabeTra_fc.Show_Msg("请选择要操作的项");
        }
    }
}
