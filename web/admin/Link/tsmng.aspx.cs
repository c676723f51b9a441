/*
 * Shows rows of yx_ts in one of two paged DataGrids, picked by the type request value. "ts" or no
 * value puts rows with a product (yx_proid not 0) in dg2 on Panel2, and "jb" puts rows with
 * yx_proid 0 in dg1 on Panel1. Page loads, sic and the two search buttons each load a select
 * through SolsaLio_DB.Db_ds and page it twenty rows at a time, filling the page labels and the
 * prev/start/next/max links. Button2_Click applies bulk updates or deletes and redirects back, and
 * Page_Load also handles a single delete driven by the YX_FS and YX_MID query values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
public partial class Admin_Link_tsmng : System.Web.UI.Page
{
    /// <summary>
    /// Shared by the whole page; each query path opens it first and closes it afterwards, in a
    /// finally block where one is present.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string Flag = Request.QueryString["YX_FS"];
        string YX_MID = Request.QueryString["YX_MID"];
        string type = Request["type"];
        if (!IsPostBack)
        {
            // A type value other than "ts", "jb" or none changes no panel and binds no grid.
            if (type == "ts" || type==null)
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                bind(dg2);
            }
            else if (type == "jb")
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind(dg1);
            }
            // Checked only on a first load and after the grid has been bound; the redirect below
            // then reloads the page.
            if (Flag == "Del")
            {
                Exc_sql.Open();
                if (YX_MID == "0")
                {
                    DrabeTra_fc.Show_Msg("标题不能删除");
                }
                // Convert.ToInt16 turns a null YX_MID into 0 and throws on text that is not a
                // number or lies outside -32768..32767, so only a number reaches the statement.
                string Sql = "delete from yx_ts where yx_id=" + Convert.ToInt16(YX_MID);
                Exc_sql.YX_ExecSql(Sql);
                Exc_sql.Close();
                // The redirect carries no type, so the page comes back in the default "ts" view.
                Response.Redirect("tsmng.aspx");
            }
        }
    }
    /// <summary>
    /// Fills the given grid from the query that matches the current type, with paging state set by
    /// datalistbind.
    /// </summary>
    private void bind(DataGrid dg)
    {
        try
        {
            string sql="";
            Exc_sql.Open();
            // Reads type from the request again, so the query always follows the request even if
            // the grid passed in does not match it.
            if (Request["type"] == "ts" ||Request["type"]==null)
            {
                sql="select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 ";
            }
            else if (Request["type"] == "jb")
            {
                sql = "select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c where a.yx_userid=c.yx_userid and a.yx_proid=0";
            }
            SolsaLio_DB DBClass = new SolsaLio_DB();
            DataSet dst = DBClass.Db_ds(sql, "yxts");
            dg.DataSource = datalistbind(dst);
            dg.DataBind();
        }
        catch (Exception err)
        {
            // Any error from loading or binding is written into the page instead of failing the
            // request; the finally block still closes Exc_sql.
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Wraps the first table in a PagedDataSource of 20 rows and sets the labels, navigation links
    /// and page dropdown from the 1-based iPage request value.
    /// </summary>
    private PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource objPds = new PagedDataSource();
        try
        {
            // With no table in the DataSet the source stays unset and the exception is swallowed.
            objPds.DataSource = dst.Tables[0].DefaultView;
        }
        catch
        {
        }
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int OrderId;
        if (Request["iPage"] != null)
        {
            // For example, 45 rows with iPage=2 give CurrentPageIndex 1, PageCount 3 and a label
            // showing 2/3; a value that is not a number throws here.
            OrderId = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            OrderId = 1;
        }
        objPds.CurrentPageIndex = OrderId - 1;
        Label1.Text = "当前页：第" + OrderId + "/" + objPds.PageCount + "页";
        Label2.Text = "共有" + objPds.DataSourceCount + "条记录　" + objPds.PageSize + "/页";
        if (!objPds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + (Convert.ToInt32(OrderId) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=1";
        if (!objPds.IsLastPage)
        {
            // Request lookups ignore case, so the lowercase "ipage" in this link is still read
            // back as iPage.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&ipage=" + (Convert.ToInt32(OrderId) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + objPds.PageCount;
        // The dropdown keeps its items through view state on postbacks, so it is filled once, with
        // one item per page.
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return objPds;
    }
    //指定当前页
    protected void sic(Object sender, EventArgs e)
    {
        // Handles a page chosen in the iPage dropdown: it repeats the query for the current type
        // and pages it by the selected value instead of the query string.
        string sql = "";
        if (Request["type"] == "ts" || Request["type"] == null)
        {
            sql = "select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 ";
        }
        else if (Request["type"] == "jb")
        {
            sql = "select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c where a.yx_userid=c.yx_userid and a.yx_proid=0";
        }
        SolsaLio_DB DBClass = new SolsaLio_DB();
        DataSet dst = DBClass.Db_ds(sql, "yxts");
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dst.Tables[0].DefaultView;
        objPds.AllowPaging = true;
        objPds.PageSize = 20;
        int OrderId;
        if (iPage.SelectedValue != null)
        {
            OrderId = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            OrderId = 1;
        }
        objPds.CurrentPageIndex = OrderId - 1;
        Label1.Text = "当前页：第" + OrderId + "/" + objPds.PageCount + "页";
        Label2.Text = "共有" + objPds.DataSourceCount + "条记录　" + objPds.PageSize + "/页";
        if (!objPds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + (Convert.ToInt32(OrderId) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=1";
        if (!objPds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&ipage=" + (Convert.ToInt32(OrderId) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?type=" + Request["type"] + "&iPage=" + objPds.PageCount;
        // When sic runs from a postback, IsPostBack is true and this loop adds nothing.
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        // Panel visibility set on the first load survives postbacks, so it tells which grid is
        // showing.
        if (Panel1.Visible == true)
        {
            dg1.DataSource = objPds;
            dg1.DataBind();
        }else if (Panel2.Visible == true)
        {
            dg2.DataSource = objPds;
            dg2.DataBind();
        }
    }
    protected void dg1_ItemDataBound(Object sender, DataGridItemEventArgs e)
    {
        // Header, footer and pager items have ItemIndex -1 and get no row styling.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The attribute renders as name="value", so the key with its embedded '=' becomes
        // onMouseOver=this.style.backgroundColor="#EDEBEF" in the HTML, a script assignment.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    //处理状态
    public String procstat(int tszt)
    {
        // A status of 0 gives the in-progress text; any other value gives the red handled text.
        string strbz = "";
        if (tszt == 0)
        {
            strbz = "处理中...";
        }
        else
        {
            strbz = "<font color='red'>已处理</font>";
        }
        return strbz;
    }
    //表格操作
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Reads the comma-separated ids posted in YX_CH and applies the action chosen in
        // DropDownList1, to the listed rows or to every row.
        DrabeTra.YX_sql Exc_Sql = new DrabeTra.YX_sql();
        Exc_Sql.Open();
        string Cd = Request.Form["YX_CH"];
        if (!string.IsNullOrEmpty(Cd))
        {
            // Each piece is trimmed and parsed, and one that is not a number becomes 0; for
            // example "3, 7,x" becomes "3,7,0".
            Cd = string.Join(",", Array.ConvertAll<string, string>(Cd.Split(','), delegate(string id) { int n; int.TryParse(id.Trim(), out n); return n.ToString(); }));
        }
        String Sql = "";
        string Action = DropDownList1.SelectedValue;
        // Actions 0, 4 and 1 act only on listed ids, and actions 2 and 3 only when no id was
        // posted; any other pairing leaves Sql empty and nothing runs.
        if (!string.IsNullOrEmpty(Cd))
        {
            if (Action == "0")
            {
                Sql = "update yx_ts set yx_tszt=1,yx_tsjg='成功' where yx_id in ("+Cd +")";
            }
            if (Action == "4")
            {
                Sql = "update yx_ts set yx_tszt=1,yx_tsjg='失败' where yx_id in("+Cd+")";
            }
            if (Action == "1")
            {
                Sql = "delete from yx_ts where yx_id in(" + Cd + ")";
            }
          
        }
        else
        {
            
            if (Action == "2")
            {
                Sql = "delete from yx_ts ";
            }
            if (Action == "3")
            {
                Sql = "update yx_ts set yx_tszt=1,yx_tsjg='成功'";
            }
        }
        if (Sql != "") Exc_Sql.YX_ExecSql(Sql);
        Exc_Sql.Close();
        // Keeps the current type so the same grid is shown after the reload.
        Response.Redirect("tsmng.aspx?type=" + Request["type"]);
    }
    //投诉建议查询
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Adds one filter, chosen by sclass.Value, to the "jb" query and binds dg1; with empty
        // text, options 5 to 8 are not applied either.
        string sj_sql = "";
        if (sj.Text != "")
        {
            switch (sclass.Value)
            {
                case "1":
                    int id;
                    // Text that is not a number leaves id at 0.
                    int.TryParse(sj.Text, out id);
                    sj_sql = sj_sql + " and a.yx_id=" + id;
                    break;
                case "2":
                    sj_sql = sj_sql + " and yx_user like '%" + sj.Text.Replace("'", "''") + "%'";
                    break;
                case "3":
                    // tsuserid always returns at least "0", so the in list is never empty.
                    sj_sql = sj_sql + " and yx_tsuserid in (" + tsuserid(sj.Text) + ")";
                    break;
                case "4":
                    sj_sql = sj_sql + " and yx_tscontent like '%" + sj.Text.Replace("'", "''") + "%'";
                    break;
                case "5":
                    sj_sql = sj_sql + " and  yx_tszt <>0";
                    break;
                case "6":
                    sj_sql = sj_sql + " and yx_tszt=0";
                    break;
                case "7":
                    sj_sql = sj_sql + " and yx_tsjg='成功'";
                    break;
                case "8":
                    sj_sql = sj_sql + " and yx_tsjg='失败'";
                    break;
            }
        }
        try
        {
            string sql;
            Exc_sql.Open();
            sql ="select a.*,c.yx_user as username,(select yx_user from yx_userinfo a1 where a1.yx_userid=a.yx_tsuserid) as reusername from yx_ts a,yx_userinfo c where a.yx_userid=c.yx_userid and a.yx_proid=0" +sj_sql;
            SolsaLio_DB DBClass = new SolsaLio_DB();
            DataSet dst = DBClass.Db_ds(sql, "yxjb");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
    //根据用户名查询用户id
    protected string tsuserid(string var)
    {
        // Collects the yx_userid of each user whose yx_user contains the text, read through
        // Exc_sql.Re_dr, as a list for an in clause.
        string tsuserid="";
        string strsql = "select yx_userid from yx_userinfo where yx_user like '%" + var.Replace("'", "''") + "%'";
        SqlDataReader objDr = Exc_sql.Re_dr(strsql);
        while (objDr.Read())
        {
            // Ids 4 and 9 build "4,9,", and the trailing comma is cut below to give "4,9".
            tsuserid = tsuserid + objDr[0].ToString() + ",";
        }
        if (tsuserid.Length == 0)
        {
            // No match gives "0", which keeps "in (0)" valid.
            return "0";
        }
        return tsuserid.Substring(0,tsuserid.Length-1) ;
    }
    //服务投诉
    protected void Button5_Click(object sender, EventArgs e)
    {
        // Same filter building as Button4_Click, but for the product query bound to dg2, where
        // option 3 matches yx_productname instead of a user id list.
        string sj_sql = "";
        if (sj1.Text != "")
        {
            switch (sclass1.Value)
            {
                case "1":
                    int id;
                    int.TryParse(sj1.Text, out id);
                    sj_sql = sj_sql + " and a.yx_id=" + id;
                    break;
                case "2":
                    sj_sql = sj_sql + " and yx_user like '%" + sj1.Text.Replace("'", "''") + "%'";
                    break;
                case "3":
                    sj_sql = sj_sql + " and yx_productname like '%" + sj1.Text.Replace("'", "''") + "%'";
                    break;
                case "4":
                    sj_sql = sj_sql + " and yx_tscontent like '%" + sj1.Text.Replace("'", "''") + "%'";
                    break;
                case "5":
                    sj_sql = sj_sql + " and  yx_tszt <>0";
                    break;
                case "6":
                    sj_sql = sj_sql + " and yx_tszt=0";
                    break;
                case "7":
                    sj_sql = sj_sql + " and yx_tsjg='成功'";
                    break;
                case "8":
                    sj_sql = sj_sql + " and yx_tsjg='失败'";
                    break;
            }
        }
        try
        {
            string sql;
            Exc_sql.Open();
            sql = "select a.*,c.yx_user,yx_productname from yx_ts a,yx_userinfo c,yx_product d where a.yx_userid=c.yx_userid and a.yx_proid=d.yx_id and a.yx_proid<>0 " + sj_sql;
            SolsaLio_DB DBClass = new SolsaLio_DB();
            DataSet dst = DBClass.Db_ds(sql, "yxts");
            dg2.DataSource = datalistbind(dst);
            dg2.DataBind();
        }
        catch (Exception err)
        {
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }
}
