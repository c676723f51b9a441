/*
 * Admin page for a channel's article category tree, which lists, adds and deletes categories. On
 * first load the YX_SF query value picks the mode: "Manage" hides Panel1, shows Panel2 and binds
 * grid dg1; any other value shows the add form in Panel1. "Del" also removes the category named by
 * YX_MID and then ends the response. Button1_Click inserts a category only after check_name finds
 * no row with the same name. The public Str_Class and ShowPage turn row values into indented tree
 * text and a page-type label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_channel_YX_AddArticleClass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // ChannelID is stored in HiddenField1 because Button1_Click reads it from there on
            // postback.
            HiddenField1.Value = Request["ChannelID"];
            this.Page.Title = Application["http"].ToString();
            // Convert.ToInt16 turns a missing YX_MID into 0 and throws OverflowException above
            // 32767.
            int YX_SF_ID = System.Convert.ToInt16(Request.QueryString["YX_MID"]);
            string YX_SF_str = Request.QueryString["YX_SF"];

            if (YX_SF_str == "Manage")
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                bind();
            }
            else
            {
                Panel2.Visible = false;

                Panel1.Visible = true;
            }
            // The panels are already set by this point; del then ends the request, through
            // Response.End or Response.Redirect.
            if (YX_SF_str == "Del")
            {
                //---------删除方法-------------
                //按YX_ID获取该记录的YX_ParentID
                //在根据取出的YX_ParentID，更新YX_Child相应记录

                //YX_OrderID大于该记录的YX_OrderID,减少1
                //YX_PrevID，YX_NextID,及更新所有
                //然后删除该记录即可
                del(YX_SF_ID);
            }
        }
    }

    #region 数据绑定
    /// <summary>
    /// Loads every category of the current channel, ordered by YX_OrderID and then YX_RootID, into
    /// table "tab2" and binds it to dg1.
    /// </summary>
    private void bind()
    {
        YX_sql cl = new YX_sql();
        string sql = "select * from YX_Article_CMSClass  where YX_ChannelClass=" + System.Convert.ToInt16(Request["ChannelID"]) + " order by YX_OrderID,YX_RootID";
        System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sql, cl.con);
        System.Data.SqlClient.SqlDataAdapter objda = new System.Data.SqlClient.SqlDataAdapter();
        objda.SelectCommand = cmd;
        DataSet objds = new DataSet();
        objda.Fill(objds, "tab2");
        dg1.DataSource = objds.Tables["tab2"].DefaultView;
        dg1.DataBind();
        cl.Close();
    }
    #endregion
    //--------------添加一级栏目的方法--------------
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        SolsaLio_DB mydb = new SolsaLio_DB();
        SolsaLio_List chlist = new SolsaLio_List();
        // classroot is read from raw posted form data rather than a server control, so a missing
        // field converts to 0.
        int ClassRoot = System.Convert.ToInt16(Request.Form["classroot"]);
        string ClassName = this.ClassName.Text;
        string Keys_Words = this.Keys_Words.Text;
        string PageContent = Request.Form["content1"];
        int ChannelID = System.Convert.ToInt16(this.HiddenField1.Value);
        int PageType = 0;
        // PageType is 1 when CheckBox1 is ticked and 0 otherwise; ShowPage maps these same two
        // values back to labels.
        if (CheckBox1.Checked == true)
        {
            PageType = 1;
        }
        // The name check covers the whole table with no channel filter, so a name used in any
        // channel blocks the insert. A database error in check_name also lands here and shows the
        // "already exists" alert.
        if (check_name(ClassName.ToString()) == true)
        {
            chlist.Add_ArticleClass(ClassRoot, ClassName, Keys_Words, PageContent, ChannelID, PageType);
            DrabeTra_fc.Show_Msg("操作成功！", "YX_AddArticleClass.aspx?ChannelID=" + Request["ChannelID"]);
        }
        else
        {
            Response.Write("<script>alert('该分类名称已经存在！返回请从新填写！');history.back()</script>");
            Response.End();
        }
    }

    //------------显示栏目的方法--------------
    public string Str_Class(int YX_ID)
    {
        // A top-level row (YX_ParentID 0) is returned bold. A child gets three &nbsp; per
        // YX_DePath level, then three more and a ├ mark; for example YX_DePath 2 gives nine &nbsp;
        // before ├Name.
        YX_sql SQLhelp = new YX_sql();
        SQLhelp.Open();

        string sql = "select * from YX_Article_CMSClass where YX_ID=" + YX_ID;
        System.Data.SqlClient.SqlDataAdapter objDA = new System.Data.SqlClient.SqlDataAdapter(sql, SQLhelp.con);
        DataSet objds = new DataSet();
        try
        {
            objDA.Fill(objds, "NewClass");
        }
        finally
        {
            // The finally block closes the connection even when Fill throws.
            SQLhelp.Close();
        }
        DataTable dtable = objds.Tables["NewClass"];
        DataRow eachrow = dtable.Rows[0];
        string str_classname = "";
        string ss = "";
        if (dtable.Rows.Count > 0)
        {
            if (System.Convert.ToInt16(eachrow["YX_ParentID"]) == 0)
            {
                str_classname = str_classname + "&nbsp;<b>" + eachrow["YX_ClassName"].ToString() + "</b>";
            }
            else
            {
                int intcha = System.Convert.ToInt16(eachrow["YX_DePath"]);
                for (int i = 0; i < intcha; i++)
                {
                    ss += "&nbsp;&nbsp;&nbsp;";
                }
                str_classname = str_classname + ss + "&nbsp;&nbsp;&nbsp;├" + eachrow["YX_ClassName"].ToString();
            }
            return str_classname;
        }
        else
        {
            return str_classname;
        }
    }

    /// <summary>
    /// Deletes a leaf category and repairs the tree bookkeeping. The steps are: refuse if YX_Child
    /// is not 0, decrement the parent's child count, splice the row out of its YX_PrevID/YX_NextID
    /// sibling chain, delete the row, then close the YX_OrderID gap.
    /// </summary>
    private void del(int YX_ID)
    {
        YX_sql SQLhelp = new YX_sql();
        SQLhelp.Open();

        string sql = "";
        sql = "select * from YX_Article_CMSClass where YX_ID=" + YX_ID;
        SolsaLio_DB mydb = new SolsaLio_DB();
        DataSet ds = mydb.Db_ds(sql, "isdel");
        int Child = System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_Child"]);
        int PrevID = System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_PrevID"]);
        int NextID = System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_NextID"]);
        int ParentID = System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_ParentID"]);
        int OrderID = System.Convert.ToInt16(ds.Tables["isdel"].Rows[0]["YX_OrderID"]);

        // A category that still has children is never deleted; the alert sends the browser back
        // and Response.End stops the page.
        if (Child != 0)
        {
            Response.Write("<script>alert(\"不能删除该栏目,要删除改栏目请删除该栏目下的自栏目！\");history.back();</script>");
            SQLhelp.Close();
            Response.End();
        }
        else
        {
            if (ParentID != 0)
            {
                sql = "update YX_Article_CMSClass set YX_Child=YX_Child-1 where YX_ID=" + ParentID;
                System.Data.SqlClient.SqlCommand objcmdp = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
                objcmdp.ExecuteNonQuery();
            }
            // With a previous sibling, that sibling takes over this row's NextID, which may be 0
            // if this row was last. The following sibling then points back to PrevID.
            if (PrevID != 0)
            {
                sql = "update YX_Article_CMSClass set YX_NextID=" + NextID + " where YX_ID=" + PrevID;
                System.Data.SqlClient.SqlCommand objcmdNext = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
                objcmdNext.ExecuteNonQuery();
                sql = "update YX_Article_CMSClass set YX_PrevID=" + PrevID + " where YX_ID=" + NextID;
                System.Data.SqlClient.SqlCommand objcmdPrev = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
                objcmdPrev.ExecuteNonQuery();
            }
            else
            {
                // When the first sibling is removed, the next one becomes first by getting
                // YX_PrevID 0.
                if (NextID != 0)
                {
                    sql = "update YX_Article_CMSClass set YX_PrevID=0 where YX_ID=" + NextID;
                    System.Data.SqlClient.SqlCommand objcmdNext = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
                    objcmdNext.ExecuteNonQuery();
                }
            }
            sql = "delete from YX_Article_CMSClass where YX_ID=" + YX_ID;
            System.Data.SqlClient.SqlCommand objcmd = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
            objcmd.ExecuteNonQuery();

            // This shifts every row in the table, with no channel filter, to keep the order
            // contiguous; deleting OrderID 5 turns 6 and 7 into 5 and 6.
            sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID-1 where YX_OrderID>" + OrderID;
            System.Data.SqlClient.SqlCommand objcmdp1 = new System.Data.SqlClient.SqlCommand(sql, SQLhelp.con);
            objcmdp1.ExecuteNonQuery();

            SQLhelp.Close();
            Response.Redirect("YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + Request["ChannelId"]);
        }
        SQLhelp.Close();

    }
    //--------------检测分类是否存在--------------
    public bool check_name(string classname)
    {
        // Counts rows with exactly this name through a parameter; a null name is sent as "".
        YX_sql SQlHelp = new YX_sql();
        SQlHelp.Open();
        try
        {
            string sql = "select count(*) from YX_Article_CMSClass where YX_ClassName=@ClassName";
            SqlCommand myCommand = new SqlCommand(sql, SQlHelp.con);
            myCommand.Parameters.AddWithValue("@ClassName", classname ?? "");
            int counts = 0;
            counts = System.Convert.ToInt16(myCommand.ExecuteScalar());
            // Returns true only when no row matches.
            if (counts == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            // Any exception writes its message to the response and reports the name as
            // unavailable.
            Response.Write(ex.Message);
            return false;
        }
        finally
        {
            SQlHelp.Close();
        }

    }

    /// <summary>
    /// Maps 1 to the single-page label and 0 to the category-type label; any other value gives an
    /// empty string.
    /// </summary>
    public string ShowPage(int PageType)
    {
        string Types="";
        switch (PageType)
        { 
            case 1:
                Types = "单页";  
                break;
            case 0:
                Types = "分类型";
                break;
        }
        return Types;
    }
}
