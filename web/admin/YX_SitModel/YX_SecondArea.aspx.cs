/*
 * Lists shop accounts from yx_shop in grid dg1, twenty per page, and lets an admin switch their
 * yx_stat flag. Page_Load turns keyword and searchtype from the query string into a WHERE clause
 * in temp. When YX_FS is "edit", it toggles one shop, then calls bind on every request. bind runs
 * the query with keyword as @keyword and hands the rows to datalistbind, which sets the page
 * index, labels, navigation links and page list. sic rebuilds the grid from the page list over the
 * unfiltered table, and Button2_Click opens every ticked shop.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


using DrabeTra;


public partial class Admin_YX_SitModel_YX_SecondArea : System.Web.UI.Page
{
    #region 变量声明
    YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// The sql field is shared by Page_Load and Button2_Click; temp holds the WHERE clause appended
    /// to the list query and stays empty when no filter applies.
    /// </summary>
    string sql = "";
    string str = "";
    private string YX_FS = ""; //传值变量
    string keyword = "";
    string searchtype = "";
    string temp = "";
    int id = 0;
    int falg = 0;
    #endregion
    #region 页面初始化
    protected void Page_Load(object sender, System.EventArgs e)
    {
        YX_FS = Request["YX_FS"];
        // Convert.ToInt32 turns a missing value into 0, so an absent YX_MID or falg reads as 0,
        // while a non-numeric value throws.
        id = Convert.ToInt32(Request["YX_MID"]);
        falg = Convert.ToInt32(Request["falg"]);
        keyword = HttpUtility.UrlDecode(Request["keyword"]);
        searchtype = Request["searchtype"];
        // UrlDecode of a missing keyword yields null, which is not "", so the switch still runs;
        // without a searchtype no case matches and temp stays empty.
        if (keyword != "")
        {
            switch (searchtype)
            {
                case "1"://用户Id
                    // Cases 1 to 3 refer to @keyword, which bind adds as a command parameter
                    // rather than pasting the text into the query.
                    temp = " where yx_shopid=@keyword";
                    break;
                case "2"://用户名
                    temp = " where yx_shopuser like '%'+@keyword+'%'";
                    break;
                case "3"://用户姓名
                    temp = " where yx_shopname like '%'+@keyword+'%'";
                    break;
                case "4"://用户状态
                    // The status search does not use the parameter: "1" or the matching status
                    // word selects shops with yx_stat=1, and any other keyword selects all the
                    // rest.
                    if (keyword == "1" || keyword.Equals("开通"))
                    {
                        temp = " where yx_stat=1";
                    }
                    else
                    {
                        temp = " where yx_stat<>1";
                    }
                    break;
            }
        }

        if (!IsPostBack)
        {
            //##########################参数传值##################################
            if (YX_FS == "edit")
            {
                // falg carries the shop's current state, so 1 (open) writes 0 and any other value
                // writes 1.
                if (falg == 1)
                {
                    sql = "update YX_Shop set yx_stat=0 where yx_shopid=" + id + "";
                }
                else
                {
                    sql = "update YX_Shop set yx_stat=1 where yx_shopid=" + id + "";
                }
                Exc_sql.YX_ExecSql(sql);
                DrabeTra.DrabeTra_fc.Show_Msg("设置成功", "?");
            }
        }

        // This also runs on postbacks, so the list is rebuilt on each request; a failing query is
        // swallowed and leaves the grid unbound.
        try
        {
            bind("select yx_shopid,yx_shopuser,yx_shopname,yx_stat from yx_shop" + temp);
        }
        catch
        { }
    }

    #endregion

    //#########转变状态的函数#############
    public string setstat(int id)
    {
        // A status of 1 renders a red label, and any other value renders a silver one.
        if (id == 1)
        {
            str = "<font color=red>" + "开通" + "</font>";
        }
        else
        {
            str = "<font color=silver>" + "未开通" + "</font>";
        }
        return str;
    }
    #region 列表绑定

    public void bind(string sql)//绑定列表
    {
        dg1.Dispose();
        Exc_sql.Open();
        SqlDataAdapter a = new SqlDataAdapter(sql, Exc_sql.con);
        // @keyword is added even when temp does not reference it; a null keyword is sent as
        // DBNull.Value, which the provider expects for SQL NULL.
        a.SelectCommand.Parameters.AddWithValue("@keyword", (object)keyword ?? DBNull.Value);
        DataSet ds = new DataSet();
        a.Fill(ds);
        // An empty result skips binding, so datalistbind never runs and the page labels and links
        // are not set.
        if (ds.Tables[0].Rows.Count != 0)
        {
            dg1.DataSource = datalistbind(ds.Tables[0]);
            dg1.DataBind();
        }
        Exc_sql.Close();
    }

    private PagedDataSource datalistbind(DataTable dt)//数据绑定
    {
        PagedDataSource objPage = new PagedDataSource();
        objPage.DataSource = dt.DefaultView;
        objPage.AllowPaging = true;
        objPage.PageSize = 20;
        int a, i;
        if (Request["iPage"] != null)
        {
            a = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            // In this branch iPage is absent, so Convert.ToInt32 gives 0, which never exceeds
            // PageCount, and a always ends up as 1.
            if (Convert.ToInt32(Request["iPage"]) > objPage.PageCount)
            {
                a = objPage.PageCount;
            }
            else
            {
                a = 1;
            }
        }
        // Example: 45 rows give a PageCount of 3, so iPage=2 sets index 1, label "2/3", prev
        // "?iPage=1" and next "?ipage=3".
        objPage.CurrentPageIndex = a - 1;
        this.Label1.Text = "当前：" + a.ToString() + "/" + objPage.PageCount + "页";
        this.Label2.Text = "共有   " + objPage.DataSourceCount + "   记录　" + objPage.PageSize + "/页";
        if (objPage.IsFirstPage == false)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(a) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (objPage.IsLastPage == false)
        {
            // The lower-case "ipage" key is still found, because Request lookups ignore case.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(a) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount;
        // One list entry is added per page, from 1 through PageCount, appended to whatever items
        // the list already holds.
        for (i = 1; i < objPage.PageCount + 1; ++i)
        {
            iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return objPage;
    }
    protected void sic(object sender, System.EventArgs e)
    {
        string sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_stat from yx_shop";
        SolsaLio_DB db = new SolsaLio_DB();
        // The whole table is reloaded through SolsaLio_DB here, without the temp filter or
        // @keyword.
        DataSet tt = db.Db_ds(sql, "tab2");
        PagedDataSource objPage = new PagedDataSource();
        objPage.DataSource = tt.Tables["tab2"].DefaultView;
        objPage.AllowPaging = true;
        objPage.PageSize = 20;
        int a;
        if (iPage.SelectedValue != null)
        {
            a = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            a = 1;
        }
        objPage.CurrentPageIndex = a - 1;
        this.Label1.Text = "当前：" + a.ToString() + "/" + objPage.PageCount + "页";
        this.Label2.Text = "共有   " + objPage.DataSourceCount + "   记录　" + objPage.PageSize + "/页";
        if (objPage.IsFirstPage == false)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(a) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (objPage.IsLastPage == false)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(a) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount + "";
        if (!IsPostBack)
        {
            // Entries 1 to PageCount - 1 are added, and only on a first request.
            for (int i = 1; i < objPage.PageCount; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

            }
        }
        this.dg1.DataSource = objPage;
        this.dg1.DataBind();
    }
    #endregion
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Checkboxes sharing the name yx_id post as a single comma-separated string.
        string a = Request["yx_id"];
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        if (a != null)
        {
            foreach (string part in a.Split(','))
            {
                int value;
                // Only integer parts are kept, so "3, 7,x" becomes "3,7", and the IN list holds
                // nothing but numbers.
                if (int.TryParse(part.Trim(), out value))
                {
                    ids.Add(value.ToString());
                }
            }
        }
        sql = "update YX_Shop set yx_stat=1 where yx_shopid in(" + string.Join(",", ids.ToArray()) + ")";
        // The update is skipped when no valid id remains, since an empty IN () list is not valid
        // SQL.
        if (ids.Count > 0)
        {
            Exc_sql.YX_ExecSql(sql);
        }
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "?");
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
