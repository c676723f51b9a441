/*
 * Shows the shop list from YX_Shop to an admin, and first carries out any action named in the
 * query string. Page_Load handles YX_FS: Login writes a user cookie and sends the user to the VIP
 * area, Del demotes the owner and deletes the shop, and Tj and Tag flip a shop's yx_shoptj or
 * yx_ShopFlag; Action=Ok marks a user as authenticated. Each YX_FS action except a Login that
 * finds no row redirects back here. Otherwise bind filters by Stat and keyword, pages 20 rows into
 * dg1, and builds the pager links and the page dropdown; sic rebuilds the same view on a postback.
 * Button2_Click applies one bulk change to the checked shops, and the public helpers turn column
 * values into the text that dg1's cells show.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using CHP.ProductPages;
public partial class Admin_YX_Shop_YX_AdminShop : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load, bind, UpdateStat and GetShopGrade. Each Page_Load action opens and
    /// closes it around its own statements, and bind closes it in a finally block.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    string sql = "";
    string keyword = "";
    string searchtype = "1";

    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        string Action = Request.QueryString["YX_FS"];
        string status = Request.QueryString["Flag"];
        string ID = Request.QueryString["YX_MID"];
        string act = Request.QueryString["Action"];
        string Tj = Request.QueryString["Tj"];
        string ShopflG = Request.QueryString["ShopFlag"];
        // Request[...] looks in the query string and then in posted form fields, so the search can
        // come from a pager link or from a form post. If neither carries searchtype it is null, no
        // search case matches, and no keyword filter is added.
        searchtype = Request["searchtype"];
        if (Request["keyword"] != null) keyword = Request["keyword"].ToString();
        //是否登录
        if (Action == "Login")
        {
            // The ID is converted to an integer before it goes into the SQL text. A missing ID
            // converts to 0, and a non-numeric one throws before any query runs.
            sql = "SELECT * FROM YX_UserInfo WHERE YX_Userid=" + Convert.ToInt32(ID);
            SqlDataReader sqlreader_login;
            sqlreader_login = Exc_sql.Re_dr(sql);
            if (sqlreader_login.Read())
            {
                HttpCookie cookie = new HttpCookie(ProductCMS.GetCookieName());
                int LoginNum = Convert.ToInt32(sqlreader_login["YX_LoginNum"]) + 1;
                string strDate = System.DateTime.Now.ToString();
                // The values are read by column position (0 id, 1 name, 2 rank) in YX_UserInfo's
                // column order. The name and rank are stored through ProductCMS.Encrypt, and the
                // id is stored as plain text.
                cookie.Values.Add("CH_username", ProductCMS.Encrypt(sqlreader_login[1].ToString()));
                cookie.Values.Add("CH_userid", sqlreader_login[0].ToString());
                cookie.Values.Add("CH_userrank", ProductCMS.Encrypt(sqlreader_login[2].ToString()));
                cookie.HttpOnly = false;
                DateTime Expires = System.DateTime.Now.AddDays(1);
                cookie.Expires = Expires;
                Response.AppendCookie(cookie);
                // Response.Redirect ends the response by default, so the reader is closed first.
                sqlreader_login.Close();
                Response.Redirect("~/vipuser/default_vip.aspx");
                Response.End();
            }
            // No matching user: the reader is closed and the page goes on to show the shop list.
            sqlreader_login.Close();
        }
        //删除
        if (Action == "Del")
        {
            Exc_sql.Open();
            //将会员身份改为1；
            sql = "update YX_userinfo set yx_userrank=1 where yx_userid=(select yx_shopuserid from yx_shop where yx_shopid="+Convert.ToInt16(ID)+")";
            Exc_sql.YX_ExecSql(sql);
            sql = "delete from YX_shop where YX_shopID=" + Convert.ToInt16(ID);
            Exc_sql.YX_ExecSql(sql);

            Exc_sql.Close();
            Response.Redirect("YX_AdminShop.aspx");
            Response.End();
        }
        if (Action == "Tj")
        {
            Exc_sql.Open();
            // Tj carries the shop's current value and the update flips it: Tj=1 gives 0, while 0
            // or a missing Tj gives 1.
            if (Tj=="1")
            {
                sql = "update YX_Shop set yx_shoptj=0 where yx_shopid=" + Convert.ToInt16(ID);
            }
            else
            {
                sql = "update YX_Shop set yx_shoptj=1 where yx_shopid=" + Convert.ToInt16(ID);
            }
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            Response.Redirect("YX_AdminShop.aspx");
            Response.End();
        }
        if (Action == "Tag")
        {
            Exc_sql.Open();
            // Same flip as Tj, on yx_ShopFlag: ShopFlag=1 gives 0, any other value gives 1.
            if (ShopflG=="1")
            {
                sql = "update YX_Shop set yx_ShopFlag=0 where yx_shopid=" + Convert.ToInt16(ID);
            }
            else
            {
                sql = "update YX_Shop set yx_ShopFlag=1 where yx_shopid=" + Convert.ToInt16(ID);
            }
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            Response.Redirect("YX_AdminShop.aspx");
            Response.End();
        }
        // Action=Ok comes from the link GetSringStat builds for a pending rank-2 user.
        // UpdateStat's result is ignored, and the list is bound either way.
        if (act == "Ok") UpdateStat(Convert.ToInt32(Request.QueryString["UserId"]));
        bind();
    }
    /// <summary>
    /// 实名验证
    /// </summary>
    /// <param name="ID"></param>
    private void SH(int ID)
    {
        // Sets YX_SHE to 0 for the user. It uses a local connection object, not the shared field,
        // and then reloads the page.
        string sql = "update YX_UserInfo set YX_SHE=0 where YX_UserID=" + ID;
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        Response.Redirect("YX_AdminShop.aspx");
    }
    /// <summary>
    /// 冻结
    /// </summary>
    /// <param name="ID"></param>
    private void DJ(int ID)
    {
        // Sets YX_DJ to 1 for the user through a local connection object, then reloads the page.
        string sql = "update YX_UserInfo set YX_DJ=1 where YX_UserID=" + ID;
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        Response.Redirect("YX_AdminShop.aspx");
    }
    /// <summary>
    /// 绑定数据库
    /// </summary>
    private void bind()
    {//调用绑定函数
        try
        {
            string strSQL = "";
            string sqlKey = "";
            Exc_sql.Open();
            // "reging" lists shops with yx_shoptj=0, "regOk" those with yx_shoptj=1, and any other
            // value lists all. Every case leaves out shops whose name is an empty string.
            switch (Request["Stat"])
            {
                case "reging":
                    strSQL = "select * from YX_Shop where YX_shoptj=0 and yx_shopname<>''";
                    break;
                case "regOk":
                    strSQL = "select * from YX_Shop where YX_shoptj=1 and yx_shopname<>''";
                    break;
                default:
                    strSQL = "select * from YX_Shop where yx_shopname<>''";
                    break;
            }

            if (keyword != "")
            {
                switch (searchtype)
                {
                    case "1":
                        // Search type 1 needs a numeric keyword. A non-numeric one throws
                        // FormatException, and the catch below writes the message in place of the
                        // list. In the like searches, quotes are doubled, so O'Neil becomes
                        // 'O''Neil'.
                        sqlKey = " and yx_shopid=" + Convert.ToInt32(keyword) + "";
                        break;
                    case "2":
                        sqlKey = " and yx_shopuser like '%" + keyword.Replace("'", "''") + "%'";
                        break;
                    case "3":
                        sqlKey = " and yx_shopname like '%" + keyword.Replace("'", "''") + "%'";
                        break;
                }
            }
            // Example: Stat=regOk, searchtype=3, keyword ab gives: select * from YX_Shop where
            // YX_shoptj=1 and yx_shopname<>'' and yx_shopname like '%ab%' order by YX_shopid desc.
            strSQL = strSQL + sqlKey + " order by YX_shopid desc";
            DrabeTra.SolsaLio_DB DB = new DrabeTra.SolsaLio_DB();
            DataSet dst = DB.Db_ds(strSQL, "YX_Shop");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Pages the first table of the result 20 rows at a time and sets the page labels, the four
    /// pager links and the page dropdown. Every link carries Stat and the search so the next
    /// request rebuilds the same filtered list.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
            CurPage = Convert.ToInt32(Request["iPage"]);  //已经打开页
        else
            CurPage = 1;//第一次打开此页
        // The page number is 1-based and the index is 0-based. With 45 rows PageCount is 3, and
        // iPage=2 shows rows 21 to 40.
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)  //ispage为真，页数为第一页。
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"] + SearchQuery();
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + Request["Stat"] + SearchQuery();
        if (!pds.IsLastPage)
        {
            // This link uses "ipage" in lower case. Query-string lookups ignore case, so
            // Request["iPage"] still reads it.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"] + SearchQuery();
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount.ToString() + "&Stat=" + Request["Stat"] + SearchQuery();
        // View state keeps the dropdown items across postbacks, so they are added only on the
        // first request and not added again each time.
        if (!IsPostBack)
        {
            int i;
            for (i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return pds;
    }
    // The search the list shows, for its pager links.
    private string SearchQuery()
    {
        // The values are URL-encoded so that a keyword holding spaces or & stays one parameter in
        // the pager links.
        return "&keyword=" + Server.UrlEncode(keyword) + "&searchtype=" + Server.UrlEncode(searchtype);
    }
    /// <summary>
    /// Rebuilds the list on a postback. Unlike bind, a non-numeric keyword for search type 1
    /// becomes id 0 instead of throwing. The DataTable name "loginfo" has no effect, because only
    /// Tables[0] is read.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string strSQL = "";
        string sqlKey = "";
        if (keyword != "")
        {
            switch (searchtype)
            {
                case "1":
                    int keyId;
                    sqlKey = " and yx_shopid=" + (int.TryParse(keyword, out keyId) ? keyId : 0);
                    break;
                case "2":
                    sqlKey = " and yx_shopuser like '%" + keyword.Replace("'", "''") + "%'";
                    break;
                case "3":
                    sqlKey = " and yx_shopname like '%" + keyword.Replace("'", "''") + "%'";
                    break;
            }
        }
        switch (Request["Stat"])
        {
            case "reging":
                strSQL = "select * from YX_Shop where YX_shoptj=0 and yx_shopname<>''" + sqlKey + " order by YX_ShopID desc";
                break;
            case "regOk":
                strSQL = "select * from YX_Shop where YX_shoptj=1 and yx_shopname<>''" + sqlKey + " order by YX_ShopID desc";
                break;
            default:
                strSQL = "select * from YX_Shop where yx_shopname<>''" + sqlKey + " order by YX_shopid desc";
                break;
        }

        DrabeTra.SolsaLio_DB DB = new DrabeTra.SolsaLio_DB();
        DataSet ds = DB.Db_ds(strSQL, "loginfo");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int CurPage;
        // Paging on a postback takes the page from the dropdown rather than the query string. The
        // keyword filter is applied as in bind.
        if (iPage.SelectedValue != null)
            CurPage = Convert.ToInt32(iPage.SelectedValue);  //已经打开页
        else
            CurPage = 1;//第一次打开此页
        pds.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有" + pds.DataSourceCount + "条记录　" + pds.PageSize + "/页";
        if (!pds.IsFirstPage)  //ispage为真，页数为第一页。
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"] + SearchQuery();
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + Request["Stat"] + SearchQuery();
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"] + SearchQuery();
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount.ToString() + "&Stat=" + Request["Stat"] + SearchQuery();
        if (!IsPostBack)
        {
            int i;
            for (i = 1; i < pds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

            }
        }
        dg1.DataSource = pds;
        dg1.DataBind();
    }
    /// <summary>
    /// 订单状态
    /// </summary>
    /// <param name="bs"></param>
    /// <returns></returns>
    public string Ret_stat(int bs, String str)
    {
        string str_msg = "";
        // Only 1 shows the red tick; any other value shows the grey cross.
        if (bs == 1)
            str_msg = "<span style='color:red'>√</span>";
        else
            str_msg = "<span style='color:#cccccc'>×</span>";
        return str_msg;
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer rows have ItemIndex -1 and keep their own colours.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        ////光棒经过
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");

        //光棒过去去掉
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        // YX_CH holds the values of the checked boxes, joined by commas.
        string HID = Request.Form["YX_CH"];
        string bi_sql = "";
        string Stat = DropDownList1.SelectedValue;
        if (HID != "" && HID != null)
        {
            // Only a comma-separated list of integers such as "3, 7,12" is kept. Anything else
            // becomes "0", so the IN list holds only numbers.
            if (!Regex.IsMatch(HID, @"^\s*\d+(\s*,\s*\d+)*\s*$")) HID = "0";
            Response.Write("ddd");
            // Stat 0 and 1 set yx_ShopFlag to 1 and 0; Stat 4 and 5 set yx_shoptj to 0 and 1, only
            // for the checked shops.
            if (Stat == "0")
            {
                bi_sql = "update YX_shop set YX_SHOPflag=1 where YX_ShopID in (" + HID + ")";
            }
            if (Stat == "1")
            {
                bi_sql = "update YX_shop set YX_SHOPflag=0 where YX_ShopID in (" + HID + ")";
            }
            if (Stat == "4")
            {
                bi_sql = "update YX_shop set YX_SHoptj=0 where YX_ShopID in (" + HID + ")";
            }
            if (Stat == "5")
            {
                bi_sql = "update YX_shop set YX_SHoptj=1 where YX_ShopID in (" + HID + ")";
            }
        }
        else
        {
            // With nothing checked, Stat 3 and 2 set yx_ShopFlag to 1 or 0 on every shop. Any
            // other combination leaves bi_sql empty.
            if (Stat == "3")
            {
                bi_sql = "update YX_shop set YX_SHOPflag=1";
            }
            if (Stat == "2")
            {
                bi_sql = "update YX_shop set YX_SHOPflag=0";
            }
        }
        Exc_sql.YX_ExecSql(bi_sql);
        Exc_sql.Close();
        Response.Redirect("YX_AdminShop.aspx");
    }
    public string SelRank(int id)
    {
        string str = "";
        // Only 1 reads as recommended; every other value reads as not recommended.
        if (id == 1)
        {
            str = "推荐";
        }
        else
        {
            str = "未推荐";
        }
        return str;
    }

    public string GetSringStat(object sta, int id, object userrank)
    {
        string strmsg = "";
        // Only rank-2 users get any text: sta 1 shows as opened, and sta 0 shows a pending link to
        // ?Action=Ok&UserId=id, which Page_Load passes to UpdateStat. Any other combination
        // returns an empty string.
        if (Convert.ToInt32(sta) == 1 && (Convert.ToInt32(userrank) == 2))
        {
            strmsg = "<span style='color:red'>开通</span>";
        }
        if (Convert.ToInt32(sta) == 0 && (Convert.ToInt32(userrank) == 2))
        {
            strmsg = "<a href=?Action=Ok&UserId=" + id + "><span style='color:#CCCCCC'>申请中</span></a>";
        }
        return strmsg;
    }
    /// <summary>
    /// 修改状态
    /// </summary>
    /// <returns></returns>
    public Int32 UpdateStat(Int32 Userid)
    {
        // Returns 1 when Executesql completes and 0 when it throws. Either way the shared
        // connection is closed in the finally block.
        int i = 0;
        string str = "Update YX_UserInfo set YX_Authentication=1 where YX_UserID=" + Userid;
        try
        {
            Exc_sql.Executesql(str);
            i = 1;
        }
        catch (Exception)
        {
            i = 0;
        }
        finally
        {
            Exc_sql.Close();
        }
        return i;
    }
    /// <summary>
    /// 显示等级
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public string GetShopGrade(int grade)
    {
        Hashtable h = Hashtable.Synchronized(new Hashtable());
        // The grade names are kept under "shopgrade" and read again when a grade is not among them.
        if (Cache.Get("shopgrade") == null || !((Hashtable)Cache.Get("shopgrade")).ContainsKey(grade))
        {
            // On reload the whole YX_Store table is read into a new table, which replaces the
            // cached entry.
            string sql_grade = "Select YX_ID,YX_Name from YX_Store";
            SqlDataReader sql_readresults = Exc_sql.Re_dr(sql_grade);
            while (sql_readresults.Read())
            {
                h.Add(sql_readresults["YX_ID"], sql_readresults["YX_Name"]);
            }
            sql_readresults.Close();
            Cache.Insert("shopgrade", h);
        }
        h = (Hashtable)Cache.Get("shopgrade");
        return h[grade].ToString();
    }
}
