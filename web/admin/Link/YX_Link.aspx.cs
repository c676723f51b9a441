/*
 * Admin page for the YX_Link table of links: it lists them newest first, twenty per page, and can
 * add, edit, delete, batch-delete rows and switch each row's YX_Ver flag. On first load Page_Load
 * reads the action from YX_FS and the row id from YX_MID. Edit fills the form from the row, SJ and
 * NSJ set YX_Ver to 1 or 0, Del deletes the row, and these three redirect back to the list, while
 * Add shows an empty form. Only a request with no YX_FS at all binds the grid through bind and
 * datalistbind, and sic repages it when the dropdown changes. Button1_Click inserts or updates
 * from the posted form, Button2_Click deletes the checked rows, and Ret_stat and GetTypename turn
 * numeric columns into display text.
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
using System.Text;
using DrabeTra;

public partial class Admin_YX_Link : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection helper; Open must run before commands built on its con field execute, and
    /// each handler closes it once its statements are done.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        string type = Request.QueryString["YX_FS"];
        string ID = Request.QueryString["YX_MID"];
        string YX_Title;
        if (!IsPostBack)
        {
            if (type != "")
            {
                if (type == "Edit")
                {
                    Panel1.Visible = false;

                    // Convert.ToInt16 throws when YX_MID is not numeric or is above 32767, so
                    // Edit, SJ, NSJ and Del each need a small numeric id.
                    YX_Title = "select top 1 * from YX_Link where YX_id=" + Convert.ToInt16(ID);
                    SqlDataReader sdr = Exc_sql.Re_dr(YX_Title);
                    // Columns are read by position: 0 is the id kept in HiddenField1, 1 the name,
                    // 2 the value shown by the radio buttons that Button1_Click saves as YX_Type,
                    // 3 the URL, 4 the logo and 5 the flag shown by tj that is saved as YX_Ver.
                    // Changing the order of the table's columns breaks this mapping.
                    if (sdr.Read())
                    {


                        // Any value other than 1 selects RadioButton2.
                        if (Convert.ToInt32(sdr[2]) == 1)
                        {
                            RadioButton1.Checked = true;

                        }
                        else
                        {
                            RadioButton2.Checked = true;
                        }
                        // tj is checked only when the value is exactly 1; otherwise it keeps its
                        // markup default.
                        if (Convert.ToInt32(sdr[5]) == 1)
                        {
                            tj.Checked = true;
                        }

                        YX_fcname.Text = sdr[1].ToString();
                        imgUrl.Text = sdr[4].ToString();
                        YX_fcurl.Text = sdr[3].ToString();
                        HiddenField1.Value = sdr[0].ToString();
                    }
                    sdr.Close();

                }
                else
                {
                    if (type == "SJ")
                    {

                        Exc_sql.Open();
                        // SJ and NSJ change only YX_Ver, the same column the tj checkbox writes,
                        // then redirect to the plain list.
                        YX_Title = "Update YX_Link set YX_Ver=1 where YX_ID=" + Convert.ToInt16(ID);
                        Exc_sql.YX_ExecSql(YX_Title);
                        Exc_sql.Close();
                        Response.Redirect("YX_Link.aspx");

                    }
                    else
                    {
                        if (type == "NSJ")
                        {
                            Exc_sql.Open();
                            YX_Title = "Update YX_Link set YX_Ver=0 where YX_ID=" + Convert.ToInt16(ID);
                            Exc_sql.YX_ExecSql(YX_Title);
                            Exc_sql.Close();
                            Response.Redirect("YX_Link.aspx");
                        }
                        else
                        {
                            if (type == "Del")
                            {

                                Exc_sql.Open();
                                YX_Title = "delete from YX_Link where YX_ID=" + Convert.ToInt16(ID);
                                Exc_sql.YX_ExecSql(YX_Title);
                                Exc_sql.Close();
                                Response.Redirect("YX_Link.aspx");

                            }
                            // Add checks RadioButton1 by default, which Button1_Click saves as
                            // type 1.
                            if (type == "Add")
                            {
                                Panel2.Visible = true; Panel1.Visible = false;
                                RadioButton1.Checked = true;
                            }
                        }
                    }
                }
            }
            // The list is shown only when YX_FS is absent, so Edit and Add leave the grid unbound.
            if (type == null)
            {
                Panel2.Visible = false;
                Panel1.Visible = true;
                bind();
            }
        }
    }
    void bind() { 
   
     
    try
        {
            Exc_sql.Open();

            // Sorting by id in descending order puts the most recently inserted links first.
            string asql = "select * from YX_Link order by YX_ID desc";
            SolsaLio_DB DrabeTra = new SolsaLio_DB();
            DataSet dst = DrabeTra.Db_ds(asql, "YX_Prodect");
            dg1.DataSource = datalistbind(dst);
            dg1.DataBind();

        }
        catch (Exception e)
        {
            Response.Write(e.Message);
        }
        finally
        {

            Exc_sql.Close();
        }

    }
    PagedDataSource datalistbind(DataSet dst) {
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
        // The page number is one-based in the URL but zero-based in CurrentPageIndex. With 45
        // links and iPage=3 the index is 2, which shows the last 5 links, and next stays unset
        // because that is the last page.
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
            // "ipage" still matches Request["iPage"] because ASP.NET request collections ignore
            // key case.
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
    /// Handler for the page dropdown: it reloads every link, pages by the selected value instead of
    /// the iPage query value, and binds dg1 itself.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "select * from YX_Link order by YX_ID desc";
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

    //是否判断
    public string Ret_stat(int bs)
    {
        // Returns HTML markup rather than plain text: exactly 1 gives the red tick span, and every
        // other value, 0 included, gives the grey cross span.
        string ret = "";
        if (bs == 1)
        {
            ret = "<span style='color:red'>√</span>";
        }
        else
        {
            ret = "<span style='color:#cccccc'>×</span>";
        }
        return ret;
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        //鼠标滑过行时
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The script is placed in the attribute name, so the rendered name="value" pair becomes an
        // inline handler that changes the row colour.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        // Checkboxes that share the name YX_CH post their checked values as one comma-joined
        // string, or post nothing when none is checked.
        string Y_id = Request.Form["YX_CH"];
        StringBuilder ids = new StringBuilder();
        if (Y_id != null)
        {
            foreach (string part in Y_id.Split(','))
            {
                int n;
                // Each part is trimmed and kept only if it parses as an int, so "3, 7,x" becomes
                // "3,7" and the statement deletes ids 3 and 7.
                if (int.TryParse(part.Trim(), out n))
                {
                    if (ids.Length > 0) ids.Append(",");
                    ids.Append(n);
                }
            }
        }
        string sql = "";
        // When no id is valid, no statement runs, but the connection is still closed and the page
        // still redirects.
        if (ids.Length > 0)
        {
            sql = "delete from YX_Link where YX_ID in (" + ids.ToString() + ")";
            Exc_sql.YX_ExecSql(sql);
        }
        Exc_sql.Close(); 
        Response.Redirect("YX_Link.aspx");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {

        // Values are read from the posted form by control name, so these fields must be present;
        // if one is missing, ToString throws on null.
        string fcName = Request["YX_fcname"].ToString();

        string YX_Logo = Request["imgUrl"].ToString();
        string YX_Url = Request["YX_fcurl"].ToString();
        int TYX_stats = 0;
        int TYX_type = 0;

        // The type stays 0 unless RadioButton1 is checked, so it is also saved as 0 when neither
        // button is checked.
        if (RadioButton1.Checked)
        {
            TYX_type = 1;

        }
        else if (RadioButton2.Checked)
        {
            TYX_type = 0;
        }
        if (tj.Checked)
        {
            TYX_stats = 1;

        }
        else
        {
            TYX_stats = 0;
        }
        int ID = 0;
        // A missing or empty HiddenField1 leaves ID at 0 and takes the insert path; Edit fills it
        // with the row id, which selects the update.
        if (Request["HiddenField1"] != null && Request["HiddenField1"] != "")
        {
            ID = Convert.ToInt32(Request["HiddenField1"]);

        }
        if (ID == 0)
        {
            string sql = "insert into YX_Link (YX_WebName,YX_Type,YX_Ver,YX_Logo,YX_Url) values (@YX_WebName,@YX_Type,@YX_Ver,@YX_Logo,@YX_Url)";
            Exc_sql.Open();
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);

            // The parameters are added in a different order from the SQL text, which does no harm
            // because SqlClient matches them by name; the VarChar size of 50 cuts longer values to
            // 50 characters.
            cmd.Parameters.Add(new SqlParameter("@YX_WebName", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_WebName"].Value = fcName;
            cmd.Parameters.Add(new SqlParameter("@YX_Type", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Type"].Value = TYX_type;
            cmd.Parameters.Add(new SqlParameter("@YX_Ver", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Ver"].Value = TYX_stats;

            cmd.Parameters.Add(new SqlParameter("@YX_Url", SqlDbType.VarChar, 50));
            
            cmd.Parameters["@YX_Url"].Value = YX_Url;
            cmd.Parameters.Add(new SqlParameter("@YX_Logo", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Logo"].Value = YX_Logo;

            cmd.ExecuteNonQuery();

            Exc_sql.Close();
        }
        else
        {
            string sql = "update yx_link set YX_WebName=@YX_WebName,YX_Type=@YX_Type,YX_Ver=@YX_Ver,YX_Url=@YX_Url,YX_logo=@YX_Logo where yx_id=@yx_id";
            Exc_sql.Open();
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            cmd.Parameters.Add(new SqlParameter("@YX_WebName", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_WebName"].Value = fcName;
            cmd.Parameters.Add(new SqlParameter("@YX_Type", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Type"].Value = TYX_type;
            cmd.Parameters.Add(new SqlParameter("@YX_Ver", SqlDbType.SmallInt));
            cmd.Parameters["@YX_Ver"].Value = TYX_stats;
            cmd.Parameters.Add(new SqlParameter("@YX_Url", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Url"].Value = YX_Url;
            cmd.Parameters.Add(new SqlParameter("@YX_Logo", SqlDbType.VarChar, 50));
            cmd.Parameters["@YX_Logo"].Value = YX_Logo;
            cmd.Parameters.Add(new SqlParameter("@yx_id", SqlDbType.Int));
            cmd.Parameters["@yx_id"].Value = ID;
            cmd.ExecuteNonQuery();
            Exc_sql.Close(); 
        }
        // The script shows an alert and then loads the plain list, so the grid is bound again on
        // that new request.
        Response.Write("<script>alert('操作成功！');location.href='YX_Link.aspx'</script>");
    }
    public string GetTypename(int typeid)
    {
        // 0 maps to the text label and any other value to the image label, matching the YX_Type
        // values 0 and 1 that Button1_Click saves.
        if (typeid == 0)
        {
            return "文字";
        }
        else
        {
            return "图片";
        }
    
    }
  
    public string dismc(int id)
    {
        string dis = "";
        Boolean stats = true;

        dis = "";
        return dis;
    }


}
