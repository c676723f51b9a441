/*
 * Runs an admin page that lists, adds, edits and deletes rows of the YX_Ad table. Page_Load reads
 * the YX_FS query value to pick which of seven panels is visible. No value shows the paged list,
 * Add, Slide and dob show the three add forms, and Edit loads the row named by YX_MID into one of
 * three edit forms according to its YX_AdType. The list is filtered by YX_Flag and paged 20 rows
 * at a time, either by bind and datalistbind or by sic when a page is picked from the drop-down.
 * Each button handler opens the shared Exc_sql connection and runs one insert, update or delete.
 * It then closes the connection and, except when a delete finds nothing to remove, redirects to
 * the bare list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Sql;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using DrabeTra;

public partial class Admin_Ad_YX_AdminAd : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every method on the page. Each method opens it before use and closes it
    /// afterwards, and the save handlers build their SqlCommand on its con property.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();

    /// <summary>
    /// Read when the page object is created for a request, so it holds the YX_Flag of the current
    /// URL. The paging links carry it forward so the filter survives page changes. Page_Load
    /// replaces a missing value with "0", but sic uses it as read, and Convert.ToInt16 turns null
    /// into 0 there too.
    /// </summary>
    string Flag = HttpContext.Current.Request.QueryString["YX_Flag"];
    protected void Page_Load(object sender, EventArgs e)
    {
        // Application["http"] has to be set before any request arrives, or ToString throws
        // NullReferenceException.
        Page.Title = Application["http"].ToString();

        string str = Request.QueryString["YX_FS"];
        string YX_MID = Request.QueryString["YX_MID"];
        int Types;
        /*判断相关*/
        if (!IsPostBack)
        {
            // Controls are filled only on the first GET. On a postback the save handlers read the
            // controls as the user left them, and refilling them here would overwrite those edits.
            if (str == "Edit")
            {
                DrabeTra.DrabeTra_fc.Check_num(YX_MID);
                int ID;
                // Convert.ToInt16 limits IDs to 32767, so a larger YX_MID throws
                // OverflowException. The Edit save handlers repeat the same conversion.
                ID = Convert.ToInt16(YX_MID);
                Exc_sql.Open();
                SqlDataReader dr = Exc_sql.Re_dr(ID, "YX_Ad");
                // Only the first row read is used. If no row comes back, no form is filled and the
                // panels keep their markup defaults.
                if (dr.Read())
                {

                    Types = Convert.ToInt16(dr["YX_AdType"]);
                    // The stored type picks the edit panel. Types 1, 2 and 5 share Panel3 and
                    // differ only in which radio button is checked, 3 uses Panel5 and 4 uses
                    // Panel7. Any other value fills nothing.
                    switch (Types)
                    {
                        case 1:
                            RadioButton1.Checked = true;
                            TextBox1.Text = dr["YX_AdName"].ToString();
                            // imgUrl is an HTML control, so the address sits in Value rather than
                            // Text, and Button3_Click1 reads it back from the same property.
                            imgUrl.Value = dr["YX_AdAddr"].ToString();
                            TextBox4.Text = dr["YX_AdUrl"].ToString();
                            TextBox6.Text = dr["YX_AdWidth"].ToString();
                            TextBox8.Text = dr["YX_AdHeight"].ToString();
                            TextBox3.Text = dr["YX_AdExp"].ToString();
                            TextBox7.Text = dr["YX_AdBz"].ToString();
                            Panel1.Visible = false;
                            Panel2.Visible = false;
                            Panel3.Visible = true;
                            Panel4.Visible = false;
                            Panel5.Visible = false;
                            Panel6.Visible = false;
                            Panel7.Visible = false;
                            break;
                        case 2:
                            RadioButton2.Checked = true;//Flash
                            TextBox1.Text = dr["YX_AdName"].ToString();
                            imgUrl.Value = dr["YX_AdAddr"].ToString();
                            TextBox4.Text = dr["YX_AdUrl"].ToString();
                            TextBox6.Text = dr["YX_AdWidth"].ToString();
                            TextBox8.Text = dr["YX_AdHeight"].ToString();
                            TextBox3.Text = dr["YX_AdExp"].ToString();
                            TextBox7.Text = dr["YX_AdBz"].ToString();
                            Panel1.Visible = false;
                            Panel2.Visible = false;
                            Panel3.Visible = true;
                            Panel4.Visible = false;
                            Panel5.Visible = false;
                            Panel6.Visible = false;
                            Panel7.Visible = false;
                            break;
                        case 3:
                            RadioButton16.Checked = true;//幻灯片 
                            TextBox19.Text = dr["YX_AdName"].ToString();
                            TextBox23.Text = dr["YX_AdExp"].ToString();
                            // The stored address is shown as is. Button8_Click passes it through
                            // UpPicStr when saving, which may drop one final character.
                            imgUrlx2.Text = dr["YX_AdAddr"].ToString();
                            TextBox21.Text = dr["YX_AdWidth"].ToString();
                            TextBox22.Text = dr["YX_AdHeight"].ToString();
                            TextBox20.Text = dr["YX_AdUrl"].ToString();
                            TextBox24.Text = dr["YX_AdBz"].ToString();
                            Panel1.Visible = false;
                            Panel2.Visible = false;
                            Panel3.Visible = false;
                            Panel4.Visible = false;
                            Panel6.Visible = false;
                            Panel5.Visible = true;
                            Panel7.Visible = false;
                            break;
                        case 4:
                            RadioButton3.Checked = true;//对联
                            TextBox32.Text = dr["YX_AdName"].ToString();
                            TextBox34.Text = dr["YX_AdUrl"].ToString();
                            // Button12_Click also passes this field through UpPicStr when saving.
                            TextBox33.Text = dr["YX_AdAddr"].ToString();
                            TextBox35.Text = dr["YX_AdWidth"].ToString();
                            TextBox36.Text = dr["YX_AdHeight"].ToString();
                            TextBox37.Text = dr["YX_AdExp"].ToString();
                            TextBox38.Text = dr["YX_AdBz"].ToString();
                            Panel1.Visible = false;
                            Panel2.Visible = false;
                            Panel3.Visible = false;
                            Panel4.Visible = false;
                            Panel6.Visible = false;
                            Panel5.Visible = false;
                            Panel7.Visible = true;
                            break;
                        case 5:
                            RadioButton6.Checked = true;
                            TextBox1.Text = dr["YX_AdName"].ToString();
                            imgUrl.Value = dr["YX_AdAddr"].ToString();
                            TextBox4.Text = dr["YX_AdUrl"].ToString();
                            TextBox6.Text = dr["YX_AdWidth"].ToString();
                            TextBox8.Text = dr["YX_AdHeight"].ToString();
                            TextBox3.Text = dr["YX_AdExp"].ToString();
                            TextBox7.Text = dr["YX_AdBz"].ToString();
                            Panel1.Visible = false;
                            Panel2.Visible = false;
                            Panel3.Visible = true;
                            Panel4.Visible = false;
                            Panel5.Visible = false;
                            Panel6.Visible = false;
                            Panel7.Visible = false;
                            break;

                    }
                }
                // The reader is closed before the connection; only the Edit branch opens either of
                // them during Page_Load.
                dr.Close();
                Exc_sql.Close();
            }
            else if (str == "Add")//添加广告图类型
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                Panel3.Visible = false;
                Panel4.Visible = false;
                Panel5.Visible = false;
                Panel6.Visible = false;
                Panel7.Visible = false;
                // The add form starts with type 1 checked and with width and height set to "0".
                // That way Button1_Click1 can convert them with Convert.ToInt16 even if the user
                // leaves them untouched.
                RadioButton4.Checked = true;
                TextBox9.Text = "0";
                TextBox10.Text = "0";
            }
            else if (str == "Slide") //幻灯片广告
            {
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = false;
                Panel4.Visible = true;
                Panel5.Visible = false;
                Panel6.Visible = false;
                Panel7.Visible = false;
                // Same defaults for the slideshow form read by Button6_Click. Clearing either box
                // makes its Convert.ToInt16 throw FormatException.
                RadioButton12.Checked = true;
                TextBox15.Text = "0";
                TextBox16.Text = "0";
            }
            else if (str == "dob")//对联广告
            {
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = false;
                Panel4.Visible = false;
                Panel5.Visible = false;
                Panel6.Visible = true;
                Panel7.Visible = false;
                // Defaults for the couplet add form that Button10_Click reads.
                RadioButton9.Checked = true;
                TextBox28.Text = "0";
                TextBox29.Text = "0";
            }
            else if (str == null)//广告查看列表
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                Panel3.Visible = false;
                Panel4.Visible = false;
                Panel5.Visible = false;
                Panel6.Visible = false;
                Panel7.Visible = false;
                // A missing YX_Flag means the unfiltered list. Setting the field here also makes
                // the paging links built in datalistbind carry YX_Flag=0.
                if (Flag == null)
                {
                    Flag = "0";
                }
                bind(Flag);
            }
        }
    }
    /// <summary>
    /// 数据绑定
    /// </summary>
    private void bind(string flag)
    {
        // Any exception in this block, such as a non-numeric flag or a failing query, is swallowed
        // and leaves the grid unbound. finally still closes Exc_sql.
        try
        {
            // Flag 0 lists all ads, newest YX_ID first. Flags 1 to 5 each list one YX_AdType with
            // no ORDER BY. Any other number leaves sql empty.
            int Cflag = Convert.ToInt16(flag);
            string sql = "";
            Exc_sql.Open();
            switch (Cflag)
            {
                case 0: sql = "select * from YX_Ad order by YX_ID desc"; break;
                case 1: sql = "select * from YX_Ad  where YX_AdType=1 "; break;
                case 2: sql = "select * from YX_Ad  where YX_AdType=2 "; break;
                case 3: sql = "select * from YX_Ad  where YX_AdType=3"; break;
                case 4: sql = "select * from YX_Ad where YX_AdType=4 "; break;
                case 5: sql = "select * from YX_Ad where YX_AdType=5 "; break;
            }
            // The list query runs through a new SolsaLio_DB object, not through Exc_sql.
            SolsaLio_DB db = new SolsaLio_DB();
            DataSet ds = db.Db_ds(sql, "YX_Prodect");
            dg1.DataSource = datalistbind(ds);
            dg1.DataBind();
        }
        catch (Exception)
        { }
        finally
        {
            Exc_sql.Close();
        }
    }
    /// <summary>
    /// Wraps the first table of dst in a 20-row PagedDataSource and takes the page number from the
    /// iPage request value. It sets the page labels and the four navigation links, and fills the
    /// page drop-down on first load. Example: 45 rows give PageCount 3, and iPage=3 gives
    /// CurrentPageIndex 2, showing rows 41 to 45.
    /// </summary>
    PagedDataSource datalistbind(DataSet dst)
    {
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = dst.Tables[0].DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int iCurrentPage;
        // The value normally arrives in the URLs of the prev, next, start and max links built
        // below. A non-numeric value makes Convert.ToInt32 throw, and bind's catch swallows that.
        if (Request["iPage"] != null)
        {
            iCurrentPage = Convert.ToInt32(Request["iPage"]);
        }
        else
        {
            iCurrentPage = 1;
        }

        // PagedDataSource counts pages from zero while the URL counts from one, hence the
        // subtraction.
        ps.CurrentPageIndex = iCurrentPage - 1;
        Label1.Text = "当前页：第" + iCurrentPage.ToString() + "/" + ps.PageCount + "页";
        Label2.Text = "共有" + ps.DataSourceCount + "条记录　" + ps.PageSize + "/页";
        // prev and next get a URL only when there is a page on that side; otherwise they keep the
        // NavigateUrl from the markup. start and max are always set.
        if (!ps.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iCurrentPage) - 1) + "&YX_Flag=" + Flag;
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1 + "&YX_Flag=" + Flag;
        if (!ps.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iCurrentPage) + 1) + "&YX_Flag=" + Flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + ps.PageCount + "&YX_Flag=" + Flag;
        // Items are added only on first load. On postbacks the list is left as it is, so adding
        // again would repeat every page number.
        if (!IsPostBack)
        {
            for (int i = 1; i < ps.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        return ps;
    }
    /// <summary>
    /// Handler for choosing a page from the drop-down. It repeats the query and paging from bind
    /// and datalistbind, but takes the page from the selected item instead of the request. Filters
    /// 0 to 5 get SQL here, as in bind.
    /// </summary>
    protected void sic(object sender, EventArgs e)
    {
        // Flag comes from the URL the postback was sent to. A missing value converts to 0 here,
        // giving the unfiltered list.
        int Cflag = Convert.ToInt16(Flag);
        string sql = "";
        switch (Cflag)
        {
            case 0: sql = "select * from YX_Ad order by YX_ID desc"; break;
            case 1: sql = "select * from YX_Ad  where YX_AdType=1"; break;
            case 2: sql = "select * from YX_Ad where YX_AdType=2 "; break;
            case 3: sql = "select * from YX_Ad where YX_AdType=3 "; break;
            case 4: sql = "select * from YX_Ad where YX_AdType=4 "; break;
            case 5: sql = "select * from YX_Ad where YX_AdType=5 "; break;
        }
        SolsaLio_DB db = new SolsaLio_DB();
        // Unlike bind, this call has no try around it, so a query failure propagates out of the
        // handler.
        DataSet ds = db.Db_ds(sql, "loginfo");
        PagedDataSource ps = new PagedDataSource();
        ps.DataSource = ds.Tables[0].DefaultView;
        ps.AllowPaging = true;
        ps.PageSize = 20;
        int iCurrentPage;
        // Each item's value is the one-based page number stored by datalistbind. Choosing item "3"
        // shows rows 41 to 60.
        if (iPage.SelectedValue != null)
        {
            iCurrentPage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            iCurrentPage = 1;
        }
        ps.CurrentPageIndex = iCurrentPage - 1;
        Label1.Text = "当前页：第" + iCurrentPage.ToString() + "/" + ps.PageCount + "页";
        Label2.Text = "共有" + ps.DataSourceCount + "条记录　" + ps.PageSize + "/页";
        if (!ps.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (Convert.ToInt32(iCurrentPage) - 1) + "&YX_Flag=" + Flag;
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1 + "&YX_Flag=" + Flag;
        
        if (!ps.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (Convert.ToInt32(iCurrentPage) + 1) + "&YX_Flag=" + Flag;
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + ps.PageCount + "&YX_Flag=" + Flag;
        // sic runs during a postback, so this loop is skipped and the drop-down keeps its items
        // and selection.
        if (!IsPostBack)
        {
            for (int i = 1; i < ps.PageCount + 1; i++)
            {
                iPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
            }
        }
        dg1.DataSource = ps;
        dg1.DataBind();
    }
    /// <summary>
    /// Looks up a YX_ProductClass row by ID and returns its YX_ClassName. It returns an empty
    /// string when no row is read or the lookup fails, and a failure's message is written straight
    /// into the response.
    /// </summary>
    public string Ret_name(int YX_ID)
    {
        string strReturn = "";
        try
        {
            Exc_sql.Open();
            SqlDataReader dr = Exc_sql.Re_dr(YX_ID, "YX_ProductClass");
            if (dr.Read())
            {
                strReturn = dr["YX_ClassName"].ToString();
            }
        }
        catch (Exception E)
        {
            Response.Write(E.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
        return strReturn;
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header, footer and pager rows, so only data rows get the colour
        // attributes.
        if (e.Item.ItemIndex == -1) return;
        //鼠标相关的设置
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    protected void Button2_Click(object sender, EventArgs e)//删除
    {
        //获取CheckBox选择的值
        string mystr = SafeIdList(Request.Form["YX_CH"]);
        // If nothing is ticked or no part is numeric, the result is null or empty. The handler
        // then returns without touching the database or redirecting.
        if (string.IsNullOrEmpty(mystr))
        {
            return;
        }
        // delJS has to run first: it reads YX_AdName from the rows about to be deleted to locate
        // their script files, and those rows are gone after the delete. It opens and closes
        // Exc_sql itself and finishes before the Open below.
        delJS(mystr);
        Exc_sql.Open();
        // mystr holds only integers rebuilt by SafeIdList, which is what lets it be placed
        // directly inside the IN list. ASP.NET posts same-named YX_CH checkboxes as one
        // comma-joined value.
        string sq = "delete From YX_Ad where YX_ID in (" + mystr + ")";
        Exc_sql.YX_ExecSql(sq);
        Exc_sql.Close();
        Response.Redirect("YX_AdminAd.aspx");
    }

    //只保留数字ID
    private string SafeIdList(string ids)
    {
        // Null stays null. Otherwise each comma-separated part is trimmed, kept only if
        // int.TryParse accepts it, and rewritten from the parsed number: " 5, x,012,7" becomes
        // "5,12,7". If no part is valid the result is empty, not null.
        if (ids == null)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder();
        foreach (string part in ids.Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
            {
                // The comma goes before every number except the first, so the list never has a
                // leading or trailing comma even when parts are dropped.
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(n);
            }
        }
        return sb.ToString();
    }

    //====================修改图片
    protected void Button3_Click1(object sender, EventArgs e)
    {
        // Saves the shared Panel3 form for types 1, 2 and 5 back to the row named by YX_MID in the
        // URL.
        string str = Request.QueryString["YX_MID"];
        DrabeTra.DrabeTra_fc.Check_num(str);
        // Starts at 1 and is overwritten by each checked button in turn. If more than one were
        // checked the last test would win, and if none is checked type 1 is saved.
        int Types = 1;
        if (RadioButton1.Checked == true)
        {
            Types = 1;
        }
        if (RadioButton2.Checked == true)
        {
            Types = 2;
        }
        if (RadioButton6.Checked == true)
        {
            Types = 5;
        }
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("update YX_Ad set YX_AdType=@YX_AdType,YX_AdName=@YX_AdName,YX_AdUrl=@YX_AdUrl,");
        sb.Append("YX_AdExp=@YX_AdExp,YX_AdWidth=@YX_AdWidth,YX_AdHeight=@YX_AdHeight,");
        // The ID goes into the SQL text instead of a parameter. Convert.ToInt16 makes it a number
        // first, so a non-numeric value throws before the command is built.
        sb.Append("YX_AdAddr=@YX_AdAddr,YX_AdBz=@YX_AdBz,YX_Addtime=@YX_Addtime where YX_ID=" + Convert.ToInt16(str) + "");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_AdName"].Value = TextBox1.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox4.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox3.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        // A blank or non-numeric width or height throws FormatException here, before
        // ExecuteNonQuery. A value over 32767 throws OverflowException.
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox6.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox8.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 1000));
        sqy.Parameters["@YX_AdAddr"].Value = imgUrl.Value;
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_AdBz"].Value = TextBox7.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        // The redirect drops YX_FS, YX_MID and YX_Flag, so the browser lands on page 1 of the
        // unfiltered list.
        Response.Redirect("YX_AdminAd.aspx");
    }

    /// <summary>
    /// 返回广告类型
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public string RetAdName(int ID)
    {
        // Each type from 1 to 5 gets a fixed label (1 image, 3 slideshow, 4 couplet, 5 floating
        // ad), and any other value returns an empty string.
        string Types = "";
        switch (ID)
        {
            case 1:
                Types = "图片广告";
                break;
            case 2:
                Types = "Flash广告";
                break;
            case 3:
                Types = "幻灯片广告";
                break;
            case 4:
                Types = "对联广告";
                break;
            case 5:
                Types = "漂浮广告";
                break;
        }
        return Types;
    }

    //添加图片广告
    protected void Button1_Click1(object sender, EventArgs e)
    {
        // Inserts a type 1, 2 or 5 ad from the form shown for YX_FS=Add; the type comes from
        // RadioButton4, RadioButton5 or RadioButton7, tested in that order.
        int Types = 1;
        if (RadioButton4.Checked == true)
        {
            Types = 1;
        }
        if (RadioButton5.Checked == true)
        {
            Types = 2;
        }
        if (RadioButton7.Checked == true)
        {
            Types = 5;
        }
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("insert into YX_Ad (YX_AdType,YX_AdName,YX_AdUrl,YX_AdExp,YX_AdWidth,YX_AdHeight,YX_AdAddr,YX_AdBz,YX_Addtime) values");
        sb.Append("(@YX_AdType,@YX_AdName,@YX_AdUrl,@YX_AdExp,@YX_AdWidth,@YX_AdHeight,@YX_AdAddr,@YX_AdBz,@YX_Addtime)");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_AdName"].Value = TextBox2.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox5.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox12.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox9.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox10.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 1000));
        // The address is read from T1.Value, not from a TextBox like the other fields of this
        // form.
        sqy.Parameters["@YX_AdAddr"].Value = T1.Value;
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 200));
        sqy.Parameters["@YX_AdBz"].Value = TextBox11.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        Response.Redirect("YX_AdminAd.aspx");
    }

    //删除指定文件
    private void delJS(string id)
    {
        // Loads the rows whose IDs are in the comma-separated list. For each one it deletes the
        // file Include\Ad\<YX_AdName>.JS under the application folder, skipping any file that does
        // not exist.
        Exc_sql.Open();
        string str = "";
        // id is put into the SQL as is; the only caller passes the output of SafeIdList.
        SqlDataReader dr = Exc_sql.Re_dr("select * from YX_Ad where YX_ID in (" + id + ")");
        try
        {
            while (dr.Read())
            {
                str = Server.MapPath("~") + "Include\\Ad\\" + dr["YX_AdName"].ToString() + ".JS";
                if (File.Exists(str))
                {
                    File.Delete(str);
                }
            }
        }
        catch (Exception E)
        {
            // Errors are rethrown wrapped, with the original as InnerException, so the delete in
            // Button2_Click does not run after a failure here. finally still closes the reader and
            // the connection.
            throw new Exception(E.Message, E);
        }
        finally
        {
            dr.Close();
            Exc_sql.Close();
        }
    }


    //幻灯片广告=============================================
    protected void Button6_Click(object sender, EventArgs e)
    {
        // Inserts a slideshow ad (type 3) from the form shown for YX_FS=Slide. Its address is
        // taken from imgUrlx unchanged, unlike the slideshow edit and both couplet handlers, which
        // pass it through UpPicStr.
        int Types = 3;
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("insert into YX_Ad (YX_AdType,YX_AdName,YX_AdUrl,YX_AdExp,YX_AdWidth,YX_AdHeight,YX_AdAddr,YX_AdBz,YX_Addtime) values");
        sb.Append("(@YX_AdType,@YX_AdName,@YX_AdUrl,@YX_AdExp,@YX_AdWidth,@YX_AdHeight,@YX_AdAddr,@YX_AdBz,@YX_Addtime)");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdName"].Value = TextBox13.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox14.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox17.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox15.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox16.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 2000));
        sqy.Parameters["@YX_AdAddr"].Value = imgUrlx.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 200));
        sqy.Parameters["@YX_AdBz"].Value = TextBox18.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        Response.Redirect("YX_AdminAd.aspx");
    }


    //修改幻灯片广告
    protected void Button8_Click(object sender, EventArgs e)//保存修改幻灯片广告
    {
        string ID = Request.QueryString["YX_MID"];//获取ID值
        DrabeTra.DrabeTra_fc.Check_num(ID);//检查是否Int
        // The type is fixed at 3, so this form cannot change an ad's type.
        int Types = 3;
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("update YX_Ad set YX_AdType=@YX_AdType,YX_AdName=@YX_AdName,YX_AdUrl=@YX_AdUrl,");
        sb.Append("YX_AdExp=@YX_AdExp,YX_AdWidth=@YX_AdWidth,YX_AdHeight=@YX_AdHeight,");
        sb.Append("YX_AdAddr=@YX_AdAddr,YX_AdBz=@YX_AdBz,YX_Addtime=@YX_Addtime where YX_ID=" + Convert.ToInt16(ID) + "");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdName"].Value = TextBox19.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox20.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox23.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox21.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox22.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 2000));
        // A "|" is appended first, and UpPicStr then drops the final character if the text
        // contains a word character followed by a pipe.
        sqy.Parameters["@YX_AdAddr"].Value = UpPicStr(imgUrlx2.Text + "|", "\\w\\|");
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 200));
        sqy.Parameters["@YX_AdBz"].Value = TextBox24.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        Response.Redirect("YX_AdminAd.aspx");
    }
    private string UpPicStr(string str, string reg)
    {
        // If reg matches anywhere in str, the last character is dropped; otherwise str is returned
        // unchanged. With the callers' text + "|" and \w\|, "a.jpg|b.jpg" becomes "a.jpg|b.jpg|",
        // "g|" matches, and "a.jpg|b.jpg" comes back. "a.jpg|" returns "a.jpg|", and an empty text
        // gives "|", which does not match and is stored as "|".
        bool Flag = false;
        Flag = System.Text.RegularExpressions.Regex.IsMatch(str, reg);
        string StrF;
        if (Flag == true)
        {
            // The match need not be at the end. For "a|b/", the input "a|b/|" matches at "a|" and
            // returns "a|b/". Any match needs at least two characters, so aL is never below 1.
            int aL = str.Length - 1;
            StrF = str.Substring(0, aL);
        }
        else
        {
            StrF = str;
        }
        return StrF;
    }


    //对联广告添加===============================================
    protected void Button10_Click(object sender, EventArgs e)
    {
        // Inserts a couplet ad (type 4) from the form shown for YX_FS=dob, using the defaults set
        // in Page_Load for width and height.
        int Types = 4;
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("insert into YX_Ad (YX_AdType,YX_AdName,YX_AdUrl,YX_AdExp,YX_AdWidth,YX_AdHeight,YX_AdAddr,YX_AdBz,YX_Addtime) values");
        sb.Append("(@YX_AdType,@YX_AdName,@YX_AdUrl,@YX_AdExp,@YX_AdWidth,@YX_AdHeight,@YX_AdAddr,@YX_AdBz,@YX_Addtime)");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_AdName"].Value = TextBox25.Text;
        // The couplet link allows 500 characters, as the other forms do.
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox27.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox30.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox28.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox29.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 2000));
        // The couplet address goes through UpPicStr in the same way as in Button12_Click.
        sqy.Parameters["@YX_AdAddr"].Value = UpPicStr(TextBox26.Text + "|", "\\w\\|");
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 200));
        sqy.Parameters["@YX_AdBz"].Value = TextBox31.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        Response.Redirect("YX_AdminAd.aspx");
    }

    //对联广告修改
    protected void Button12_Click(object sender, EventArgs e)//保存修改对联广告
    {
        string ID = Request.QueryString["YX_MID"];//获取ID值
        DrabeTra.DrabeTra_fc.Check_num(ID);//检查是否Int
        // The type is fixed at 4. The fields come from Panel7, which the Edit branch of Page_Load
        // fills for type 4 rows.
        int Types = 4;
        Exc_sql.Open();
        StringBuilder sb = new StringBuilder();
        sb.Append("update YX_Ad set YX_AdType=@YX_AdType,YX_AdName=@YX_AdName,YX_AdUrl=@YX_AdUrl,");
        sb.Append("YX_AdExp=@YX_AdExp,YX_AdWidth=@YX_AdWidth,YX_AdHeight=@YX_AdHeight,");
        sb.Append("YX_AdAddr=@YX_AdAddr,YX_AdBz=@YX_AdBz,YX_Addtime=@YX_Addtime where YX_ID=" + Convert.ToInt16(ID) + "");
        SqlCommand sqy = new SqlCommand(sb.ToString(), Exc_sql.con);
        sqy.Parameters.Add(new SqlParameter("@YX_AdType", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdType"].Value = Types;
        sqy.Parameters.Add(new SqlParameter("@YX_AdName", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_AdName"].Value = TextBox32.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdUrl", SqlDbType.VarChar, 500));
        sqy.Parameters["@YX_AdUrl"].Value = TextBox34.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdExp", SqlDbType.VarChar, 100));
        sqy.Parameters["@YX_AdExp"].Value = TextBox37.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_AdWidth", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdWidth"].Value = Convert.ToInt16(TextBox35.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdHeight", SqlDbType.SmallInt));
        sqy.Parameters["@YX_AdHeight"].Value = Convert.ToInt16(TextBox36.Text);
        sqy.Parameters.Add(new SqlParameter("@YX_AdAddr", SqlDbType.VarChar, 2000));
        sqy.Parameters["@YX_AdAddr"].Value = UpPicStr(TextBox33.Text + "|", "\\w\\|");
        sqy.Parameters.Add(new SqlParameter("@YX_AdBz", SqlDbType.VarChar, 200));
        sqy.Parameters["@YX_AdBz"].Value = TextBox38.Text;
        sqy.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar, 50));
        sqy.Parameters["@YX_Addtime"].Value = System.DateTime.Now;
        sqy.ExecuteNonQuery();
        Exc_sql.Close();
        // Like every save handler, it returns to the unfiltered list.
        Response.Redirect("YX_AdminAd.aspx");
    }

}
