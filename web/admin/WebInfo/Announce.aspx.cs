/*
 * Lists, adds, edits, shows or hides, and deletes YX_WebHelp rows whose YX_TypeID is 2. Page_Load
 * reads YX_FS on the first request. Edit and Add switch which of three panels shows; XS, YC and
 * Del change the row given by YX_MID and redirect back; no YX_FS shows the list. The list runs
 * through bind and datalistbind, which page 20 rows from the iPage query value, while sic rebuilds
 * it from the drop-down. The buttons insert, update or delete rows, each opening the shared
 * Exc_sql connection first and closing it after.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class Admin_WebInfo_Announce : System.Web.UI.Page {
    /// <summary>
    /// Helper shared by every step of one request: it is opened before and closed after each query,
    /// and its con field backs the parameterised commands in Button1_Click and Button3_Click1.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();

    protected void Page_Load(object sender, System.EventArgs e) {
        // YX_FS chooses the action and YX_MID names the row it acts on.
        string Fcfs2 = Request.QueryString["YX_FS"];
        string fcID2 = Request.QueryString["YX_MID"];
        string YX_update_sql = "";
        // Only the first request picks a panel; on postbacks the panels keep the visibility saved
        // in view state, so each button runs against the form that the first request showed.
        if (!IsPostBack) {

            // A missing YX_FS is null, which passes this test but matches none of the named
            // actions; an empty YX_FS= skips both this block and the null branch, so no panel
            // changes and no list is bound.
            if (Fcfs2 != "") {
                if (Fcfs2 == "Edit") {
                    Panel2.Visible = false;
                    Panel1.Visible = false;
                    Panel3.Visible = true;

                    Exc_sql.Open();
                    // Convert.ToInt16 throws FormatException for non-numeric text and
                    // OverflowException for ids above 32767, before any query runs.
                    SqlDataReader UYX_dr = Exc_sql.Re_dr(Convert.ToInt16(fcID2), "YX_WebHelp");
                    if (UYX_dr.Read()) {

                        // Fills the Panel3 form that Button3_Click1 later writes back; if no row
                        // matches, the fields keep their rendered values.
                        content2.Value = UYX_dr["YX_TitleContent"].ToString();
                        TextBox1.Text = UYX_dr["YX_TitleHelp"].ToString();
                        TextBox3.Text = UYX_dr["YX_Write_Prson"].ToString();


                    }
                    UYX_dr.Close(); Exc_sql.Close();
                }
                if (Fcfs2 == "XS") {
                    Exc_sql.Open();
                    // XS stores 1 and YC stores 0; in the list, Ret_stat draws 1 as a red tick and
                    // any other value as a grey cross.
                    YX_update_sql = "Update YX_WebHelp set YX_Disply=1 where YX_ID=" + Convert.ToInt16(fcID2);
                    Exc_sql.YX_ExecSql(YX_update_sql);
                    Exc_sql.Close();

                    // Redirecting to the bare page ends the response, so the later action tests
                    // never run, and a browser reload shows the list instead of repeating the
                    // update.
                    Response.Redirect("Announce.aspx");

                }
                if (Fcfs2 == "YC") {
                    Exc_sql.Open();
                    YX_update_sql = "Update YX_WebHelp set YX_Disply=0 where YX_ID=" + Convert.ToInt16(fcID2);
                    Exc_sql.YX_ExecSql(YX_update_sql);
                    Exc_sql.Close();

                    Response.Redirect("Announce.aspx");

                }
                if (Fcfs2 == "Del") {
                    Exc_sql.Open();
                    YX_update_sql = "delete from YX_WebHelp where YX_ID=" + Convert.ToInt16(fcID2);
                    Exc_sql.YX_ExecSql(YX_update_sql);
                    Exc_sql.Close();

                    Response.Redirect("Announce.aspx");

                }
                if (Fcfs2 == "Add") {
                    Panel2.Visible = true;
                    Panel1.Visible = false;
                    Panel3.Visible = false;

                    // Fills the author field with the decrypted yx_admin value of the adminlogin
                    // cookie; Button1_Click stores this text as YX_Write_Prson.
                    TextBox2.Text = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]);
                }
            }
            if (Fcfs2 == null) {
                Panel2.Visible = false;
                Panel1.Visible = true;
                Panel3.Visible = false;
                bind();
            }
        }
    }
    /// <summary>
    /// Selects all type-2 rows, newest first by YX_ID, loads them into a DataSet through
    /// SolsaLio_DB and binds the paged view to dg1; an exception's message is written into the
    /// page, and finally still closes Exc_sql.
    /// </summary>
    private void bind() {
        try {
            Exc_sql.Open();
            string sql = "select * from YX_WebHelp where YX_TypeID=2 order by YX_ID desc";
            SolsaLio_DB DB = new SolsaLio_DB();
            DataSet ds = DB.Db_ds(sql, "YX_Prodect");//简单Sql语句去处理
            this.dg1.DataSource = this.datalistbind(ds);
            this.dg1.DataBind();
        } catch (Exception e) {
            Response.Write(e.Message);
        } finally {
            Exc_sql.Close();
        }
    }
    //获取分页列表
    private PagedDataSource datalistbind(DataSet dst) {
        // Wraps the first table in a 20-row PagedDataSource. iPage is 1-based, so it is reduced by
        // one for CurrentPageIndex. Example: with 45 rows, PageCount is 3, and iPage=3 gives index
        // 2, showing rows 41–45 and setting Label1 to 第3/3页.
        PagedDataSource page = new PagedDataSource();
        page.DataSource = dst.Tables[0].DefaultView;
        page.AllowPaging = true;
        page.PageSize = 20;
        int iPageCurrent;
        if (Request["iPage"] != null) {
            iPageCurrent = Convert.ToInt32(Request["iPage"]);
        } else {
            iPageCurrent = 1;
        }
        page.CurrentPageIndex = iPageCurrent - 1;
        Label1.Text = "当前页：第" + iPageCurrent.ToString() + "/" + page.PageCount + "页";
        Label2.Text = "共有" + page.DataSourceCount + "条记录　" + page.PageSize + "/页";
        // prev and next are set only when a page exists in that direction; otherwise they keep
        // whatever URL they already had.
        if (!page.IsFirstPage) {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageCurrent) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!page.IsLastPage) {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageCurrent) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount;
        // Page items 1..PageCount (text "n页", value n) are added only on the first request; on
        // later postbacks they come back from view state, so they are not added twice.
        if (!IsPostBack) {
            for (int i = 1; i < page.PageCount + 1; i++) {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return page;
    }
    //绑定在下拉列表中跳转
    protected void sic(object sender, EventArgs e) {
        // Builds the same 20-row view as bind and datalistbind, but takes the page number from the
        // iPage drop-down rather than the query string. As a control event it runs on a postback,
        // so the item loop below adds nothing.
        string sql = "select * from YX_WebHelp where YX_TypeID=2 order by YX_ID desc";
        SolsaLio_DB DB = new SolsaLio_DB();
        DataSet ds = DB.Db_ds(sql, "loginfo");//简单Sql语句去处理
        PagedDataSource page = new PagedDataSource();
        page.DataSource = ds.Tables[0].DefaultView;
        page.AllowPaging = true;
        page.PageSize = 20;
        int iPageCurrent;
        if (iPage.SelectedValue != null) {
            iPageCurrent = Convert.ToInt32(iPage.SelectedValue);
        } else {
            iPageCurrent = 1;
        }
        page.CurrentPageIndex = iPageCurrent - 1;
        Label1.Text = "当前页：第" + iPageCurrent.ToString() + "/" + page.PageCount + "页";
        Label2.Text = "共有" + page.DataSourceCount + "条记录　" + page.PageSize + "/页";
        if (!page.IsFirstPage) {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageCurrent) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!page.IsLastPage) {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageCurrent) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount;
        if (!IsPostBack) {
            for (int i = 1; i < page.PageCount + 1; i++) {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        this.dg1.DataSource = page;
        this.dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e) {
        // Header and footer rows have ItemIndex -1 and get no styling.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // Attributes render as name="value", so this key and value together produce
        // onMouseOver=this.style.backgroundColor="#EDEBEF", which the browser reads as an inline
        // handler.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Returns a red tick for 1 and a grey cross for any other value.
    /// </summary>
    public string Ret_stat(int bs, string str) {
        string bz = "";
        if (bs == 1) {
            bz = "<span style='color:red'>√</span>";
        } else {
            bz = "<span style='color:#cccccc'>×</span>";
        }
        return bz;
    }
    protected void Button2_Click(object sender, EventArgs e) {
        Exc_sql.Open();
        // Checked boxes named YX_CH post their values comma-joined. Each piece is trimmed and
        // parsed as an int, and only parsed numbers are kept, so "3, 7,x" becomes "3,7".
        string idlist = Request.Form["YX_CH"];
        System.Collections.Generic.List<string> safeIds = new System.Collections.Generic.List<string>();
        foreach (string id in (idlist ?? "").Split(',')) {
            int n;
            if (int.TryParse(id.Trim(), out n)) safeIds.Add(n.ToString());
        }
        idlist = string.Join(",", safeIds.ToArray());
        string del_sql = "";
        del_sql = "delete from YX_WebHelp where YX_ID in (" + idlist + ")";
        Exc_sql.YX_ExecSql(del_sql);
        Exc_sql.Close();
        Response.Redirect("Announce.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e) {
        string YX_title = YX_fcname.Text.ToString();
        string YX_content = content1.Value.ToString();
        // The long date text follows the server culture and is stored in a 50-character field.
        string YX_addtime_siji = System.DateTime.Now.ToLongDateString();
        string YX_Write_Prson = TextBox2.Text;
        string sql = "insert into YX_WebHelp (YX_TypeID,YX_Disply,YX_TitleHelp,YX_TitleContent,YX_Addtime,YX_Write_Prson) values (@YX_TypeID,@YX_Disply,@YX_TitleHelp,@YX_TitleContent,@YX_Addtime,@YX_Write_Prson)";
        Exc_sql.Open();
        SqlCommand addDataInterface = new SqlCommand(sql, Exc_sql.con);
        // TypeID 2 puts the row in this page's list, and Disply 1 shows it with the red tick.
        addDataInterface.Parameters.Add(new SqlParameter("@YX_TypeID", SqlDbType.SmallInt));
        addDataInterface.Parameters["@YX_TypeID"].Value = 2;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_Disply", SqlDbType.SmallInt));
        addDataInterface.Parameters["@YX_Disply"].Value = 1;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_TitleHelp", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_TitleHelp"].Value = YX_title;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_TitleContent", SqlDbType.Text, 35000));
        addDataInterface.Parameters["@YX_TitleContent"].Value = YX_content;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_Addtime"].Value = YX_addtime_siji;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_Write_Prson", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_Write_Prson"].Value = YX_Write_Prson;

        addDataInterface.ExecuteNonQuery();
        Exc_sql.Close();
        // Unlike Redirect, the response carries on: the browser shows the alert, then the script
        // loads the list.
        Response.Write("<script>alert('操作成功！');location.href='Announce.aspx'</script>");

    }
    protected void Button3_Click1(object sender, EventArgs e) {
        string YX_title = TextBox1.Text.ToString();
        string YX_content = content2.Value.ToString();
        string YX_addtime_siji = System.DateTime.Now.ToLongDateString();

        string YX_Write_Prson = TextBox3.Text.ToString();

        // A postback keeps the query string of the Edit link, so YX_MID still names the row that
        // was loaded into the form.
        int YX_Type_ID = Convert.ToInt16(Request.QueryString["YX_MID"]);

        // Only the author, title, content and date change; YX_Disply and YX_TypeID are left as
        // they were.
        string sql_update = "update YX_WebHelp set YX_Write_Prson=@YX_Write_Prson,YX_TitleHelp=@YX_TitleHelp,YX_TitleContent=@YX_TitleContent,YX_Addtime=@YX_Addtime where YX_ID=" + YX_Type_ID;
        Exc_sql.Open();
        SqlCommand addDataInterface = new SqlCommand(sql_update, Exc_sql.con);
        addDataInterface.Parameters.Add(new SqlParameter("@YX_Write_Prson", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_Write_Prson"].Value = YX_Write_Prson;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_TitleHelp", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_TitleHelp"].Value = YX_title;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_TitleContent", SqlDbType.Text, 35000));
        addDataInterface.Parameters["@YX_TitleContent"].Value = YX_content;
        addDataInterface.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        addDataInterface.Parameters["@YX_Addtime"].Value = YX_addtime_siji;
        addDataInterface.ExecuteNonQuery();
        Exc_sql.Close();
        Response.Redirect("Announce.aspx");

    }
}
