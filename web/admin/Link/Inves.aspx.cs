/*
 * Admin page for the YX_Inves table: it lists rows twenty per page and can add, rename or delete
 * them. On first load Page_Load reads YX_FS and YX_MID from the query string and always binds the
 * grid. It then either switches to the form panel or deletes a row and redirects back. bind loads
 * every row through SolsaLio_DB and hands them to datalistbind, which picks the page and sets the
 * navigation links; sic does the same paging when the page dropdown changes. Button1_Click saves
 * the form, and toupiaoshu turns a count into its share of the yx_oknum total.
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

public partial class Admin_Link_Inves : System.Web.UI.Page
{
    /// <summary>
    /// Shared helper for this page's own statements; Button1_Click builds commands on its con
    /// field, so Open must run before those commands execute.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string type = Request.QueryString["YX_FS"];
        string ID = Request.QueryString["YX_MID"];

        if (!IsPostBack)
        {
            // The list is the default view. The Add and Mod branches below switch to the form
            // panel, but only after bind has already filled the grid.
            Panel1.Visible = true; Panel2.Visible = false;
            bind();
            if (type == "Add")
            {
                Panel2.Visible = true; Panel1.Visible = false;
            }
            else
            {
                if (type == "Mod")
                {
                    // Mod loads the current name and stores the id in HiddenField1, which later
                    // makes Button1_Click update that row instead of inserting a new one.
                    string sql1 = "select YX_InvesName from YX_Inves where yx_id=" + Convert.ToInt32(Request["yx_mid"]) + "";
                    string title = Exc_sql.YX_GetObj(sql1).ToString();
                    HiddenField1.Value = Request["yx_mid"].ToString();
                    YX_fcname.Text = title;
                    Panel2.Visible = true; Panel1.Visible = false;

                }
                else
                {
                    if (type == "Del")
                    {

                        Exc_sql.Open();
                        if (ID == "0")
                        {
                            DrabeTra_fc.Show_Msg("标题不能删除");
                        }
                        // Convert.ToInt16 throws when YX_MID is not numeric or is outside the
                        // Int16 range, and in that case no delete is run.
                        string sql = "delete from YX_Inves where YX_ID=" + Convert.ToInt16(ID);
                        Exc_sql.YX_ExecSql(sql);
                        Exc_sql.Close();
                        // Redirecting without the query string goes back to the plain list view.
                        Response.Redirect("Inves.aspx");

                    }
                }
            }

        }
       
    }
    void bind()
    {

       
        try
        {
            Exc_sql.Open();

            string asql = "select * from YX_Inves";
            SolsaLio_DB DrabeTra = new SolsaLio_DB();
            // The DataSet comes from SolsaLio_DB, not from Exc_sql, and datalistbind chooses the
            // page before dg1 is bound.
            DataSet dst = DrabeTra.Db_ds(asql, "YX_Prodect");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();

        }
        catch (Exception e)
        {
            // A load or bind failure is written into the response instead of stopping the page,
            // and the finally block still closes Exc_sql.
            Response.Write(e.Message);
        }
        finally
        {

            Exc_sql.Close();
        }

    }
    public string toupiaoshu(string shu)
    {
        // Sums yx_oknum over every row and returns shu as a percentage of that sum: shu "5" with a
        // total of 20 gives 5/20*100 = "25%". A zero total returns "0%" before dividing, and the
        // double is not rounded, so 1 of 3 gives a long decimal.
        string sql = "select * from YX_Inves";

        SqlDataReader sdr = Exc_sql.Re_dr(sql);
        int sj = 0;
        while (sdr.Read())
        {
            sj = sj + Convert.ToInt32(sdr["yx_oknum"]);

        }
        sdr.Close();
        if (sj == 0) return "0%";
        double jie = Convert.ToDouble(shu) / sj * 100;
        return "" + jie + "%";

    }
    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource pds1 = new PagedDataSource();
        pds1.DataSource = dst.Tables[0].DefaultView;
        pds1.AllowPaging = true;
        pds1.PageSize = 20;
        int iCurPage;
        if (Request["iPage"] != null)
        {
            iCurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            iCurPage = 1;
        }
        // iPage is one-based but CurrentPageIndex is zero-based. With 45 rows PageCount is 3, and
        // iPage=2 gives index 1, which shows rows 21 to 40.
        pds1.CurrentPageIndex = iCurPage - 1;
        Label1.Text = "当前页：第" + iCurPage.ToString() + "/" + pds1.PageCount + "页";
        Label2.Text = "共有" + pds1.DataSourceCount + "条记录　" + pds1.PageSize + "/页";
        // prev and next get a URL only when a neighbouring page exists. next uses "ipage", which
        // still matches because ASP.NET request collections ignore key case.
        if (!pds1.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iCurPage) - 1);
        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds1.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iCurPage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds1.PageCount;
        // The dropdown is filled only on first load so that postbacks, whose items come back from
        // view state, do not add each page number a second time.
        if (!IsPostBack)
        {
            for (int i = 1; i < pds1.PageCount + 1; i++)//当然也可以通过for方法来循环创建索引号
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }

        return pds1;
    }
    /// <summary>
    /// Handler for the page dropdown: it reloads every row, pages by the selected value instead of
    /// the iPage query value, and binds dg1 itself.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "select * from YX_Inves";
        SolsaLio_DB dpm = new SolsaLio_DB();
        DataSet ds = dpm.Db_ds(sql, "loginfo");

        PagedDataSource pds1 = new PagedDataSource();
        pds1.DataSource = ds.Tables[0].DefaultView;
        pds1.AllowPaging = true;
        pds1.PageSize = 20;
        int iCurPage;
        if (iPage.SelectedValue != null)
        {
            iCurPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            iCurPage = 1;
        }
        pds1.CurrentPageIndex = iCurPage - 1;
        Label1.Text = "当前页：第" + iCurPage.ToString() + "/" + pds1.PageCount + "页";
        Label2.Text = "共有" + pds1.DataSourceCount + "条记录　" + pds1.PageSize + "/页";
        if (!pds1.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iCurPage) - 1);
        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!pds1.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iCurPage) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds1.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < pds1.PageCount + 1; i++)//当然也可以通过for方法来循环创建索引号
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = pds1; dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        //鼠标滑过行时
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // Each attribute name carries the script, so rendering name="value" produces
        // onMouseOver=this.style.backgroundColor="#EDEBEF", which works as a mouse-over handler.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        

          Exc_sql.Open();

        // HiddenField1 is empty when the form was opened with Add; Mod fills it with the row id.
        if (HiddenField1.Value == "")
        {
            string sql = "insert into YX_Inves (YX_InvesName) values (@YX_InvesName)";

            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);

            // The name is sent as a VarChar parameter of size 50, so input longer than 50
            // characters is cut to 50.
            cmd.Parameters.Add(new SqlParameter("@YX_InvesName", SqlDbType.VarChar, 50));



            cmd.Parameters["@YX_InvesName"].Value = YX_fcname.Text;


            cmd.ExecuteNonQuery();

            Exc_sql.Close();
        }
        else
        {
            string sql = "update  YX_Inves set  YX_InvesName=@YX_InvesName where yx_id=@yx_id";
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_InvesName", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_InvesName"].Value = YX_fcname.Text;
            cmd.Parameters.Add(new SqlParameter("@yx_id", SqlDbType.Int));
            cmd.Parameters["@yx_id"].Value = Convert.ToInt32(HiddenField1.Value);
          


            cmd.ExecuteNonQuery();

            Exc_sql.Close();
        }
        DrabeTra_fc.Show_Msg("操作成功！", "Inves.aspx");




    }
    protected void Button2_Click(object sender, EventArgs e)
    {

    }

}
