/*
 * Lists, renames and deletes shop class rows from YX_shopclass for an admin page. Page_Load picks
 * a mode from the YX_FS query value: Del removes one row by YX_MID and redirects back, Edit hides
 * the list panel and fills TextBox1 and HiddenField1 from that row, and any other value binds the
 * paged grid and hides the edit panel. bind and sic both build a 20-row PagedDataSource over the
 * same query and set the pager labels and links. bind takes the page from the iPage query value
 * and sic takes it from the iPage drop-down. botton_Click saves the edited name, and Button2_Click
 * deletes the checked rows whose ids pass SafeIdList.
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
using System.Data.OleDb;
using DrabeTra;
using System.Text;

public partial class Admin_YX_Shop_YX_AdminClass : System.Web.UI.Page
{
    /// <summary>
    /// Shared by Page_Load, bind and botton_Click; SH and Button2_Click create their own local
    /// instance instead.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();  

    protected void Page_Load(object sender, EventArgs e)
    {
        // Application["http"] must be set, or ToString throws on the null value.
        this.Page.Title = Application["http"].ToString();
        string k1 = Request.QueryString["YX_FS"];
        string k2 = Request.QueryString["Flag"];
        string YX_MID = Request.QueryString["YX_MID"];
        string Action = Request.QueryString["Action"];
        string sqlstr = "";
        if (k1 == "Del")
        {
            Exc_sql.Open();
            sqlstr = "";
            
            // Convert.ToInt16 turns a missing YX_MID into 0 and throws on non-numeric text or
            // values outside -32768..32767, so only a short integer reaches the SQL text.
            sqlstr = "delete from YX_shopclass where YX_shopclassid=" + Convert.ToInt16(YX_MID);
            Exc_sql.YX_ExecSql(sqlstr);
            Exc_sql.Close();
            // The redirect drops YX_FS=Del from the URL, so reloading the list afterwards does not
            // ask for the delete again.
            Response.Redirect("YX_AdminClass.aspx");
            Response.End();
        }
        else if (k1 == "Edit")
        {
            Panel1.Visible = false;
            sqlstr = "";
            sqlstr = "select top 1 * from YX_shopclass where YX_shopclassid=" + Convert.ToInt16(YX_MID);
            SqlDataReader myReader = Exc_sql.Re_dr(sqlstr);
            // Column 0 is taken as the id and column 1 as the name; if no row matches, the text
            // box and hidden field keep their current values.
            if (myReader.Read())
            {
                TextBox1.Text = myReader[1].ToString();
                HiddenField1.Value = myReader[0].ToString();
            }
            myReader.Close();
            Exc_sql.Close();
        }
        else{
            // This branch also runs on postbacks, and Page_Load runs before event handlers, so on
            // a drop-down postback the grid is bound here first and then bound again by sic.
            bind();
            Panel2.Visible = false;
        }
    }
    private void SH(int ID)
    {
        string sql = "update YX_UserInfo set YX_SHE=0 where YX_UserID=" + ID;
        YX_sql Exc_sql = new YX_sql();
        Exc_sql.Open();
        Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        Response.Redirect("YX_AdminClass.aspx");
    }
    private void bind()
    {
        try
        {
            string sql = "";
            Exc_sql.Open();
            string order = Request.QueryString["order"];
            // With order=1, rows are grouped by YX_userid descending, and within each group the
            // newest class id comes first.
            if (order == "1")
            {
                sql = "select * from YX_shopclass order by YX_userid desc,YX_Shopclassid desc";
            }
            else
            { sql = "select * from YX_shopclass order by YX_Shopclassid desc"; }
            SolsaLio_DB CHP_DB = new SolsaLio_DB();
            DataSet ds = CHP_DB.Db_ds(sql, "YX_ShopTemplate");
            dg1.DataSource = datalistbind(ds);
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
    private PagedDataSource datalistbind(DataSet dst)
    {

        PagedDataSource pgds = new PagedDataSource();
        pgds.DataSource = dst.Tables[0].DefaultView;
        pgds.AllowPaging = true;
        pgds.PageSize = 20;
        int CurPage;
        if (Request["iPage"] != null)
        {
            CurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            CurPage = 1;
        }
        // The page number is 1-based in the URL but 0-based in PagedDataSource; for example
        // iPage=2 gives index 1, which with 45 rows shows rows 21 to 40 of 3 pages.
        pgds.CurrentPageIndex = CurPage - 1;
        // With 45 rows on page 2 the labels read 第2/3页 and 共有45条记录 20/页.
        this.Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pgds.PageCount + "页";
        this.Label2.Text = "共有" + pgds.DataSourceCount + "条记录　" + pgds.PageSize + "/页";
        // Prev and next are set only when such a page exists, while start and last are always set;
        // Stat and order are appended so the chosen sort carries over to the next page.
        if (!pgds.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1) + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + Request["Stat"] + "&order=" + Request["order"];

        // Request lookups ignore case, so the ipage key here is read back as iPage.
        if (!pgds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1) + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pgds.PageCount + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];


        

        // The drop-down is filled only on the first request; on postbacks its items are restored
        // from view state, and adding them again would create a second set.
        if (!IsPostBack)
            for (int i = 1; i < pgds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

        return pgds;
    }
    /// <summary>
    /// Handles the page drop-down. It takes the page from the selected item.
    /// </summary>
    protected void sic(object sender, System.EventArgs e)
    {
        string sql = "";
        // Uses the same query and order as bind, so a page number picked in the drop-down points
        // at the same rows the links would show.
        sql = "select * from YX_shopclass order by " + (Request.QueryString["order"] == "1" ? "YX_userid desc," : "") + "YX_Shopclassid desc";
        SolsaLio_DB CHP_DB = new SolsaLio_DB();
        DataSet ds = CHP_DB.Db_ds(sql, "YX_ShopTemplate");
        PagedDataSource pgds = new PagedDataSource();


        pgds.DataSource = ds.Tables[0].DefaultView;
        pgds.AllowPaging = true;
        pgds.PageSize = 20;
        int CurPage;
        if (iPage.SelectedValue != null)
        {
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            CurPage = 1;
        }
        pgds.CurrentPageIndex = CurPage - 1;
        this.Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pgds.PageCount + "页";
        this.Label2.Text = "共有" + pgds.DataSourceCount + "条记录　" + pgds.PageSize + "/页";
        if (!pgds.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1) + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1&Stat=" + Request["Stat"] + "&order=" + Request["order"];

        if (!pgds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1) + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pgds.PageCount + "&Stat=" + Request["Stat"] + "&order=" + Request["order"];


        

        // sic only runs on a postback, so this fill loop does not run here.
        if (!IsPostBack)
            for (int i = 1; i < pgds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

        dg1.DataSource = pgds;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header and footer items, which keep their own styling.
        if (e.Item.ItemIndex == -1) return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The attribute name holds the handler's left side, so it renders as
        // onMouseOver=this.style.backgroundColor="#DBE3FA", which the browser runs as a hover
        // colour change.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    public string SelRank(int id)
    {

        string YX_Ren = "";
        if (id == 1)
        {
            YX_Ren = "默认";
        }
        else
        {
            YX_Ren = "否";
        }
        return YX_Ren;

    }
    protected void botton_Click(object sender, EventArgs e)
    {
        string sql = "";
        string u = "";
        // The value is read from the posted form rather than TextBox1.Text: if the postback keeps
        // YX_FS=Edit, Page_Load's Edit branch refills TextBox1.Text from the database before this
        // handler runs.
        u = Request.Form["TextBox1"].ToString();

        // Single quotes are doubled so the name stays inside its SQL string literal;
        // Convert.ToInt32 throws if HiddenField1 is empty or not numeric.
        sql = "update YX_shopclass set YX_shopname='" + u.Replace("'", "''") + "' where YX_shopclassid=" + Convert.ToInt32(HiddenField1.Value) + "";
        Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        DrabeTra.DrabeTra_fc.Show_Msg("修改成功", "YX_AdminClass.aspx");

    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        YX_sql Exc_sql = new YX_sql();
        Exc_sql.Open();
        string strs = Request.Form["YX_CH"];
        string sql = "";

        string qingkong = DropDownList1.SelectedValue;
        // Only the checked values that parse as integers reach the IN list; if none do, nothing is
        // deleted.
        string ids = SafeIdList(strs);
        if (ids != "")
        {
            sql = "delete from YX_shopclass  where YX_ShopclassID in (" + ids + ")";
            Exc_sql.YX_ExecSql(sql);
        }
        Exc_sql.Close();
        Response.Redirect("YX_AdminClass.aspx");

    }
    /// <summary>
    /// Splits on commas, trims each part and keeps the parts int.TryParse accepts, joining them
    /// again without spaces; "3, x,7" gives "3,7", and null or no valid part gives an empty string.
    /// </summary>
    private static string SafeIdList(string ids)
    {
        StringBuilder sb = new StringBuilder();
        if (ids != null)
        {
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                {
                    if (sb.Length > 0) sb.Append(",");
                    sb.Append(id);
                }
            }
        }
        return sb.ToString();
    }
}
