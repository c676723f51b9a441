/*
 * Manages shop templates stored in YX_ShopTemplate. The YX_FS query value picks the action:
 * delete, edit, mark one template as default, add, or, when it is absent or unknown, a paged
 * listing. Page_Load does this dispatch. The list is built by bind and datalistbind, sic rebuilds
 * it from the page drop-down, and dg1_ItemDataBound and SelRank shape each grid row. botton_Click
 * saves the add or edit form, uploading a picture and removing a replaced one through
 * DeleteTemplateImage, and Button1_Click sets the default from a posted YX_CH id.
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
public partial class Admin_YX_Shop_YX_AdminTemp : System.Web.UI.Page
{
    /// <summary>
    /// Connection helper shared by every handler within one request; each path closes it when it
    /// finishes.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

        // The title comes from the application-level "http" entry, which must be set, or ToString
        // throws.
        Page.Title = Application["http"].ToString();
        string chkAction, Flag, getId, action;
        chkAction = Request.QueryString["YX_FS"];
        Flag = Request.QueryString["Flag"];
        getId = Request.QueryString["YX_MID"];
        action = Request.QueryString["Action"];
        string sql;
        if (chkAction == "Del")
        {
            Exc_sql.Open();
            sql = "";
            // Convert.ToInt16 turns a missing YX_MID into 0 and throws for text that is not a
            // number in the Int16 range, so only a numeric id ever reaches the SQL.
            sql = "delete from YX_ShopTemplate where YX_id=" + Convert.ToInt16(getId) + "";
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
        }
        else if (chkAction == "Edit")
        {
            // Panel1 holds the list and Panel2 the form, since the list branch hides Panel2, so
            // editing shows only the form together with the current picture path.
            Panel1.Visible = false;
            imgUrl.Visible = true;
            Label3.Visible = true;
            sql = "";
            sql = "select top 1 * from YX_ShopTemplate where YX_id=" + Convert.ToInt16(getId) + "";
            SqlDataReader dr = Exc_sql.Re_dr(sql);
            if (dr.Read())
            {
                // Columns are read by position: 0 id, 1 name, 2 yx_shoptemplateexc, 3 picture
                // path, 4 CSS name. These match the columns botton_Click writes back.
                TextBox1.Text = dr[1].ToString();
                TextBox2.Text = dr[4].ToString();
                TextBox3.Text = dr[2].ToString();
                // The picture path is filled only on first load, so a path placed in imgUrl before
                // a postback survives. The text boxes are refilled on every load, which is why
                // botton_Click reads them from Request.Form.
                if (!IsPostBack) imgUrl.Text = dr[3].ToString();
                // A non-empty hidden id makes botton_Click update this row rather than insert a
                // new one.
                HiddenField1.Value = dr[0].ToString();
            }
            dr.Close();
            Exc_sql.Close();

        }
        else if (chkAction == "SZ")
        {
            // Clearing every row before setting the chosen one leaves at most one row marked
            // default. For example, choosing id 7 turns the old default's 1 into 0 and row 7's
            // into 1.
            sql = "update YX_ShopTemplate set YX_default=0";
            Exc_sql.YX_ExecSql(sql);
            sql = "update YX_ShopTemplate set YX_default=1 where yx_id=" + Convert.ToInt16(getId);
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            Response.Redirect("YX_AdminTemp.aspx");
            Response.End();
        }
        else if (chkAction == "Add")
        {
            // The form stays empty and HiddenField1 has no id, so botton_Click inserts.
            Panel1.Visible = false;
        }
        else
        {
            // With no recognised action, the list is shown and the form panel is hidden.
            bind();
            Panel2.Visible = false;
        }
    }
    /// <summary>
    /// Clears YX_SHE in YX_UserInfo for the given user on its own connection, then returns to the
    /// template list.
    /// </summary>
    void SH(int ID)
    {
        string sql = "update YX_UserInfo set YX_SHE=0 where YX_UserID=" + ID + "";
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
        Exc_sql.Open();
        Exc_sql.YX_ExecSql(sql);
        Exc_sql.Close();
        Response.Redirect("YX_AdminTemp.aspx");
    }
    /// <summary>
    /// Loads every template, newest id first, into a DataSet and binds the page that datalistbind
    /// selects. Any exception text is written into the response, and the shared connection is
    /// closed either way.
    /// </summary>
    void bind()
    {
        try
        {
            string sql = "";
            Exc_sql.Open();
            sql = "select * from YX_ShopTemplate order by YX_id desc";
            SolsaLio_DB changedb = new SolsaLio_DB();
            DataSet ds = changedb.Db_ds(sql, "YX_ShopTemplate");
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
    /// <summary>
    /// Wraps the first table in a 20-row PagedDataSource and selects the 1-based iPage request
    /// value, or 1 when it is absent. It also fills the page labels and navigation links. With 45
    /// rows PageCount is 3, and iPage=2 gives CurrentPageIndex 1, which holds rows 21 to 40.
    /// </summary>
    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource objPage = new PagedDataSource();
        objPage.DataSource = dst.Tables[0].DefaultView;
        objPage.AllowPaging = true;
        objPage.PageSize = 20;

        int CurPage;
        int i;
        if (Request["iPage"] != null)
        {
            CurPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            CurPage = 1;
        }
        objPage.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + objPage.PageCount + "页";
        Label2.Text = "共有" + objPage.DataSourceCount + "条记录　" + objPage.PageSize + "/页";
        // Prev and next links are set only when a neighbouring page exists, and the Stat value is
        // carried along unchanged. The next link uses the name ipage, which still matches because
        // request collection keys compare without regard to case.
        if (!objPage.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"];

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Stat=" + Request["Stat"];
        if (!objPage.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount + "&Stat=" + Request["Stat"];
        // The drop-down is filled only on first load. On postbacks its items come back from view
        // state, so adding them again would duplicate them.
        if (!IsPostBack)
        {
            for (i = 1; i < objPage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return objPage;
    }
    /// <summary>
    /// Builds the same listing as bind and datalistbind, but takes the page number from the iPage
    /// drop-down selection instead of the query string, then binds dg1.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        string sql = "";
        sql = "select * from YX_ShopTemplate order by YX_id desc";
        SolsaLio_DB changedb = new SolsaLio_DB();
        DataSet ds = changedb.Db_ds(sql, "YX_ShopTemplate");
        PagedDataSource objPage = new PagedDataSource();
        objPage.DataSource = ds.Tables[0].DefaultView;
        objPage.AllowPaging = true;
        objPage.PageSize = 20;

        int CurPage;
        int i;
        if (iPage.SelectedValue != null)
        {
            CurPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            CurPage = 1;
        }
        objPage.CurrentPageIndex = CurPage - 1;
        Label1.Text = "当前页：第" + CurPage.ToString() + "/" + objPage.PageCount + "页";
        Label2.Text = "共有" + objPage.DataSourceCount + "条记录　" + objPage.PageSize + "/页";
        if (!objPage.IsFirstPage)
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (CurPage - 1) + "&Stat=" + Request["Stat"];

        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=1" + "&Stat=" + Request["Stat"];
        if (!objPage.IsLastPage)
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (CurPage + 1) + "&Stat=" + Request["Stat"];
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + objPage.PageCount + "&Stat=" + Request["Stat"];
        if (!IsPostBack)
        {
            for (i = 1; i < objPage.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = objPage;
        dg1.DataBind();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        //鼠标经过时,颜色发生变化
        if (e.Item.ItemIndex == -1) return;

        // Each attribute renders as name="value". The key "onMouseOver=this.style.backgroundColor"
        // therefore produces onMouseOver=this.style.backgroundColor="#DBE3FA", an inline script
        // that sets the row colour.
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#DBE3FA");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }
    /// <summary>
    /// Maps the YX_default flag to display text: 1 gives the default label, and any other value
    /// gives the "no" label.
    /// </summary>
    public string SelRank(int id)
    {
        string _retrunsel = "";
        if (id == 1)
        {
            _retrunsel = "默认";
        }
        else
        {
            _retrunsel = "否";
        }
        return _retrunsel;
    }
    /// <summary>
    /// Saves the form. With no id in HiddenField1 it inserts a new template; otherwise it updates
    /// that row. Text comes from Request.Form because the Edit branch of Page_Load resets the text
    /// boxes before this handler runs. Single quotes in each text value are doubled before it is
    /// placed in a SQL string literal.
    /// </summary>
    protected void botton_Click(object sender, EventArgs e)
    {
        string sql = "";
        string upfilename = "";
        string avueavu = "";
        string XK_UserMem = "";
        string Xk_UserAd = "";
        string XK_UserArg = "";
        XK_UserMem = Request.Form["TextBox1"].ToString();
        Xk_UserAd = Request.Form["TextBox3"].ToString();
        XK_UserArg = imgUrl.Text.ToString();
        XK_UserMem = Request.Form["TextBox1"].ToString();
        string cssname = Request.Form["TextBox2"].ToString();
        if (HiddenField1.Value == "")
        {
            // A picture is uploaded only when a file was chosen. UploadFilePic gets the folder,
            // web path, allowed extensions and a limit of 500, and its _NewFileName is stored.
            // With no file, the insert stores an empty path.
            if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
            {
                UploadFilePic abc = new UploadFilePic();
                abc._dirUrl = "\\YX_Image\\ShopTemplate\\";
                abc._weburl = "YX_Image/ShopTemplate/";
                abc._PicType = "jpeg|jpg|bmp|gif";
                abc.FileLength = 500;
                abc.UploadPic(photo);
                upfilename = abc._NewFileName;
            }

            sql = "insert into YX_ShopTemplate(YX_shopTemplatename,yx_shoptemplateexc,yx_shoptemppic,yx_cssname) values('" + XK_UserMem.Replace("'", "''") + "','" + Xk_UserAd.Replace("'", "''") + "','" + upfilename.Replace("'", "''") + "','" + cssname.Replace("'", "''") + "')";
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            // Show_Msg receives the success text and the list page to return to.
            DrabeTra.DrabeTra_fc.Show_Msg("增加成功", "YX_AdminTemp.aspx");
        }
        else
        {
            // On edit, a new upload replaces the stored path and the previous file is deleted.
            // With no upload, the path already in imgUrl is kept.
            if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
            {
                UploadFilePic abc = new UploadFilePic();
                abc._dirUrl = "\\YX_Image\\ShopTemplate\\";
                abc._weburl = "YX_Image/ShopTemplate/";
                abc._PicType = "jpeg|jpg|bmp|gif";
                abc.FileLength = 500;
                abc.UploadPic(photo);
                upfilename = abc._NewFileName;
                if (imgUrl.Text.ToString() != "")
                {
                    DeleteTemplateImage(imgUrl.Text.ToString());
                }
            }
            else
            {
                upfilename = imgUrl.Text.ToString();
            }
            // Convert.ToInt32 on the hidden id throws for a non-numeric value before any SQL runs.
            sql = "update YX_ShopTemplate set YX_shopTemplatename='" + XK_UserMem.Replace("'", "''") + "',yx_shoptemplateexc='" + Xk_UserAd.Replace("'", "''") + "',yx_shoptemppic='" + upfilename.Replace("'", "''") + "',yx_cssname='" + cssname.Replace("'", "''") + "' where YX_id=" + Convert.ToInt32(HiddenField1.Value) + "";
            Exc_sql.YX_ExecSql(sql);
            Exc_sql.Close();
            DrabeTra.DrabeTra_fc.Show_Msg("修改成功", "YX_AdminTemp.aspx");
        }
    }
    /// <summary>
    /// Deletes a stored picture only when its resolved full path lies inside YX_Image\ShopTemplate
    /// under the site root. GetFullPath resolves "..", so a path such as
    /// YX_Image/ShopTemplate/../x.jpg ends outside the folder and is left alone.
    /// </summary>
    private void DeleteTemplateImage(string relativePath)
    {
        string root = Server.MapPath("~");
        string baseDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, "YX_Image\\ShopTemplate"));
        // The trailing separator keeps a sibling folder such as ShopTemplateOld from passing the
        // prefix test.
        if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += System.IO.Path.DirectorySeparatorChar;
        }
        // The stored path is relative, such as YX_Image/ShopTemplate/a.jpg. Appended to a root
        // ending in a separator and then normalised, it becomes root\YX_Image\ShopTemplate\a.jpg,
        // which passes the check.
        string target = System.IO.Path.GetFullPath(root + relativePath);
        if (target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            System.IO.File.Delete(target);
        }
    }
    /// <summary>
    /// Makes the template named by the posted YX_CH field the default, and does nothing when
    /// Checknumber returns 0. The old default is cleared before the new one is set, the same order
    /// used by the SZ branch.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int ID = DrabeTra.DrabeTra_fc.Checknumber(Request["YX_CH"]);
        if (ID != 0)
        {
            string FileSql = "Update YX_SHOPTemplate set YX_default=0 where  YX_default=1";
            Exc_sql.YX_ExecSql(FileSql);
            FileSql = "Update YX_SHOPTemplate set YX_default=1 where YX_ID=" + ID + "";
            Exc_sql.YX_ExecSql(FileSql);
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "YX_AdminTemp.aspx");
        }
    }
}
