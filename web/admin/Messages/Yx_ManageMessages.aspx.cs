/*
 * Lists every Yx_Messages row, newest Yx_Time first, in GridView1, binding on the first request
 * and again whenever the grid changes page; StateShow turns a reply-state number into display
 * text.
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

public partial class Admin_Messages_Yx_ManageMessages : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            BindMessages();
        }
    }

    /// <summary>
    /// 绑定系统留言
    /// </summary>
    private void BindMessages()
    {
        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string sql = "SELECT * FROM Yx_Messages ORDER BY Yx_Time DESC";
        SqlDataAdapter adapter = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        adapter.Fill(ds, "messages");
        GridView1.DataSource = ds.Tables["messages"].DefaultView;
        GridView1.DataBind();
        Exc_sql.Close();
    }
    /// <summary>
    /// 判断留言状态
    /// </summary>
    public string StateShow(int no)
    {
        string str = "";
        // Only 0 and 1 are mapped: 0 gives plain text, 1 gives text wrapped in a red font tag, and
        // any other value returns an empty string.
        if (no == 0)
        {
            str = "未回复";
        }
        if (no == 1)
        {
            str = "<font color=red>已回复</font>";
        }
        return str;
    }
    protected void GridView1_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid keeps no data source between postbacks, so after the new page index is set the
        // rows must be fetched and bound again for that page to render.
        this.GridView1.PageIndex = e.NewPageIndex;
        this.BindMessages();

    }
}
