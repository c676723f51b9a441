/*
 * Manages a tree of product classes stored in YX_productclass. Each row holds its parent id, a
 * comma-separated ancestor path that starts with 0, a depth, a child count, links to its previous
 * and next sibling, a root id shared by every row of one top-level tree, and an order id giving
 * its position inside that tree. Page_Load reads the action query value and either shows the add,
 * move or channel panels, reorders or deletes a class, or lists classes filtered by a keyword. The
 * add, move and reorder handlers each read the current row values first and then rewrite these
 * columns with a series of separate SQL statements, so the order of reads and updates inside a
 * handler matters. The list and selector builders return HTML strings for the page, and the field
 * names they emit (classroot2, ChannelName) are read back from the request by the click handlers.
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
using System.Data.Sql;
using DrabeTra;

public partial class Admin_YX_Product_add : System.Web.UI.Page
{
    /// <summary>
    /// Search text for the list view. It is set only in the default branch of Page_Load, where each
    /// single quote is doubled before classbind puts it into SQL.
    /// </summary>
    string keyword = "";
    /// <summary>
    /// Chooses the filter in classbind: "1" matches yx_id exactly and "2" matches yx_classname by
    /// substring. Any other value applies no filter. The default is "1".
    /// </summary>
    string searchtype = "1";
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work here happens on the first request only; postbacks are handled by the button
        // click events.
        if (!IsPostBack)
        {

            string back = Request.QueryString["action"];
            // Convert.ToInt32 returns 0 when yx_id is absent, so actions without an id get 0; a
            // non-numeric value throws FormatException.
            int id = Convert.ToInt32(Request.QueryString["yx_id"]);
            switch (back)
            {
                // Move view: the id is kept in HiddenField1 so Button1_Click can read it back from
                // the posted form. move fills the breadcrumb labels, and Label3 receives the
                // parent selector built by ss1.
                case "move":
                    HiddenField1.Value = id.ToString();
                    Panel1.Visible = false;
                    Panel2.Visible = false;
                    move(id);
                    Label3.Text = ss1();
                    break;
                case "add":
                    Panel1.Visible = true;
                    Panel3.Visible = false;
                    Panel2.Visible = false;
                    break;
                // Both reorder actions go through typemove, which ends the response on each of its
                // paths, so no panel setup is needed here.
                case "uporder":
                    typemove("up");
                    break;
                case "down":
                    typemove("down");
                    break;
                // delclass deletes the class named by yx_id after checking that it has no
                // children.
                case "del":
                    delclass();
                    break;
                //添加频道
                case "Channel":
                    Panel1.Visible = false;
                    Panel3.Visible = false;
                    Panel2.Visible = false;
                    panel4.Visible = true;
                    YX_id.Value = id.ToString();
                    break;
                // Any other or missing action shows the class list, optionally filtered by the
                // keyword and searchtype request values.
                default:
                    Panel1.Visible = false;
                    Panel3.Visible = false;
                    if (Request["keyword"] != null)
                    {
                        // Single quotes are doubled because classbind places keyword inside a
                        // quoted SQL literal for searchtype 2.
                        keyword = Request["keyword"].Replace("'", "''");
                    }
                    if (Request["searchtype"] != null)
                    {
                        searchtype = Request["searchtype"].ToString();
                    }
                    classbind();
                    break;

            }

        }
    }
    //根据样式绑定列表
    private void classbind()
    {
        // Fills the dg1 grid with class rows, optionally filtered by keyword and searchtype, and
        // binds it.
        YX_sql sql = new YX_sql();
        string sqlstr = "select * from YX_productclass";
        if (keyword!="")
        { 
            if (searchtype=="1")
            {
                // For searchtype 1 the keyword is placed unquoted as a number, so a non-numeric
                // keyword makes Fill throw a SqlException.
                sqlstr += " where yx_id=" + keyword;
            }
            
            else if (searchtype == "2")
            {
                sqlstr += " where yx_classname like '%" + keyword + "%'";
            }
            
        }
        // Sorting by YX_RootID and then YX_OrderID groups each top-level tree and keeps its rows
        // in their stored sequence.
        sqlstr += " order by YX_RootID,YX_OrderID";
        SqlCommand cmd = new SqlCommand(sqlstr, sql.con);
        SqlDataAdapter mydapter = new SqlDataAdapter();
        mydapter.SelectCommand = cmd;
        DataSet myset = new DataSet();
        // SqlDataAdapter.Fill opens a closed connection itself and closes it again, so no explicit
        // Open is needed here.
        mydapter.Fill(myset, "tb");
        dg1.DataSource = myset.Tables["tb"].DefaultView;
        dg1.DataBind();
    }
    //用户界面栏目
    public string strclass(int classid)
    {
        // Builds the tree-line HTML for one class, or for every class in tree order when classid
        // is 0. Each row gets connector images for its depth, a folder image chosen by its child
        // count, and its name with the child count in parentheses. The strings for all rows are
        // joined into one.
        YX_sql sql = new YX_sql();
        string SqlStr;
        if (classid == 0)
        {
            SqlStr = "select * from YX_productclass order by YX_RootID,YX_OrderID";
        }
        else
        {
            SqlStr = "select * from YX_productclass where YX_id='" + classid + "'";
        }
        //得到栏目数据列表
        SqlCommand cmd = new SqlCommand(SqlStr, sql.con);
        SqlDataAdapter mydapter = new SqlDataAdapter();
        mydapter.SelectCommand = cmd;
        DataSet myset = new DataSet();
        mydapter.Fill(myset, "tb");
        DataTable mytb = new DataTable();
        mytb = myset.Tables["tb"];
        string strclasspath = "";
        for (int iclass = 0; iclass < mytb.Rows.Count; iclass++)
        {
            DataRow myrow = mytb.Rows[iclass];
            if (mytb.Rows.Count > 0)
            {
                // A depth 0 row gets only the folder icon. A deeper row gets one vertical-line
                // image for each level above its own, then a branch image.
                int depth = Convert.ToInt32(myrow["YX_depath"]);
                if (depth > 0)
                {
                    for (int idep = 1; idep <= depth; idep++)
                    {
                        // On the last level the branch image is chosen: tree_line2 when YX_Nextid
                        // is 0 (no next sibling), otherwise tree_line1. Example: depth 2, Nextid 0
                        // and child 3 give tree_line3, tree_line2, tree_folder4, then the name and
                        // "(3)".
                        if (idep == depth)
                        {
                            strclasspath += dep(depth);
                            if (Convert.ToInt32(myrow["YX_Nextid"]) == 0)
                            {
                                strclasspath += "<img src=" + "../images/tree_line2.gif" + ">";
                            }
                            else
                            {
                                strclasspath += "<img src=" + "../images/tree_line1.gif" + ">";
                            }
                            strclasspath += child(Convert.ToInt32(myrow["YX_child"]));
                        }
                        else
                        {
                            strclasspath += "<img src=" + "../images/tree_line3.gif" + ">";
                        }
                    }
                }
                else
                {
                    strclasspath += child(Convert.ToInt32(myrow["YX_child"]));
                }
                // Top-level rows (parent id 0) get an opening bold tag before the name.
                if (Convert.ToInt32(myrow["yx_parentid"]) == 0)
                {
                    strclasspath += "<b>";
                }
                // The name is followed by the child count, so a class with two children shows as
                // "Name(2)".
                strclasspath += myrow["YX_ClassName"] + "(" + Convert.ToInt32(myrow["yx_child"]) + ")";
            }

        }
        return strclasspath;
    }
    //当前位置
    public string ss1()
    {
        // Builds the parent selector for the move form. It is a listbox named classroot2 whose
        // first option, value 0, stands for the top level. Every class follows in tree order, and
        // the class named by the yx_id query value is preselected.
        YX_sql sql = new YX_sql();

        // The connection is opened explicitly because ExecuteReader needs an open connection.
        // CommandBehavior.CloseConnection then closes it when the reader is closed.
        sql.Open();

        int classid = Convert.ToInt32(Request.QueryString["yx_id"]);
        string classselected = "";
        string SQLStr = "select * from YX_productClass order by YX_RootID,YX_OrderID";
        SqlCommand myCmd = new SqlCommand(SQLStr, sql.con);
        SqlDataReader myDr = myCmd.ExecuteReader(CommandBehavior.CloseConnection);
        string selectStr = "";
        // The runat attribute inside this string is sent as plain text; the listbox is an ordinary
        // HTML element whose value posts as classroot2.
        selectStr = "<select id=classroot2 name=classroot2 runat=server style='width:280px' size=30>";
        selectStr += "<option value=0>一级分类</option>";
        while (myDr.Read())
        {
            string class1 = null;
            if (classid == Convert.ToInt32(myDr["YX_ID"]))
            {
                classselected = "selected";
            }
            else
            {
                classselected = "";
            }
            selectStr += "<option value=" + myDr["YX_ID"].ToString() + "  " + classselected + ">";
            // Top-level names get one space. Deeper names get two spaces per depth level and a
            // branch character, so depth 2 yields four spaces before ├.
            if (Convert.ToInt16(myDr["YX_ParentID"]) == 0)
            {
                selectStr += "&nbsp;" + myDr["YX_ClassName"].ToString();
            }
            else
            {
                int len = Convert.ToInt16(myDr["YX_DePath"]);
                for (int i = 0; i < len; i++)
                {
                    class1 += "&nbsp;&nbsp;";
                }
                selectStr += class1 + "├" + myDr["YX_ClassName"].ToString();
            }
            selectStr += "</option>";
        }
        myDr.Close();
        selectStr += "</select>";
        return selectStr;
    }
    private string dep(int dep)
    {
        string space = "";
        for (int i = 0; i < dep; i++)
        {
            space += "";
        }
        return space;
    }
    /// <summary>
    /// Picks the folder image for strclass: tree_folder3 for a class with no children, tree_folder4
    /// otherwise.
    /// </summary>
    private string child(int child)
    {
        string str = "";
        if (child == 0)
        {
            str += "<img src=../images/tree_folder3.gif>";
        }
        else
        {
            str += "<img src=../images/tree_folder4.gif>";
        }
        return str;
    }

    //移动栏目
    private void move(int classid)
    {
        // Fills the move view labels: lm gets the class name, and sslm gets a breadcrumb of its
        // ancestors' names, each followed by ">>". It looks up each id listed in yx_parentpath in
        // turn, and ids with no matching row add nothing.
        YX_sql sql = new YX_sql();
        string SqlStr = "select * from YX_productclass where yx_id=" + classid + "";
        SqlCommand cmd = new SqlCommand(SqlStr, sql.con);
        SqlDataAdapter mydapter = new SqlDataAdapter();
        mydapter.SelectCommand = cmd;
        DataSet myset = new DataSet();
        mydapter.Fill(myset, "tb");
        DataTable mytb = new DataTable();
        mytb = myset.Tables["tb"];
        // Rows[0] throws IndexOutOfRangeException when no class has this id.
        DataRow myrow = mytb.Rows[0];
        lm.Text = myrow["yx_classname"].ToString();//当前栏目名称
        string yx_parentpath = myrow["yx_parentpath"].ToString();//得到栏目的父路径

        // A path such as "0,3,7" leads to lookups of 0, 3 and 7 in that order. Paths are built by
        // appending deeper ids, so the breadcrumb reads from the top down.
        string[] cid_array = yx_parentpath.Split(',');
        string strpath = "";
        SqlDataReader myDr = null;
        for (int j = 0; j < cid_array.Length; j++)//循坏位置
        {
            SqlStr = "select YX_classname from YX_productclass where yx_id=" + cid_array[j];
            myDr = sql.Re_dr(SqlStr);
            if (myDr.Read())
            {
                strpath += myDr[0].ToString() + ">>";
            }
            myDr.Close();
        }
        sslm.Text = strpath;
    }



    /// <summary>
    /// Adds a class from the add form: ClassName gives the name and the posted classroot value
    /// gives the parent (0 for a new top-level tree). The new row takes id Max(yx_id)+1. A
    /// top-level class also takes root id Max(yx_rootid)+1 and order id 0, and is linked after the
    /// top row of the tree with the highest root. A child class inherits the parent's root, sits
    /// one level deeper, and is placed right after the parent's last descendant in order.
    /// </summary>
    public void Button1_Click2(object sender, EventArgs e)
    {
        //		'创建公共函数变量.
        int NextID;
        string ClassName;
        int RootID = 0;
        int depth = 0;
        string ParentPath = "0";
        string PrevClassName = "";
        int PrevID = 0;
        int Cr_Child = 0;
        ParentPath = "";
        ClassName = this.ClassName.Text;
        int orderid = 0;
        int ParentID;
        // Convert.ToInt16 limits the parent id to the Int16 range: a larger posted value throws
        // OverflowException, and a missing one gives 0, meaning top level.
        ParentID = Convert.ToInt16(Request.Form["classroot"]);
        //		'如果栏目名称为空则返回提示信息.

        if (ClassName == "")
        DrabeTra.DrabeTra_CMS.Show_Msg("名称不能为空!");
        YX_sql mysql = new YX_sql();

        // RootID computed here is kept only for a top-level class; for a child it is replaced by
        // the parent's root id below.
        int maxid = mysql.YX_Execint("select Max(yx_id) From yx_productClass");    //取出最大栏目号
        NextID = maxid + 1;     //得到下一栏目号(Max(ID)+1)
        int maxRootID = mysql.YX_Execint("select Max(yx_rootid) From yx_productClass");
        RootID = maxRootID + 1;
        //        'ParentID--当前父栏目ID,ClassName--当前栏目名称,RootID--父栏目的RootID
        //        '====================================================================

        SqlDataReader myDr, dr;
        string SqlStr;
        SqlDataReader myDr2;
        //        '如果是二级以下栏目.
        if (ParentID > 0)
        {
            myDr = mysql.Re_dr("select * From yx_productClass where yx_id=" + ParentID + "");
            //			'取出当前栏目的.
            if (myDr.Read() == false)
                DrabeTra.DrabeTra_CMS.Show_Msg("所属栏目已经被删除!");
            else
            {
                RootID = Convert.ToInt32(myDr["yx_RootID"]);
                PrevClassName = myDr["yx_ClassName"].ToString();
                depth = Convert.ToInt32(myDr["yx_Depath"]);           //本身等级
                ParentPath = myDr["yx_ParentPath"].ToString();      //本身路径
                Cr_Child = Convert.ToInt32(myDr["yx_Child"]);

                // The child path extends the parent's own path with the parent id: a parent at
                // path "0" with id 5 gives "0,5", and a parent at "0,5" with id 8 gives "0,5,8".
                ParentPath = ParentPath + "," + ParentID;       //顶级路径"0,1"上一级路径"0,1,2"

                // If the parent has no children, the new class goes right after the parent, so the
                // parent's order id is the insertion point.
                orderid = Convert.ToInt32(myDr["yx_OrderID"]);

                myDr.Close();
                myDr.Dispose();
                // With existing children, the insertion point is the highest order id in the
                // parent's subtree. The last direct child is found first, and its id becomes
                // PrevID for the sibling chain. Deeper descendants are then checked through paths
                // starting with the child path plus a comma. Example: parent at order 2 with
                // descendants at 3 to 5 gives orderid 5.
                if (Cr_Child > 0)    //有孩子
                {
                    orderid = mysql.YX_Execint("select Max(yx_OrderID) From yx_productclass where yx_ParentID=" + ParentID + "");
                    PrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + ParentID + " and yx_OrderID=" + orderid + "");     //取上一栏目的ID
                    myDr2 = mysql.Re_dr("select Max(yx_OrderID) as orderid From yx_productclass where yx_ParentPath like '" + ParentPath + ",%'");
                    if (myDr2.Read())
                    {
                        if (myDr2["orderid"] != DBNull.Value)
                        {
                            if (Convert.ToInt32(myDr2["orderid"]) > orderid)
                            {
                                orderid = Convert.ToInt32(myDr2["orderid"]);
                            }
                        }
                    }
                    myDr2.Close();
                }
                else
                    PrevID = 0;
            }
        }
        //        '如果是本栏目是顶级栏目.
        else
        {
            // A new top-level class is chained after the top row (depth 0) of the tree with the
            // highest root id.
            if (maxRootID > 0)  //说明数据库中已经有数据
            {
                PrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_RootID=" + maxRootID + " and yx_Depath=0");
            }
            else
            {
                PrevID = 0;
            }
        }
        //        '是否已经存在该栏目.

        SqlStr = "Select * From yx_productclass Where yx_ParentID=" + ParentID + " AND yx_ClassName='" + ClassName.Replace("'", "''") + "'";
        // A class with the same name under the same parent ends the request with Response.End
        // before anything is inserted; only the message differs for top-level and child
        // duplicates. The name is compared with quotes doubled, the same form used in the insert.
        dr = mysql.Re_dr(SqlStr);
        if (dr.Read())
        {
            if (ParentID == 0)
            {
                DrabeTra.DrabeTra_CMS.Show_Msg("已经存在一级栏目!");
                Response.End();
            }
            else
            {
                DrabeTra.DrabeTra_CMS.Show_Msg(PrevClassName + "中已经存在子栏目");
                Response.End();
            }
        }
        dr.Close();
        //        '====================================================================
        //        '插入栏目数据.

        int depth1;
        if (ParentID > 0)
        {
            depth1 = depth + 1;
        }
        else
        {
            depth1 = 0;

        }
        // A top-level class gets the path "0", the value its children will extend.
        if (ParentPath == "")
        {
            ParentPath = "0";
        }

        // The row is inserted with order id equal to the insertion point, no children and no next
        // sibling; a child's final order id is set below.
        SqlStr = "insert into yx_productclass(YX_ID,YX_ClassName,YX_ParentID,YX_ParentPath,YX_DePath,YX_RootID,YX_Child,YX_PrevID,YX_NextID,YX_OrderID) values(" + NextID + ",'" + ClassName.Replace("'", "''") + "'," + ParentID + ",'" + ParentPath + "'," + depth1 + "," + RootID + ",0," + PrevID + ",0," + orderid + ")";
        mysql.YX_ExecSql(SqlStr);
        // Completes the sibling chain: the previous sibling now points forward to the new id, and
        // the new row already points back through YX_PrevID.
        if (PrevID > 0)
        {
            mysql.YX_ExecSql("update yx_productclass set yx_NextID=" + NextID + " where yx_id=" + PrevID + "");     //更新上一栏目的ID
        }
        // The order of the next two updates matters. First, rows after the insertion point in the
        // same tree move down by one; this skips the new row, whose order id equals orderid. Only
        // then does the new row take orderid+1. Example: with insertion point 5, rows 6 and 7
        // become 7 and 8, and the new row becomes 6.
        if (ParentID > 0)
        {
            mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_id=" + ParentID + "");    //父栏目的子栏目数加1
            mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+1 where yx_rootid=" + RootID + " and yx_OrderID>" + orderid + "");
            mysql.YX_ExecSql("update yx_productclass set yx_OrderID=" + orderid + "+1 where yx_id=" + NextID + "");
        }
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功!", "add.aspx?action=add");
    }


    //移动栏目
    protected void Button1_Click(object sender, EventArgs e) //翻动栏目
    {
        // Moves the class held in HiddenField1 under the parent chosen in classroot2 (0 for top
        // level). After checking the target, it unlinks the class from its sibling chain and
        // handles one of three cases: a child becomes a new top-level tree, a child moves under
        // another class, or a whole top-level tree moves under a class. The moved row and its
        // descendants get a new path, depth and root id, and new order ids where needed. The old
        // and new parents' child counts are then adjusted.
        YX_sql mysql = new YX_sql();
        int classid = Convert.ToInt32(Request["HiddenField1"]);
        int newclassid = Convert.ToInt32(Request["classroot2"]);
        // A target of 0 for a class whose parent is already 0 is refused as a move from top level
        // to top level.
        if (newclassid == 0 && mysql.YX_Execint("select yx_parentid from yx_productclass where yx_id=" + classid + "") == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("不能把一级分类移动到一级分类");
        }
        int ParentID, RootID;
        int PrevID, NextID, Cr_Child, depth, orderid;
        string ParentPath, SqlStr;
        SqlDataReader myDr = mysql.Re_dr("select * from yx_productclass where yx_id=" + classid + "");
        int Old_ParentID = 0;
        int Old_RootID = 0;
        string old_ParentPath = "";
        depth = 0;
        PrevID = 0;
        Cr_Child = 0;
        ParentPath = "";
        NextID = 0;
        RootID = 0;
        // Every later step works from this copy of the row, taken before any update, so the old
        // links and path are still available after the row is rewritten.
        if (myDr.Read())
        {
            Old_ParentID = Convert.ToInt32(myDr["yx_parentid"]);
            Old_RootID = Convert.ToInt32(myDr["yx_rootid"]);
            old_ParentPath = myDr["yx_parentpath"].ToString();
            depth = Convert.ToInt32(myDr["yx_Depath"]);
            Cr_Child = Convert.ToInt32(myDr["yx_Child"]);
            RootID = Convert.ToInt32(myDr["yx_RootID"]);
            ParentPath = myDr["yx_ParentPath"].ToString();
            PrevID = Convert.ToInt32(myDr["yx_PrevID"]);
            NextID = Convert.ToInt32(myDr["yx_NextID"]);
        }
        myDr.Close();
        //判断不需要移动的情况
        if (newclassid == 0)
        {
            if (Old_ParentID == 0)    //已经是一级栏目
            {
                DrabeTra.DrabeTra_fc.Show_Msg("已经是最顶级分类");
            }
        }
        if (Old_ParentID != newclassid)   //原父栏目和要转换的栏目不同
        {
            if (newclassid == classid)    //要移动的栏目等于自身
                DrabeTra.DrabeTra_CMS.Show_Msg("所属栏目不能为自己");
            //判断是否为开始转换的上级栏目
            if (Old_ParentID == 0)   //需要转换的父栏目是一级栏目
            {
                // All rows of a top-level tree share its root id, so a target with the same root
                // lies inside the class's own tree.
                if (newclassid > 0)     //需要转换到的栏目是2级栏目
                {
                    int temp = mysql.YX_Execint("select yx_rootid From yx_productclass where yx_id=" + newclassid + "");
                    if (Old_RootID == temp)
                    {
                        DrabeTra.DrabeTra_CMS.Show_Msg("不能指定该栏目的下属栏目作为所属栏目");
                    }
                }
            }
            else     //需要转换的父栏目不是一级栏目
            {
                // A target is a descendant if its path plus a comma starts with the moved class's
                // path, its id and a comma. Appending the comma lets the pattern match direct
                // children (path exactly "oldpath,classid") as well as deeper rows, while "0,3"
                // cannot match the prefix "0,31,".
                myDr = mysql.Re_dr("select yx_id From yx_productclass where yx_ParentPath+',' like '" + old_ParentPath + "," + classid + ",%' and yx_id=" + newclassid + "");
                //如果检索到结果说明需要转换到的栏目是需要转换父栏目的下级栏目,不能进行,提示消息,退出
                if (myDr.Read())
                {
                    DrabeTra.DrabeTra_CMS.Show_Msg("您不能指定该栏目的下属栏目作为所属栏目");
                }
                myDr.Close();
            }
        }
        // '分析移动的情况
        int tClassID;
        // tClassID is the row whose child count drops after the move: the old parent for a child
        // class, or the class itself when it is top level. Comparing it with the target skips the
        // rewrite when the class stays under the same parent.
        if (Old_ParentID == 0)
        {
            tClassID = classid;
            Old_ParentID = 0;
        }
        else
        {
            tClassID = Old_ParentID;
            Old_ParentID = Old_ParentID;

        }
        int temprootid = 0;
        // The highest root id marks the last top-level tree; a class made top level gets this
        // value plus one.
        myDr = mysql.Re_dr("select max(yx_rootid) From yx_productclass");   //取最大的根分布
        if (myDr.Read())
        {
            if (myDr[0] == null)
                temprootid = 0;
            else
                temprootid = Convert.ToInt32(myDr[0]);
        }
        myDr.Close();
        if (tClassID != newclassid)  //不是同一级栏目之间转换
        {
            //转换开始, 考察与原栏目位置的关系
            if (PrevID > 0)
            {
                mysql.YX_ExecSql("update yx_productclass set yx_NextID=" + NextID + " where yx_id=" + PrevID + "");  //更新需移动栏目的上级栏目的下级栏目编号
            }
            if (NextID > 0)
            {
                mysql.YX_ExecSql("update yx_productclass set yx_PrevID=" + PrevID + " where yx_id=" + NextID + "");   //更新需移动栏目的下级栏目的上级栏目编号
            }
            //			'考察移动以后的栏目在目标栏目之间的关系
            if (Old_ParentID > 0 && newclassid == 0)     //如果原父栏目不为空而转换以后的栏目是作为一级栏目
            {
                PrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_RootID=" + temprootid + " and yx_Depath=0");  //转换以后的上级栏目的id
                mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + classid + " where yx_RootID=" + temprootid + " and yx_Depath=0");   //更新转换以后的上级栏目的下级栏目编号
                temprootid = temprootid + 1;
                mysql.YX_ExecSql("update yx_productclass set yx_depath=0,yx_OrderID=0,yx_rootid=" + temprootid + ",yx_parentid=0,yx_ParentPath='0',yx_PrevID=" + PrevID + ",yx_NextID=0 where yx_ID=" + classid + "");

                // Descendants keep their order ids but take the new root id and lose the moved
                // class's old depth. Example: for a class at depth 1, a grandchild at depth 3 ends
                // at depth 2.
                if (Cr_Child > 0) //如果此栏目存在下级栏目
                {
                    old_ParentPath = old_ParentPath + ",";
                    SqlStr = "select * From yx_productclass where yx_ParentPath+',' like '" + old_ParentPath + classid + ",%'";     //移动该栏目,则该栏目的下级栏目都要移动.
                    SqlDataAdapter mdr_a = new SqlDataAdapter(SqlStr, mysql.con);
                    DataSet myds_a = new DataSet();
                    mdr_a.Fill(myds_a, "tabn1");
                    DataTable mytb_a = myds_a.Tables["tabn1"];
                    DataRow Myrow_a;
                    for (int i = 0; i < mytb_a.Rows.Count; i++)
                    {
                        Myrow_a = mytb_a.Rows[i];
                        // Stripping "oldpath," re-roots descendant paths under the moved node.
                        // E.g. old path "0,3" and a child path "0,3,9" becomes "0,9".
                        ParentPath = "0," + Myrow_a["yx_ParentPath"].ToString().Replace(old_ParentPath, "");
                        mysql.Executesql("update yx_productclass set yx_depath=yx_depath-" + depth + ",yx_rootid=" + temprootid + ",yx_ParentPath='" + ParentPath + "' where yx_id=" + Convert.ToInt32(Myrow_a["yx_id"]) + "");
                    }
                }
                mysql.Executesql("update yx_productclass set yx_child=yx_child-1 where yx_id=" + tClassID + "");   //原父栏目的子栏目数减1
            }
            //			'如果原父栏目不为空而转换以后的栏目是作为子栏目
            else if (Old_ParentID > 0 && newclassid > 0)
            {
                old_ParentPath = old_ParentPath + ",";
                // Counts the descendants of the moved node: rows whose ParentPath is
                // "oldpath,classid" or starts with "oldpath,classid,". This count sizes the gap
                // opened in the target tree.
                int tmp_n = mysql.YX_Execint("select count(*) From yx_productclass where yx_ParentPath+',' like '" + old_ParentPath + classid + ",%'");
                myDr = mysql.Re_dr("select * From yx_productclass where yx_id=" + newclassid + "");
                int cChild = 0, cClassID = 0, orderID = 0, RootIDs = 0, depath = 0;
                string tparentpath = "";
                if (myDr.Read())
                {
                    cChild = Convert.ToInt32(myDr["yx_child"]);    //转换以后的栏目的子栏目数
                    cClassID = Convert.ToInt32(myDr["yx_id"]);    //转换以后的栏目的id
                    orderID = Convert.ToInt32(myDr["yx_orderid"]); //转换以后的栏目的orderid
                    RootIDs = Convert.ToInt32(myDr["yx_rootid"]); //转换以后的栏目的rootid
                    tparentpath = myDr["yx_parentpath"].ToString(); //转换以后的栏目的parentpath
                    depath = Convert.ToInt32(myDr["yx_depath"]); //转换以后的栏目的depath

                }
                myDr.Close();
                if (cChild > 0)  //如果转换以后的栏目存在子栏目
                {
                    orderid = mysql.YX_Execint("select Max(yx_OrderID) From yx_productclass where yx_ParentID=" + cClassID + "");  //取出转换以后栏目的子栏目的orderid
                    PrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + cClassID + " and yx_OrderID=" + orderid + "");  //转换以后的上一栏目ID
                    mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + classid + " where yx_ParentID=" + cClassID + " and yx_OrderID=" + orderid + "");  //更新转换以后栏目的下一栏目的ID
                    myDr = mysql.Re_dr("select Max(yx_OrderID) From yx_productclass where yx_ParentPath like '" + tparentpath + "," + cClassID + ",%'");   //取出移动栏目下级栏目的orderid
                    if (myDr.Read())
                    {
                        if (myDr[0] != DBNull.Value)
                        {
                            if (Convert.ToInt32(myDr[0]) > orderid)
                            {
                                orderid = Convert.ToInt32(myDr[0]);       //如果转换以后栏目的子栏目和子栏目的子栏目的orderid比较,取大的值
                            }
                        }
                    }
                }
                else
                {
                    PrevID = 0;        //说明是空栏目
                    orderid = orderID;
                }
                // Example: with insertion point 10 and tmp_n 2, row 11 moves to 14, leaving 11 to
                // 13 for the class and its two descendants.
                mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+" + tmp_n + "+1 where yx_rootid=" + RootIDs + " and yx_OrderID>" + orderid + "");
                //更新转换以后栏目的orderid,使其号码将所有栏目的号码向下推tmp_n+1,以便插入栏目

                mysql.YX_ExecSql("update yx_productclass set yx_depath=" + depath + "+1,yx_OrderID=" + orderid + "+1,yx_rootid=" + RootIDs + ",yx_ParentID=" + newclassid + ",yx_ParentPath='" + tparentpath + "," + cClassID + "',yx_PrevID=" + PrevID + ",yx_NextID=0 where yx_id=" + classid + "");
                //对栏目进行移动
                SqlStr = "select * From yx_productclass where yx_ParentPath+',' like '" + old_ParentPath + classid + ",%' order by yx_OrderID";
                SqlDataAdapter mdr_a = new SqlDataAdapter(SqlStr, mysql.con);
                DataSet myds_a = new DataSet();
                mdr_a.Fill(myds_a, "tabn1");
                DataTable mytb_a = myds_a.Tables["tabn1"];
                int n_u = 1;
                DataRow Myrow_a;
                for (int i = 0; i < mytb_a.Rows.Count; i++)   //对需要转换的栏目下级条目进行处理
                {
                    // n_u starts at 1 and is raised before use, so the first descendant gets
                    // orderid+2, right after the moved class at orderid+1.
                    n_u = n_u + 1;
                    Myrow_a = mytb_a.Rows[i];
                    // Path rewrite: with old prefix "0,3," and a target at path "0" with id 5, the
                    // path "0,3,9,12" becomes "0,5,9,12". Depth shifts by the change in the moved
                    // class's depth.
                    ParentPath = tparentpath + "," + cClassID + "," + Myrow_a["yx_ParentPath"].ToString().Replace(old_ParentPath, "");
                    mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath-" + depth + "+" + depath + "+1,yx_OrderID=" + orderid + "+" + n_u + ",yx_rootid=" + RootIDs + ",yx_ParentPath='" + ParentPath + "' where yx_ID=" + Myrow_a["yx_id"] + "");
                }
                // The new parent gains a child and the old parent loses one.
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_id=" + newclassid + "");
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child-1 where yx_id=" + tClassID + "");
            }
            else
            {
                // A whole top-level tree moves under a class. tmp_n counts every row of the old
                // tree, including the moved class itself, and the target tree is opened by tmp_n+1
                // after the insertion point.
                int tmp_n = mysql.YX_Execint("select count(*) From yx_productclass where yx_rootid=" + RootID);
                myDr = mysql.Re_dr("select * From yx_productclass where yx_id=" + newclassid + "");
                int cChild = 0, cClassID = 0, orderID = 0, RootIDs = 0, depath = 0;
                string tparentpath = "";
                if (myDr.Read())
                {
                    cChild = Convert.ToInt32(myDr["yx_child"]);    //需转换到栏目的子栏目数
                    cClassID = Convert.ToInt32(myDr["yx_id"]);    //需转换到栏目的id
                    tparentpath = myDr["yx_parentpath"].ToString(); //需转换到栏目的path
                    orderID = Convert.ToInt32(myDr["yx_orderid"]); //需转换到栏目的orderid
                    RootIDs = Convert.ToInt32(myDr["yx_rootid"]); //需转换到栏目的rootid
                    depath = Convert.ToInt32(myDr["yx_depath"]); //需转换到栏目的depath
                    ParentID = Convert.ToInt32(myDr["YX_ParentID"]);
                }
                myDr.Close();
                myDr.Close();
                // The insertion point and previous sibling are chosen as in the child-move branch
                // above.
                if (cChild > 0) { //如果需转换到的栏目存在子栏目

                    orderid = mysql.YX_Execint("select Max(yx_orderid) From yx_productclass where yx_parentid=" + cClassID + "");  //取出需转换到栏目的子栏目的orderid
                    PrevID = mysql.YX_Execint("select yx_id from yx_productclass where yx_ParentID=" + cClassID + " and yx_OrderID=" + orderid + "");     //取出该栏目的ID
                    mysql.YX_ExecSql("update yx_productclass set yx_nextid=" + classid + " where yx_ParentID=" + cClassID + " and yx_OrderID=" + orderid + "");    //更新转换到栏目的上级栏目的ID
                    myDr = mysql.Re_dr("select Max(yx_OrderID) From yx_productclass where yx_ParentPath like '" + tparentpath + "," + cClassID + ",%'");     //该栏目和该栏目的下级栏目中的Orderid最大值
                    if (myDr.Read())
                    {
                        if (myDr[0] != DBNull.Value)
                        {
                            if (Convert.ToInt32(myDr[0]) > orderid)
                            {
                                orderid = Convert.ToInt32(myDr[0]);
                            }
                        }
                    }
                    myDr.Close();
                }
                else
                {
                    PrevID = 0; //说明是空栏目
                    orderid = orderID;
                }
                mysql.YX_ExecSql("update yx_productclass set yx_OrderID=yx_OrderID+" + tmp_n + "+1 where yx_rootid=" + RootIDs + " and yx_OrderID>" + orderid + "");
                // Only the sibling links are set here. The loop below sets the moved class's path,
                // parent, depth, root and order id, since it is the old tree's row with parent id
                // 0.
                mysql.YX_ExecSql("update yx_productclass set yx_PrevID=" + PrevID + ",yx_NextID=0 where yx_ID=" + classid + "");   //移动栏目

                // The old tree is read by the root id saved before the updates, so its rows are
                // still found after the shift, which used the target's root.
                SqlStr = "select * From yx_productclass where yx_rootid=" + RootID + " order by yx_OrderID";
                SqlDataAdapter mdr_a = new SqlDataAdapter(SqlStr, mysql.con);
                DataSet myds_a = new DataSet();
                mdr_a.Fill(myds_a, "tabn1");
                DataTable mytb_a = myds_a.Tables["tabn1"];
                DataRow Myrow_a;
                int n_u = 1;
                for (int i = 0; i < mytb_a.Rows.Count; i++)
                {
                    n_u = n_u + 1;
                    Myrow_a = mytb_a.Rows[i];
                    // The old top row becomes a child of the target, with path target path plus
                    // target id. Other rows drop the leading "0," of their path and take the
                    // target prefix instead: "0,4,7" under a target at path "0" with id 5 becomes
                    // "0,5,4,7". Every row's depth grows by the target depth plus one.
                    if (Convert.ToInt32(Myrow_a["yx_parentid"]) == 0)
                    {
                        ParentPath = tparentpath + "," + cClassID;
                        mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath+" + depath + "+1,yx_OrderID=" + orderid + "+" + n_u + ",yx_rootid=" + RootIDs + ",yx_ParentPath='" + ParentPath + "',yx_parentid=" + newclassid + " where yx_ID=" + Myrow_a["yx_id"] + "");
                    }
                    else
                    {
                        ParentPath = tparentpath + "," + cClassID + "," + Myrow_a["yx_parentpath"].ToString().Substring(2);
                        mysql.YX_ExecSql("update yx_productclass set yx_depath=yx_depath+" + depath + "+1,yx_OrderID=" + orderid + "+" + n_u + ",yx_rootid=" + RootIDs + ",yx_ParentPath='" + ParentPath + "' where yx_id=" + Myrow_a["yx_ID"] + "");
                    }

                }
                //更新转换以后栏目的子栏目数
                mysql.YX_ExecSql("update yx_productclass set yx_child=yx_child+1 where yx_ID=" + newclassid + "");
            }
        }
        // Response.End stops the request after the message, so no further page output follows.
        DrabeTra.DrabeTra_CMS.Show_Msg("移动成功!", "add.aspx");
        Response.End();
    }

    //代替上下移动栏目.

    private void typemove(string strmove)
    {
        // Moving a class down is done by moving its next sibling up; that sibling is the row whose
        // yx_previd points at this class. Both directions therefore end in uporder, which swaps a
        // class with its previous sibling.
        YX_sql mysql = new YX_sql();
        int classid = Convert.ToInt32(Request.QueryString["yx_id"]);
        if (strmove == "up")
        {
            uporder(classid);
        }
        else
        {
            string SqlStr = "select yx_id from yx_productclass where yx_previd=" + classid + "";
            SqlDataReader myDr = mysql.Re_dr(SqlStr);
            if (myDr.Read())
            {
                uporder(Convert.ToInt32(myDr[0]));
            }
            else
            {
                // No row points back at this class, so it is the last sibling and the request
                // ends.
                DrabeTra.DrabeTra_CMS.Show_Msg("你已经在最下级!", "add.aspx");
                Response.End();
            }
            myDr.Close();
        }
    }

    //上移栏目(主要是栏目表字段的相应关系对应)

    private void uporder(int classid)
    {
        // Swaps a class with its previous sibling, the row whose yx_nextid is classid. Sibling
        // links are rewired first. Top-level siblings then swap their root ids, which carries each
        // whole tree along. Lower siblings swap places by renumbering order ids: the class and its
        // subtree take over from the previous sibling's order id, and the previous sibling and its
        // subtree follow.
        YX_sql mysql = new YX_sql();

        //得到选定栏目的相关信息
        int Cr_Previd = 0;
        int Cr_Nextid = 0;
        int child = 0;
        int order = 0;
        int Cr_ParentId = 0;
        int rootid = 0;
        string parentpath = "";
        string SqlStr = "select yx_classname,yx_ParentID,yx_OrderID,yx_ParentPath,yx_child,yx_PrevID,yx_NextID,yx_rootid  from yx_productclass where yx_id=" + classid;
        // The smallest root id belongs to the first top-level tree, which cannot move further up.
        int mincode = mysql.YX_Execint("select min(yx_rootid) from yx_productclass");
        SqlDataReader myDr = mysql.Re_dr(SqlStr);
        if (myDr.Read())
        {
            Cr_ParentId = Convert.ToInt32(myDr["yx_parentid"]);
            rootid = Convert.ToInt32(myDr["yx_rootid"]);
            if (rootid == mincode && Cr_ParentId == 0)
            {
                DrabeTra.DrabeTra_CMS.Show_Msg("你已经在最顶级");
                Response.End();
            }

            // A child class with no previous sibling is already first among its siblings.
            if (Convert.ToInt32(myDr["yx_PrevID"]) == 0 && Cr_ParentId != 0)
            {
                DrabeTra.DrabeTra_CMS.Show_Msg("你已经在最顶级!");
                Response.End();
            }
            Cr_Previd = Convert.ToInt32(myDr["yx_previd"]);
            Cr_Nextid = Convert.ToInt32(myDr["yx_nextid"]);
            child = Convert.ToInt32(myDr["yx_child"]);
            order = Convert.ToInt32(myDr["yx_orderid"]);
            rootid = Convert.ToInt32(myDr["yx_rootid"]);
            parentpath = Convert.ToString(myDr["yx_parentpath"]);
        }
        myDr.Close();

        //得到要转换的上一栏目的相关信息
        int prevClassId = 0;
        int nextClassId = 0;
        int preChild = 0;
        int preOrder = 0;
        int preParentId = 0;
        int preRootId = 0;
        string preparentpath = "";
        int ttrootid = 0;
        int count = 0;
        // Reads the previous sibling. nextClassId receives that sibling's yx_previd, the row
        // before it, and ttrootid receives its root id.
        SqlStr = "select yx_id,yx_ParentID,yx_OrderID,yx_ParentPath,yx_child,yx_PrevID,yx_NextID,yx_rootid  from yx_productclass where yx_nextid=" + classid;
        SqlDataReader drs = mysql.Re_dr(SqlStr);
        if (drs.Read())
        {
            prevClassId = Convert.ToInt32(drs["yx_id"]);
            nextClassId = Convert.ToInt32(drs["yx_previd"]);
            preRootId = Convert.ToInt32(drs["yx_nextid"]);
            preChild = Convert.ToInt32(drs["yx_child"]);
            preOrder = Convert.ToInt32(drs["yx_orderid"]);
            preParentId = Convert.ToInt32(drs["yx_parentid"]);
            preparentpath = Convert.ToString(drs["yx_parentpath"]);
            ttrootid = Convert.ToInt32(drs["yx_rootid"]);
        }
        drs.Close();
        drs.Dispose();

        //处理相关栏目的关系
        if (Cr_Nextid > 0)
            count = mysql.YX_Execint("select yx_id from yx_productclass where yx_previd=" + classid + "");    //查该栏目下级栏目

        int oldOrderid, maxChildOrderid;
        string newParentPath;

        // The next sibling, whose id was looked up into count, now points back to the previous
        // sibling, and the row before the previous sibling now points forward to the class. With
        // the updates below, the sequence A, P, C, N becomes A, C, P, N.
        if (Cr_Nextid != 0)   //有下级栏目
        {
            SqlStr = "update yx_productclass set yx_previd=" + prevClassId + " where yx_id=" + count + "";   //更新下级栏目的上级栏目ID
            mysql.YX_ExecSql(SqlStr);

        }
        if (nextClassId != 0)   //上一栏目有上级栏目
        {
            SqlStr = "update yx_productclass set yx_nextid=" + classid + " where yx_id=" + nextClassId + "";  //更新上级栏目的下级栏目ID
            mysql.YX_ExecSql(SqlStr);
        }

        // Top-level swap: the two trees trade root ids. Example: class root 4, previous root 3.
        // The class takes root 3 and its new links, and every row with root 4 also becomes 3. The
        // previous sibling takes root 4, and then its descendants, which now share root 3 but are
        // found by paths starting "0,prevClassId,", go back to 4. Order ids need no change,
        // because each tree keeps its own numbering.
        if (Cr_ParentId == 0)    //如果要转换的是顶级栏目
        {
            SqlStr = "update yx_productclass set yx_previd=" + nextClassId + ",yx_nextid=" + prevClassId + ",yx_rootid=" + ttrootid + " where yx_id=" + classid + "";   //更新要转换栏目的信息
            mysql.YX_ExecSql(SqlStr);
            SqlStr = "update yx_productclass set yx_rootid=" + ttrootid + " where yx_rootid=" + rootid + "";  //更新该栏目的RootID
            mysql.YX_ExecSql(SqlStr);
            SqlStr = "update yx_productclass set yx_previd=" + classid + ",yx_nextid=" + Cr_Nextid + ",yx_rootid=" + rootid + " where yx_id=" + prevClassId + "";  //更新要转换栏目上级栏目的相关信息
            mysql.YX_ExecSql(SqlStr);
            SqlStr = "update yx_productclass set yx_rootid=" + rootid + " where yx_rootid=" + ttrootid + " and yx_parentpath+',' like '0," + prevClassId + ",%'";   //更新受影响的栏目rootid
            mysql.YX_ExecSql(SqlStr);
            DrabeTra.DrabeTra_CMS.Show_Msg("修改成功!", "add.aspx");
            Response.End();
        }

        // Non-top-level swap: the class takes the previous sibling's order id, and its subtree is
        // renumbered right after it.
        SqlStr = "update yx_productclass set yx_previd=" + nextClassId + ",yx_nextid=" + prevClassId + ",yx_orderid=" + preOrder + " where yx_id=" + classid + "";
        mysql.YX_ExecSql(SqlStr);
        oldOrderid = preOrder; //将前一栏目的orderid赋值到要移动的栏目的orderid，使其顺序为要移动栏目的前一位置。
        //更新要上升栏目的孩子栏目
        if (child > 0)  //如果有孩子栏目
        {
            // The subtree is found by path prefix within the same root. The comma added to
            // yx_parentpath lets the pattern match direct children as well as deeper rows.
            newParentPath = parentpath + "," + classid;
            SqlStr = "select * from yx_productclass where yx_parentpath+',' like '" + newParentPath + ",%' and yx_rootid=" + rootid + " order by yx_orderid  ";    //取出要上移栏目的子栏目
            SqlDataAdapter mymdr = new SqlDataAdapter(SqlStr, mysql.con);
            DataSet myds_a = new DataSet();
            mymdr.Fill(myds_a, "sontab");
            DataTable mytb = myds_a.Tables["sontab"];
            DataRow Myrow = null;
            for (int i = 0; i < mytb.Rows.Count; i++)  //对多个栏目进行循环
            {
                Myrow = mytb.Rows[i];
                oldOrderid = oldOrderid + 1;
                mysql.YX_ExecSql("update yx_productclass set yx_orderid=" + oldOrderid + " where yx_id=" + Convert.ToInt32(Myrow["yx_id"]) + "");
            }
            maxChildOrderid = oldOrderid + 1;
        }
        else
        {
            maxChildOrderid = oldOrderid + 1;
        }

        // The previous sibling moves to one past the last order id used by the class's subtree,
        // and its own subtree follows. Example: previous sibling 5 with children 6 and 7, and
        // class 8 with child 9: the class becomes 5, its child 6, the previous sibling 7 and its
        // children 8 and 9.
        SqlStr = "update yx_productclass set yx_previd=" + classid + ",yx_nextid=" + Cr_Nextid + ",yx_orderid=" + maxChildOrderid + " where yx_id=" + prevClassId + "";    //处理原上级栏目的位置变化
        mysql.YX_ExecSql(SqlStr);
        if (preChild > 0)   //如果上级栏目存在子栏目
        {
            preparentpath = preparentpath + "," + prevClassId;
            SqlStr = "select * from yx_productclass where yx_parentpath+',' like '" + preparentpath + ",%' and yx_rootid=" + ttrootid + " order by yx_orderid  ";
            SqlDataAdapter myadr = new SqlDataAdapter(SqlStr, mysql.con);
            DataSet myds_sd = new DataSet();
            myadr.Fill(myds_sd, "sontab");
            DataTable mytb_sd = myds_sd.Tables["sontab"];
            DataRow Myrow_sd = null;
            for (int i = 0; i < mytb_sd.Rows.Count; i++)  //对多个栏目进行循环
            {
                Myrow_sd = mytb_sd.Rows[i];
                maxChildOrderid = maxChildOrderid + 1;
                SqlStr = "update yx_productclass set yx_orderid=" + maxChildOrderid + " where yx_id=" + Convert.ToInt32(Myrow_sd["yx_id"]) + "";
                mysql.YX_ExecSql(SqlStr);
            }
        }
        DrabeTra.DrabeTra_CMS.Show_Msg("修改成功!", "add.aspx");
        Response.End();
    }

    //删除栏目
    private void delclass()
    {
        // Deletes the class named by yx_id through the Pro_deleteProclass procedure, passing it as
        // @id. A class that still has children is refused first and the request ends.
        YX_sql mysql = new YX_sql();
        int classid = Convert.ToInt32(Request.QueryString["yx_id"]);
        //判断有无孩子,有则不能删除
        string SqlStr = "select yx_child from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader myDr = mysql.Re_dr(SqlStr);
        if (myDr.Read())
        {
            if (Convert.ToInt32(myDr[0]) > 0)
            {
                DrabeTra.DrabeTra_CMS.Show_Msg("你所删栏目下还有子栏目，请先删除子栏目!", "add.aspx");
                Response.End();
            }
        }
        myDr.Close();
        mysql.Open();
        YX_sql.YX_ProceducreParameter[] ypp = new YX_sql.YX_ProceducreParameter[1];
        ypp[0].L_dbtPType = SqlDbType.Int;
        ypp[0].L_iPSize = 4;
        ypp[0].L_obPValue = classid;
        ypp[0].L_pdDirection = ParameterDirection.Input;
        ypp[0].L_strPName = "@id";
        int ReturnValue = mysql.YX_PROCEDURE_NonQuery("Pro_deleteProclass", ypp);
        // Only a return value of zero shows the success message, and the Response.End inside ends
        // the request.
        while (ReturnValue == 0)
        {
            DrabeTra.DrabeTra_CMS.Show_Msg("删除成功!", "add.aspx");
            Response.End();
        }
    }

    //添加频道判断栏目级别
    public string Channel(int id)
    {
        // Returns a link to the channel settings view for a top-level class and an empty string
        // otherwise. The query only matches a row with this id and parent id 0, and the link is
        // built only when the lookup yields a positive value.
        YX_sql mysql = new YX_sql();
        string SqlStr = "select yx_id from yx_productclass where yx_parentid=0 and yx_id=" + id + "";
        int count = mysql.YX_Execint(SqlStr);
        string str = "";
        if (count > 0)
        {
            str = "<a href=add.aspx?action=Channel&yx_id=" + id + ">频道设置</a>";
        }
        return str;
    }


    //选择栏目别名
    public string SelectChannel()
    {
        // Builds a ChannelName dropdown of channels whose yx_ChannelMode is 2, with the channel id
        // as each option's value; Button3_Click reads the posted choice.
        YX_sql mysql = new YX_sql();
        string SqlStr = "select yx_id,yx_ChannelName from yx_Channel where yx_ChannelMode=2";
        SqlDataReader myDr = mysql.Re_dr(SqlStr);
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        str.Append("<select name=ChannelName>");
        while (myDr.Read())
        {
            str.Append("<option value=" + myDr[0] + ">" + myDr[1] + "</option>");
        }
        myDr.Close();
        str.Append("</select>");
        return str.ToString();
    }

    //设置栏目别名
    protected void Button3_Click(object sender, EventArgs e)
    {
        // Stores the chosen channel on a class. A missing or empty yx_id or ChannelName becomes 0,
        // and the update then targets or stores 0.
        int yx_id = 0;
        if (Request["yx_id"] != null && Request["yx_id"] != "")
        {
            yx_id = Convert.ToInt32(Request["yx_id"]);
        }
        YX_sql mysql = new YX_sql();
        int yx_channel = 0;
        if (Request["ChannelName"] != null && Request["ChannelName"] != "")
        {
            yx_channel = Convert.ToInt32(Request["ChannelName"]);
        }
        string update = "update yx_productclass set yx_Channel=" + yx_channel + " where yx_id=" + yx_id + "";
        mysql.YX_ExecSql(update);
        DrabeTra.DrabeTra_fc.Show_Msg("设置成功", "add.aspx");
    }
}
