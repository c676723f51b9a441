/*
 * An admin page that lists rows of YX_LoginInfo, newest YX_ID first, 20 per page, and deletes
 * rows. On every load, bind fills the grid dg1 using the page number from the "iPage" request
 * value. If a YX_MID query value is present, that one row is then deleted and the page reloads.
 * sic rebuilds the same paged view from the page chosen in the iPage dropdown. Button1_Click
 * deletes all rows whose ids arrive in the posted "YX_CH" field.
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

public partial class Admin_YX_Login_info : System.Web.UI.Page
{
    /// <summary>
    /// Shared helper that Page_Load, bind and sic open before their database work and close
    /// afterward; its con is passed straight to the single-row delete command.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // A YX_MID value marks a single-row delete request; without it the page only lists rows.
        string YX_MID = Request.QueryString["YX_MID"];
        Button1.Attributes.Add("onclick", "return isdel()");
        // bind runs before the delete check, so the grid is filled on every load, including
        // postbacks from the dropdown or Button1.
        bind();
        Exsql.Open();
        if (YX_MID != null)
        {
            // When RteNum returns false, the request is handed to the error page and no delete
            // runs.
            if (DrabeTra_fc.RteNum(YX_MID) == false)
                Server.Transfer("../erro.html", false);
            else
            {
                // Convert.ToInt32 runs while the statement is built, so a value that does not
                // convert throws before any SQL is sent.
                string sql = "delete from YX_LoginInfo where YX_ID=" + Convert.ToInt32(YX_MID);
                SqlCommand myCommand = new SqlCommand(sql, Exsql.con);
                myCommand.ExecuteNonQuery();
                // Redirecting to the bare page URL drops YX_MID, so a browser refresh does not
                // repeat the delete.
                Response.Redirect("YX_Login_Info.aspx");
            }
        }
        Exsql.Close();
    }
    void bind()
    {
        try
        {
            Exsql.Open();
            string ch_sql = "select * from YX_LoginInfo order by YX_ID desc";
            SolsaLio_DB SolsaLio_db = new SolsaLio_DB();
            DataSet ds = SolsaLio_db.Db_ds(ch_sql, "YX_info");
            dg1.DataSource = datalistbind(ds);
            dg1.DataBind();
        }
        catch (System.Exception E)
        {
            Response.Write(E.Message);
        }
        Exsql.Close();
    }
    /// <summary>
    /// Wraps the table's default view in a pager; for example, with 45 rows and PageSize 20,
    /// PageCount is 3 and iPage=2 shows rows 21 to 40.
    /// </summary>
    PagedDataSource datalistbind(DataSet dst)  //分页
    {
        PagedDataSource objPds = new PagedDataSource();
        objPds.DataSource = dst.Tables[0].DefaultView;
        objPds.AllowPaging = true; //允许分页
        objPds.PageSize = 20; //一页的大小
        int iPageNo;
        if (Request["iPage"] != null)  //上一页 下一页
        {
            // With no iPage value, the page defaults to 1.
            iPageNo = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            iPageNo = 1;
        }
        // iPage counts from 1 while CurrentPageIndex counts from 0, so page 1 maps to index 0.
        objPds.CurrentPageIndex = iPageNo - 1; //由查询的字符串里参数得到的值  
        Label1.Text = "<span class='If'>当前页：第" + iPageNo.ToString() + "/" + objPds.PageCount + "页</span>";
        Label2.Text = "<span class='If'>共有" + objPds.DataSourceCount + "条记录　" + objPds.PageSize + "/页</span>";
        // prev and next get a URL only when a neighbouring page exists.
        if (!objPds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageNo) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!objPds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageNo) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds.PageCount;
        // The dropdown is filled only on the first load, so postbacks do not add its entries a
        // second time.
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return objPds;
    }

    #region 跳页
    /// <summary>
    /// Repeats the paging steps in datalistbind, but takes the page number from the iPage dropdown
    /// instead of the request values.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {

        Exsql.Open();
        string ch_sql = "select * from YX_LoginInfo order by YX_ID desc";
        SolsaLio_DB SolsaLio_db = new SolsaLio_DB();
        DataSet ds = SolsaLio_db.Db_ds(ch_sql, "loginfo");


        //------开始分页--------------------------
        //生成PagedDataSource 对象  
        PagedDataSource objPds = new PagedDataSource();
        //定义PageDataSource的DataSource  
        objPds.DataSource = ds.Tables[0].DefaultView;
        //开启分页  
        objPds.AllowPaging = true;
        //定义每页显示的页面大小  
        objPds.PageSize = 20;

        int iPageNo;
        if (iPage.SelectedValue != null)  //已经选中页数
        {
            iPageNo = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            iPageNo = 1;
        }
        objPds.CurrentPageIndex = iPageNo - 1;
        Label1.Text = "<span class='If'>当前页：第" + iPageNo.ToString() + "/" + objPds.PageCount + "页</span>";
        Label2.Text = "<span class='If'>共有" + objPds.DataSourceCount + "条记录　" + objPds.PageSize + "/页</span>";
        if (!objPds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iPageNo) - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";
        if (!objPds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iPageNo) + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPds.PageCount;
        if (!IsPostBack)
        {
            for (int i = 1; i < objPds.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        //------结束分页--------------------------
        dg1.DataSource = objPds;
        dg1.DataBind();
        Exsql.Close();

    }
    #endregion


    /// <summary>
    /// Maps a stored flag to a mark: 1 gives "√", and every other value gives "×".
    /// </summary>
    public string check_login(int i)
    {
        if (i == 1)
        {
            return "√";
        }
        else
        {
            return "×";
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {
            #region 删除
            string YX_CH = Request.Form["YX_CH"];
            if (YX_CH == null)
            {
                DrabeTra_fc.Show_Msg("请选择要删除的数据");
            }
            // Builds a comma list from the parsed ids and skips parts that are not integers; for
            // example, "3, x,7" becomes "3,7".
            string ids = "";
            if (YX_CH != null)
            {
                foreach (string id in YX_CH.Split(','))
                {
                    int n;
                    if (int.TryParse(id.Trim(), out n))
                        ids += (ids.Length > 0 ? "," : "") + n;
                }
            }
            YX_sql ExSql = new YX_sql();
            Exsql.Open();
            String sql = "Delete from YX_LoginInfo where YX_ID in (" + ids + ")";
            ExSql.Executesql(sql);
            #endregion
        }
        catch (Exception) { }
        finally
        {
            Exsql.Close();
        }
        // This message runs after the try block whatever it did, and it names YX_Login_info.aspx
        // as the page to go to next.
        DrabeTra_fc.Show_Msg("操作成功", "YX_Login_info.aspx");
    }
}
