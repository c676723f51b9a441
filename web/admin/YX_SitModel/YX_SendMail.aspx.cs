/*
 * Admin page that lists the rows of YX_Mailsubscribe in a paged grid, deletes one row when the
 * query string asks for it, and emails the selected subscribers a list of new products. Page_Load
 * runs the delete and then calls bind, which fills ds and hands the table to datalistbind;
 * datalistbind sets the page labels, the navigation links and the page dropdown. sic rebinds the
 * grid from the dropdown's selected page. Button2_Click turns the posted ids into an integer list,
 * reads the matching addresses, builds an HTML body from the newest products and sends one message
 * per address.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DrabeTra;
using System.Data.SqlClient;
using DrabeTraEmail;

public partial class Admin_YX_SitModel_YX_SendMail : System.Web.UI.Page
{
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    SolsaLio_DB db = new SolsaLio_DB();
    string sql = "", flag = "";
    /// <summary>
    /// These query values are read when the page object is created, so they reflect the request
    /// that created it; YX_FS "Del" together with YX_MID selects the row to delete.
    /// </summary>
    string YX_flag = HttpContext.Current.Request.QueryString["YX_flag"];
    string type = HttpContext.Current.Request.QueryString["type"];
    string YX_FS = HttpContext.Current.Request.QueryString["YX_FS"];
    string id = HttpContext.Current.Request.QueryString["YX_MID"];
    int fla = 0;

    DataSet ds;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (YX_FS == "Del")
            {
                int yxId;
                // TryParse keeps a non-numeric YX_MID out of the SQL text; if it fails, nothing is
                // deleted and the list is still bound.
                if (int.TryParse(id, out yxId))
                {
                    sql = "delete from YX_Mailsubscribe where yx_id = " + yxId + "";
                    Exc_sql.Executesql(sql);
                }
                bind("select * from YX_Mailsubscribe");
            }
        }
        // Runs on every request, postbacks included, so the grid is rebound after the delete
        // branch as well.
        bind("select * from YX_Mailsubscribe");
    }

    public void bind(string sql)
    {
        dg1.Dispose();
        // Open and Close bracket the dataset fetch and the grid binding.
        Exc_sql.Open();
        ds = db.Db_ds(sql, "Mailsubscribe");
        dg1.DataSource = datalistbind(ds.Tables["Mailsubscribe"]);
        dg1.DataBind();
        Exc_sql.Close();
    }

    // 分页方法
    private PagedDataSource datalistbind(DataTable dt)
    {
        PagedDataSource pds = new PagedDataSource();

        pds.DataSource = dt.DefaultView;
        pds.AllowPaging = true;

        // At 20 rows per page, 45 rows give PageCount 3, with 5 rows on the last page.
        pds.PageSize = 20;

        int CurPage;

        if (Request["iPage"] != null)
        {

            // iPage is a one-based page number; for example, iPage=2 gives CurrentPageIndex 1,
            // which shows rows 21 to 40.
            CurPage = Convert.ToInt32(Request["iPage"]);

        }
        else
        {
            // Here iPage is absent, so Convert.ToInt32 of null yields 0, the comparison is false
            // for any PageCount, and CurPage becomes 1.
            if (Convert.ToInt32(Request["iPage"]) > pds.PageCount)

                CurPage = pds.PageCount;
            else
                CurPage = 1;
        }
        pds.CurrentPageIndex = CurPage - 1;
        // With the example above on page 2, this reads "当前：2/3页".
        Label1.Text = "当前：" + CurPage.ToString() + "/" + pds.PageCount + "页";
        Label2.Text = "共有   " + pds.DataSourceCount + "   记录　" + pds.PageSize + "/页";

        if (!pds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1) + "&YX_flag=" + flag + "&type=select";
        }

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&YX_flag=" + flag + "&type=select";
        if (!pds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1) + "&YX_flag=" + flag + "&type=select";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + pds.PageCount + "&YX_flag=" + flag + "&type=select";
        int i;
        // Adds one dropdown item per page, from 1 to PageCount, each time this method runs.
        for (i = 1; i < pds.PageCount + 1; i++)
        {
            iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));

        }
        return pds;
    }

    //页码
    protected void sic(object sender, EventArgs e)
    {
        // Reloads the whole table instead of reusing ds, because the field is not kept across
        // postbacks.
        string sql = "select * from YX_Mailsubscribe";
        DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
        DataSet ds;
        ds = db.Db_ds(sql, "tab2");
        PagedDataSource page = new PagedDataSource();
        page.DataSource = ds.Tables["tab2"].DefaultView;
        //打开分页
        page.AllowPaging = true;
        //设分页
        page.PageSize = 20;
        int CurPage;
        // The dropdown value is the one-based page number that sic binds.
        if (iPage.SelectedValue != null)
        {
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            CurPage = 1;
        }
        //当前的页
        page.CurrentPageIndex = CurPage - 1;
        //分页信息
        Label1.Text = "当前：" + CurPage.ToString() + "/" + page.PageCount + "页";
        Label2.Text = "共有   " + page.DataSourceCount + "   记录　" + page.PageSize + "/页";
        //如果不是第一页，创建前一页的链接
        if (!page.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(CurPage) - 1) + "&YX_flag=" + flag + "&type=select";
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&YX_flag=" + flag + "&type=select";
        if (!page.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(CurPage) + 1) + "&YX_flag=" + flag + "&type=select";
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + page.PageCount + "&YX_flag=" + flag + "&type=select";

        // Items are added only on the first load, so a postback does not duplicate them.
        if (!IsPostBack)
        {
            for (int i = 1; i < page.PageCount; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        //绑定数据
        dg1.DataSource = page;
        dg1.DataBind();

    }
    //发送邮件
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Checked boxes named yx_id arrive as one comma-separated string.
        string yx_id = Request.Form["yx_id"];
        if (yx_id == "" || yx_id == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择订阅邮箱!");
            return;
        }
        string[] rcpt = null;
        rcpt = yx_id.Split(',');
        string idList = "";
        // Only parts that parse as integers enter idList; for example, "3, x,7" becomes "3,7",
        // which keeps the IN clause numeric.
        foreach (string part in rcpt)
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
            {
                idList += (idList == "" ? "" : ",") + n;
            }
        }
        if (idList == "")
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择订阅邮箱!");
            return;
        }
        int j = 0;
        sql = "select yx_mail from YX_Mailsubscribe where yx_id in (" + idList + ")";
        // The rcpt array is reused to hold addresses, with one slot per posted part.
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        int i = -1;
        while (dr.Read())
        {
            i = i + 1;
            rcpt[i] = dr["yx_mail"].ToString();
        }
        dr.Close();
        // Trims rcpt to the number of rows read; for example, 3 ids matching 2 rows leave 2
        // addresses.
        Array.Resize(ref rcpt, i + 1);

        // All four text boxes must be filled before anything is sent.
        if (TextBox1.Text == "" || TextBox1.Text == null || TextBox3.Text == "" || TextBox3.Text == null || TextBox4.Text == "" || TextBox4.Text == null || TextBox5.Text == "" || TextBox5.Text == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("邮件内容填写完整!");
        }
        else
        {
            string address = TextBox1.Text.Trim().ToString();
            string SmtpS = TextBox3.Text.Trim().ToString();
            string fromWho = TextBox4.Text.Trim().ToString();
            string PassWord = TextBox5.Text.Trim().ToString();
            string body = "";
            // Picks the ten products with the highest yx_id for the message body.
            sql = "select top 10  yx_id,yx_productname from YX_Product order by yx_id desc";
            SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);
            DataSet ds = new DataSet();
            da.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
            {
                body = "本商城刚上市的新品：<br>";
                for (j = 0; j < ds.Tables[0].Rows.Count; j++)
                {
                    SolsaLio_DB db = new SolsaLio_DB();
                    // Each link is the System_Http() prefix plus ShowProduct.aspx and the product
                    // id; the product name is the link text.
                    body = body + "<a href='" + db.System_Http() + "ShowProduct.aspx?YX_MID=" + ds.Tables[0].Rows[j]["yx_id"].ToString() + "' target='_blank'>" + ds.Tables[0].Rows[j]["yx_productname"].ToString() + "</a><br>";
                }
                body = body + "欢迎光临选购！";
            }
            try
            {
                // Sends one sendmail call per address; the first exception ends the loop, so later
                // addresses are skipped and the failure message is shown.
                for (j = 0; j < rcpt.Length; j++)
                {
                    DrabeTramail t = new DrabeTramail();
                    t.sendmail(SmtpS, fromWho, PassWord, rcpt[j].ToString(), address, body);
                }
            }
            catch (Exception)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("发送失败！");
                return;
            }
            DrabeTra.DrabeTra_fc.Show_Msg("发送成功！");
        }
    }
}
