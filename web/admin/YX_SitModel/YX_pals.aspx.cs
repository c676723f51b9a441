/*
 * Shows YX_Mark rows joined with their user and product-class names in dg1, twenty per page, and
 * deletes them one at a time or by checked ids. Page_Load performs a single delete on a postback
 * with YX_FS "Del", then calls bind(), which loads the rows and pages them through datalistbind
 * using the iPage query value. sic repeats the same load and paging with the page taken from the
 * iPage drop-down. Button2 deletes checked ids after ToIdList filters them, then rebinds. The sql
 * field is shared, and each method overwrites it before use.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_pals : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// Reassigned by every method before running, so no method depends on a value left by another.
    /// </summary>
    private string sql = "";


    protected void Page_Load(object sender, EventArgs e)
    {
        string p1 = Request["YX_FS"];
        // The delete happens only on a postback with YX_FS "Del", and a non-integer YX_MID skips
        // it.
        if (IsPostBack)
        {
            if (p1 == "Del")
            {
                int markId;
                if (int.TryParse(Request["YX_MID"], out markId))
                {
                    sql = "delete from YX_Mark where yx_id=" + markId + "";
                    Exc_sql.Executesql(sql);
                }
                bind();
            }
        }
        // Runs on every request, so the grid is rebuilt from the database each time.
        bind();
    }
    //绑定模型表到数据到列表
    private void bind()
    {
        try
        {
            // Inner joins drop any mark whose user or class has no matching row.
            sql = "select m.yx_id,u.yx_user,m.yx_name,c.yx_classname from YX_Mark as m" +
                " inner join YX_UserInfo as u on m.yx_userid=u.yx_userid" +
                " inner join YX_ProductClass as c on m.yx_classid=c.yx_id order by m.yx_id";
            Exc_sql.Open();
            SolsaLio_DB Db = new SolsaLio_DB();
            DataSet ds = Db.Db_ds(sql, "yx_pal");


            dg1.DataSource = datalistbind(ds);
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
    //分页
    private PagedDataSource datalistbind(DataSet dst)
    {
        // With 45 rows and PageSize 20, PageCount is 3; iPage=2 sets CurrentPageIndex 1 and shows
        // rows 21 to 40.
        PagedDataSource objPage = new PagedDataSource();  //新建分页类
        objPage.DataSource = dst.Tables[0].DefaultView;   // 为分页类赋值
        objPage.AllowPaging = true;
        objPage.PageSize = 20;//设置每页显示记录数

        //页次处理
        int ipage = 0;
        if (Request["iPage"] != null)
        {
            // Non-numeric iPage throws FormatException, which bind catches and writes out.
            ipage = Convert.ToInt32(Request["iPage"]);
        }
        else { ipage = 1; }

        objPage.CurrentPageIndex = ipage - 1;


        //总记录数
        Label1.Text = "当前页：第" + ipage.ToString() + "/" + objPage.PageCount + "页";
        Label2.Text = "共有" + objPage.DataSourceCount + "条记录　" + objPage.PageSize + "/页";

        //设置上一页按钮
        if (!objPage.IsFirstPage)
        {
            // The previous link is set only after the first page, and the next link only before
            // the last.
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(ipage) - 1);
        }
        //设置首页按钮
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        //下一页按钮
        if (!objPage.IsLastPage)
        {
            // Request lookups ignore case, so "ipage" is still read back as iPage.
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(ipage) + 1);
        }
        //设置尾页按钮
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount;


        //绑定dropdownlist
        if (!IsPostBack)
        {
            // Items are added only on first load; view state restores them on postbacks, so they
            // are not duplicated.
            for (int i = 1; i < objPage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }

        }
        return objPage;

    }

    /// <summary>
    /// Builds the same query and paging as bind and datalistbind, but takes the page number from
    /// the iPage drop-down and binds dg1 itself.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        sql = "select m.yx_id,u.yx_user,m.yx_name,c.yx_classname from YX_Mark as m" +
                " inner join YX_UserInfo as u on m.yx_userid=u.yx_userid" +
                " inner join YX_ProductClass as c on m.yx_classid=c.yx_id order by m.yx_id";
        SolsaLio_DB Db = new SolsaLio_DB();
        DataSet ds = Db.Db_ds(sql, "loginfo");
        PagedDataSource objPage = new PagedDataSource();  //新建分页类
        objPage.DataSource = ds.Tables[0].DefaultView;   // 为分页类赋值
        objPage.AllowPaging = true;
        objPage.PageSize = 20;//设置每页显示记录数

        //页次处理
        int ipage = 0;
        if (iPage.SelectedValue != null)
        {
            ipage = Convert.ToInt32(iPage.SelectedValue);
        }
        else { ipage = 1; }
        objPage.CurrentPageIndex = ipage - 1;
        //总记录数
        Label1.Text = "当前页：第" + ipage.ToString() + "/" + objPage.PageCount + "页";
        Label2.Text = "共有" + objPage.DataSourceCount + "条记录　" + objPage.PageSize + "/页";

        //设置上一页按钮
        if (!objPage.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(ipage) - 1);
        }
        //设置首页按钮
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1";

        //下一页按钮
        if (!objPage.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(ipage) + 1);
        }
        //设置尾页按钮
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount;

        //绑定dropdownlist
        if (!IsPostBack)
        {
            for (int i = 1; i < objPage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }

        }
        //绑定数据源到列表
        dg1.DataSource = objPage;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Skips header and footer items, whose ItemIndex is -1.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // A missing or empty YX_CH shows a prompt instead of deleting.
        if (!(Request["YX_CH"] == "" || Request["YX_CH"] == null))
        {
            string ids = ToIdList(Request["YX_CH"].ToString());
            // If no entry is numeric, nothing is deleted, but the grid is still rebound.
            if (ids != "")
            {
                sql = "delete from YX_Mark where yx_id in(" + ids + ")";
                Exc_sql.Executesql(sql);
            }
            bind();
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择项");
        }


    }

    //只保留数字编号
    private static string ToIdList(string raw)
    {
        // Same filter as above: "5,a, 9" yields "5,9", and null yields "".
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        foreach (string part in (raw ?? "").Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
                ids.Add(id.ToString());
        }
        return string.Join(",", ids.ToArray());
    }
}
