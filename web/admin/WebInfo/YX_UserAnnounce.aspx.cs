/*
 * Manages YX_LY messages: it lists them by reply state, saves a new reply, edits a reply, and
 * deletes checked messages. The flag field, read from YX_FS, picks the filter: 0 lists all
 * messages, 1 lists those with YX_LyHF=0 and 2 those with YX_LyHF=1, each ordered by YX_LyTime.
 * Every paging link carries YX_FS, so the filter stays set from page to page. YX_LY=HF shows the
 * reply form in Panel3, YX_LY=Edit loads a saved reply into Panel2, and any other value shows the
 * list. Stat builds each row's link into those modes, and both save buttons set YX_LyHF to 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;//执行数据库

public partial  class Admin_WebInfo_YX_UserContent : System.Web.UI.Page {
    YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// Read when the page object is built. A missing YX_FS converts to 0, so the list shows all
    /// messages; values other than 0–2 match no case in bind or sic and leave the query empty.
    /// </summary>
    int flag = Convert.ToInt16(System.Web.HttpContext.Current.Request.QueryString["YX_FS"]);

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack) {
            string YX_Flag = "";
            string YXID = "";
            YXID = Request.QueryString["YX_MID"];
            YX_Flag = Request.QueryString["YX_LY"];
            if (YXID !=null)
            {
                DrabeTra.DrabeTra_fc.Check_num(YXID);
            }
            if (!IsPostBack) {

                // The list panel is the default; the HF and Edit branches below replace it.
                this.Panel1.Visible = true;
                this.Panel3.Visible = false;
                this.Panel2.Visible = false;
                if (YX_Flag == "HF") {
                    this.Panel1.Visible = false;
                    this.Panel3.Visible = true;
                    this.Panel2.Visible = false;
                    TextBox1.Text = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies["adminlogin"]["yx_admin"]);
                } else if (YX_Flag == "Edit") {
                    this.Panel1.Visible = false;
                    this.Panel3.Visible = false;
                    this.Panel2.Visible = true;
                    Exc_sql.Open();
                    string sql_select = "";
                    // YX_MID becomes an Int32 before it joins the query, so only a number reaches
                    // the SQL text; non-numeric text throws FormatException.
                    sql_select = "Select YX_HFContent,YX_LyXS,YX_HFProson from YX_LY where YX_ID=" + Convert.ToInt32(YXID);
                    SqlDataReader sql_dataread = Exc_sql.Re_dr(sql_select);
                    if (sql_dataread.Read()) {
                        this.TextBox3.Text = sql_dataread["YX_HFProson"].ToString();
                        this.TextBox4.Text = sql_dataread["YX_HFContent"].ToString();
                        // Ticks the box for 1 and clears it for 0; any other value leaves it as
                        // the markup set it.
                        if (Convert.ToInt16(sql_dataread["YX_LyXS"]) == 1) {
                            this.CheckBox2.Checked = true;

                        } else if (Convert.ToInt16(sql_dataread["YX_LyXS"]) == 0) {
                            this.CheckBox2.Checked = false;
                        }
                    }
                    sql_dataread.Close();
                    Exc_sql.Close();
                }else{
                    bind(flag);
                }
            }
        }
    }
    /// <summary>
    /// Picks the query from flag, then pages and binds the result like the other list pages; errors
    /// are written into the page, and finally still closes Exc_sql.
    /// </summary>
    private void bind(int flag) {
        try {
            string sql = "";
            Exc_sql.Open();
            switch (flag) {
                case 0:
                    sql = "select * from YX_LY order by YX_LyTime";
                    break;
                case 1:
                    sql = "select * from YX_LY where YX_LyHF=0 order by YX_LyTime";
                    break;
                case 2:
                    sql = "select * from YX_LY where YX_LyHF=1 order by YX_LyTime";
                    break;
            }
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
        // Same 20-row paging as sic, but the page comes from the iPage query value. Example: flag
        // 1 on page 2 of 3 sets prev to ?iPage=1&YX_FS=1 and next to ?ipage=3&YX_FS=1.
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
        if (!page.IsFirstPage) {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageCurrent) - 1) + "&YX_FS=" + flag;
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&YX_FS=" + flag;
        if (!page.IsLastPage) {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageCurrent) + 1) + "&YX_FS=" + flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount + "&YX_FS=" + flag;
        if (!IsPostBack) {
            for (int i = 1; i < page.PageCount + 1; i++) {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return page;
    }
    //绑定在下拉列表中跳转
    protected void sic(object sender, EventArgs e) {
        // Repeats the flag switch in bind, then builds the page from the drop-down's selected
        // value; on a postback the item loop adds nothing.
        string sql = "";
        switch (flag) {
            case 0:
                sql = "select * from YX_LY order by YX_LyTime";
                break;
            case 1:
                sql = "select * from YX_LY where YX_LyHF=0 order by YX_LyTime";
                break;
            case 2:
                sql = "select * from YX_LY where YX_LyHF=1 order by YX_LyTime";
                break;
        }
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
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageCurrent) - 1) + "&YX_FS=" + flag;
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&YX_FS=" + flag;
        if (!page.IsLastPage) {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageCurrent) + 1) + "&YX_FS=" + flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount + "&YX_FS=" + flag;
        if (!IsPostBack) {
            for (int i = 1; i < page.PageCount + 1; i++) {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        this.dg1.DataSource = page;
        this.dg1.DataBind();
    }
    //根据复选框统一删除留言
    protected void Button2_Click(object sender, EventArgs e) {
        Exc_sql.Open();
        // Only the parts that parse as integers are kept, so "4,a, 9" becomes "4,9".
        string idlist = Request.Form["YX_CH"];
        System.Collections.Generic.List<string> safeIds = new System.Collections.Generic.List<string>();
        foreach (string id in (idlist ?? "").Split(',')) {
            int n;
            if (int.TryParse(id.Trim(), out n)) safeIds.Add(n.ToString());
        }
        idlist = string.Join(",", safeIds.ToArray());
        string del_sql = "";
        // If nothing valid was ticked the list is empty and no delete is run.
        del_sql = "delete from YX_LY where YX_ID in (" + idlist + ")";
        if (safeIds.Count > 0) Exc_sql.YX_ExecSql(del_sql);
        Exc_sql.Close();
        Response.Redirect("YX_UserAnnounce.aspx");
    }
    //回复留言
    protected void Button3_Click1(object sender, EventArgs e) {
        // Saves a first reply to the message named by YX_MID. Every value, the id included, goes
        // in as a parameter. YX_LyHF=1 moves the message from the flag-1 list to the flag-2 list,
        // and Check_sj stays 1, so YX_LyXS is always set to 1.
        string YXid;
        string sql;
        YXid = Request.QueryString["YX_MID"];
        int Check_sj=1;
        sql = "Update YX_LY set YX_HFProson=@YX_HFProson,YX_HFContent=@YX_HFContent,YX_LyHF=@YX_LyHF,YX_LyXS=@YX_LyXS,YX_HFTime=@YX_HFTime where YX_ID=@YX_ID";
        Exc_sql.Open();
        SqlCommand SqlCmd = new SqlCommand(sql, Exc_sql.con);
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFProson", SqlDbType.VarChar, 50));
        SqlCmd.Parameters["@YX_HFProson"].Value= this.TextBox1.Text.ToString();
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFContent", SqlDbType.VarChar, 200));
        // The reply text is sent as VarChar(200), and the author as VarChar(50).
        SqlCmd.Parameters["@YX_HFContent"].Value= this.TextBox2.Text.ToString();
        SqlCmd.Parameters.Add(new SqlParameter("@YX_LyHF", SqlDbType.SmallInt));
        SqlCmd.Parameters["@YX_LyHF"].Value= 1 ;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_LyXS", SqlDbType.SmallInt));
        SqlCmd.Parameters["@YX_LyXS"].Value= Check_sj;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFTime", SqlDbType.DateTime));
        SqlCmd.Parameters["@YX_HFTime"].Value = System.DateTime.Now;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_ID", SqlDbType.Int));
        SqlCmd.Parameters["@YX_ID"].Value = Convert.ToInt32(YXid);
        SqlCmd.ExecuteNonQuery();
        Exc_sql.Close();
        // Shows the success message and points back to the list without YX_FS, so flag falls back
        // to 0.
        DrabeTra_fc.Show_Msg("回复成功！", "YX_UserAnnounce.aspx");
    }
    //回复状态
    public string Stat(int id, int hfstra) {
        // hfstra 0 gives a 回复留言 link into the HF form; any other value gives a 修改回复 link into the
        // Edit form. Both links hold only a query string, so they reload this page with YX_MID set
        // to id.
        string innerhtml = "" ;
        if(hfstra==0){
            innerhtml ="<a href=\"?YX_LY=HF&YX_MID="+id+"\" style=\"color:#ffffff\">回复留言</a>";
        }else{
            innerhtml ="<a href=\"?YX_LY=Edit&YX_MID="+id+"\"style=\"color:#ffffff\">修改回复</a>";
        }
        return innerhtml;
    }
    //修改回复
    protected void Button1_Click(object sender, EventArgs e) {
        // Same update as Button3_Click1, but it reads the Panel2 fields and takes YX_LyXS from
        // CheckBox2, so an edit can set 0 where a first reply always sets 1.
        string YXid;
        string sql;
        YXid = Request.QueryString["YX_MID"];
        int Check_sj=0;
        if (this.CheckBox2.Checked == true) {
            Check_sj = 1;
        } else if (this.CheckBox2.Checked == false) {
            Check_sj = 0;
        }
        // YX_HFTime is set to now again, so it records the time of the last edit, not of the first
        // reply.
        sql = "Update YX_LY set YX_HFProson=@YX_HFProson,YX_HFContent=@YX_HFContent,YX_LyHF=@YX_LyHF,YX_LyXS=@YX_LyXS,YX_HFTime=@YX_HFTime where YX_ID=@YX_ID";
        Exc_sql.Open();
        SqlCommand SqlCmd = new SqlCommand(sql, Exc_sql.con);
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFProson", SqlDbType.VarChar, 50));
        SqlCmd.Parameters["@YX_HFProson"].Value= this.TextBox3.Text.ToString();
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFContent", SqlDbType.VarChar, 200));
        SqlCmd.Parameters["@YX_HFContent"].Value= this.TextBox4.Text.ToString();
        SqlCmd.Parameters.Add(new SqlParameter("@YX_LyHF", SqlDbType.SmallInt));
        SqlCmd.Parameters["@YX_LyHF"].Value= 1 ;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_LyXS", SqlDbType.SmallInt));
        SqlCmd.Parameters["@YX_LyXS"].Value= Check_sj;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_HFTime", SqlDbType.DateTime));
        SqlCmd.Parameters["@YX_HFTime"].Value = System.DateTime.Now;
        SqlCmd.Parameters.Add(new SqlParameter("@YX_ID", SqlDbType.Int));
        SqlCmd.Parameters["@YX_ID"].Value = Convert.ToInt32(YXid);
        SqlCmd.ExecuteNonQuery();
        Exc_sql.Close();
        DrabeTra_fc.Show_Msg("修改成功！", "YX_UserAnnounce.aspx");
    }
}
