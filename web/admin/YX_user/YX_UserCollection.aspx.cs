/*
 * Lists YX_Collection rows in a 20-row paged grid and deletes them one at a time or in bulk for an
 * admin page. On the first request, Page_Load either deletes the row named by YX_MID when YX_FS is
 * Del and redirects, or calls bind; postbacks skip both. bind and datalistbind page the query
 * using the iPage query value. sic repeats the same query and paging for the page picked in the
 * iPage drop-down. Button2_Click deletes every checked id that SafeIdList accepts, then reloads
 * the list.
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
public partial class Admin_YX_user_YX_UserCollection : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();    
    protected void Page_Load(object sender, EventArgs e)
    {
      
        string k1 = Request.QueryString["YX_FS"];
        string YX_MID = Request.QueryString["YX_MID"];
       
        string sqlstr = "";
       
       
         
        // Postbacks do nothing here, so rebinding is left to sic or to the redirect in
        // Button2_Click.
        if (!IsPostBack)
        {
            if (k1 == "Del")
            {
                Exc_sql.Open();
                // A missing YX_MID becomes 0 through Convert.ToInt16, and non-numeric or
                // out-of-range text throws before any SQL runs.
                sqlstr = "delete from YX_Collection where YX_ID=" + Convert.ToInt16(YX_MID);
                Exc_sql.YX_ExecSql(sqlstr);
                Exc_sql.Close();
                Response.Redirect("YX_UserCollection.aspx");
            }
            else
            {
                bind();
            }
        }
    }
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string sql = "select * from YX_Collection order by YX_ID desc";
            SolsaLio_DB CHP_DB = new SolsaLio_DB();
            DataSet ds = CHP_DB.Db_ds(sql, "YX_Prodect");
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
        // The URL page is 1-based and the index is 0-based; iPage=3 with 45 rows gives index 2,
        // the last page, holding rows 41 to 45.
        pgds.CurrentPageIndex = CurPage - 1;
        this.Label1.Text = "当前页：第" + CurPage.ToString() + "/" + pgds.PageCount + "页";
        this.Label2.Text = "共有" + pgds.DataSourceCount + "条记录　" + pgds.PageSize + "/页";
        // These links carry only iPage, because this list has a single fixed order.
        if (!pgds.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1);

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        // Request lookups ignore case, so the ipage key is read back as iPage.
        if (!pgds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1);

        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pgds.PageCount;


        
        // Items are added only on the first request, since on later requests they are restored
        // from view state and would otherwise appear twice.
        if (!IsPostBack)
            for (int i = 1; i < pgds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

        return pgds;
    }
    protected void sic(object sender, System.EventArgs e)
    {
        string sql = "select * from YX_Collection order by YX_ID desc";
        SolsaLio_DB CHP_DB = new SolsaLio_DB();
        DataSet ds = CHP_DB.Db_ds(sql, "loginfo");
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
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1);

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        if (!pgds.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1);

        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pgds.PageCount;


        
        // sic only runs on a postback, so this fill loop does not run here.
        if (!IsPostBack)
            for (int i = 1; i < pgds.PageCount + 1; i++)
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

        dg1.DataSource = pgds;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1 and are left unstyled.
        if (e.Item.ItemIndex == -1) return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");  
        e.Item.Attributes.Add("style","cursor:hand");
        // The attribute name carries the handler's left side, so the rendered markup becomes
        // onMouseOver=this.style.backgroundColor="#EDEBEF".
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Returns a red √ span when bs is 1 and a grey × span for any other value, as HTML markup for
    /// the grid.
    /// </summary>
    public string Ret_stat(int bs, string str)
    {
        string YX_Ren = "";
        if (bs == 1)
        {
            YX_Ren = "<span style='color:red'>√</span>";
        }
        else
        {
            YX_Ren = "<span style='color:#cccccc'>×</span>";
        }

        return YX_Ren;
    
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        string strs = Request.Form["YX_CH"];
        string sql = "";

        string ids = SafeIdList(strs);
        sql = "delete from YX_Collection where YX_ID in (" + ids + ")";
        
        // The SQL text is built first but runs only when at least one id survived, so an empty IN
        // () list is never executed.
        if (ids.Length > 0)
            Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        Response.Redirect("YX_UserCollection.aspx");

    }
    /// <summary>
    /// Keeps only the comma-separated parts that parse as integers, trimmed and rejoined; "12,,abc,
    /// 5" gives "12,5", and null gives an empty string.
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
