/*
 * Admin page for viewing, renaming and deleting labels together with their attribute trees. chax
 * lists the label names in DropDown_name, and bind loads the selected label's value into TextBox1
 * wrapped as "{$...$}" and fills DataG with its attributes. But_xg_Click switches between view and
 * edit mode based on its own caption. But_sc_Click and DataG_DeleteCommand delete rows from the
 * yx_labewrite and yx_labeviwe tables, working from children up to parents. Grid paging and edits
 * go through bind again or open a separate update page by row id.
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
public partial class Admin_YX_labe_Yx_edit : System.Web.UI.Page
{
    /// <summary>
    /// A new page instance is made for each request, so this field only carries a value within one
    /// request; the page index is copied to Session["currentIndexs"].
    /// </summary>
    public int currentIndex = 0;
	protected void Page_Load(object sender, EventArgs e)
	{
        if (!IsPostBack)
        {
           
            // chax leaves the placeholder selected, so bind finds the grid's label by the
            // placeholder text on the first load.
            chax();
            bind();
            currentIndex = DataG.CurrentPageIndex;
            Session["currentIndexs"] = currentIndex;
        }
	}

    /// <summary>
    /// Rebuilds DropDown_name with the placeholder first and then every label name in read order;
    /// it also hides the rename box TextBox2. Read errors are written to the response, and the
    /// connection is closed in either case.
    /// </summary>
    public void chax()
    {
        DataG.Dispose();
        TextBox2.Visible = false;
        DropDown_name.Items.Clear();
        DropDown_name.Items.Add("选择标签");
        YX_sql sql = new YX_sql();
        sql.Open();
        String sqlq = "select * from yx_labewrite";
        SqlDataReader dq = sql.Re_dr(sqlq);
        try
        {

            while (dq.Read())
            {
                DropDown_name.Items.Add(dq["yx_name"].ToString());
            }
        }
        catch (Exception y)
        {
            Response.Write(y.Message);
        }
        finally
        {
            sql.Close();
        }
    }
    protected void DropDown_name_SelectedIndexChanged(object sender, EventArgs e)
    {
        bind();
    }
    /// <summary>
    /// Toggles by caption: the else branch shows the bare value for editing and switches the
    /// caption to its confirm text; pressing again with that caption saves. An empty TextBox1 ends
    /// the click in either mode.
    /// </summary>
    protected void But_xg_Click(object sender, EventArgs e)
    {
        if (TextBox1.Text.Trim().ToString() == null || TextBox1.Text.Trim().ToString() == "")
        {
            return;
        }
        String v;
        if (But_xg.Text.ToString()=="确定修改")
        {
            string names = null;
            // The old name from the list locates the row, while the new name comes from TextBox2
            // and falls back to the old name when that box is left blank.
            String name = DropDown_name.SelectedItem.Text.ToString();
            if (TextBox2.Text.Trim().ToString() == "")
            {
                names = DropDown_name.SelectedItem.Text.ToString();
            }
            else
            {
                names = TextBox2.Text.Trim().ToString();
            }
            
            YX_sql sql = new YX_sql();
            sql.Open();

            String sqldq = "select yx_id from yx_labewrite where yx_name='" + name.Replace("'", "''") + "'";
            int id = sql.YX_Execint(sqldq);
            // If no label has the old name, id is 0 and nothing is saved; the page stays in edit
            // mode.
            if (id != 0)
            {
                try
                {
                    sqldq = "update yx_labewrite set yx_name = '" + names.Replace("'", "''") + "', yx_value='" + TextBox1.Text.Trim().ToString().Replace("'", "''") + "' where yx_id='" + id + "' ";
                    sql.YX_ExecSql(sqldq);
                    sql.Close();
                }
                catch (Exception d)
                {
                    Response.Write("<script language=javascript>alert('操作失败');</script>");
                    TextBox2.Visible = false;
                    TextBox1.ReadOnly = true;
                    But_xg.Text = "修  改";
                    chax();

                    return;
                }
                // chax resets the list to the placeholder; TextBox1 is wrapped again so it matches
                // the view-mode format bind produces.
                chax();
                TextBox1.Text = "{$" + TextBox1.Text.Trim() + "$}";
                Response.Write("<script language=javascript>alert('操作成功');</script>");
                TextBox2.Visible = false;
                TextBox1.ReadOnly = true;
                But_xg.Text = "修  改";
               
            }
        }
        else
        {
            v = TextBox1.Text.Trim().ToString();
            // Strips the "{$" and "$}" added by bind. Example: "{$abc$}" has length 7, so
            // Substring(2, 3) gives "abc"; the text must be at least four characters long.
            v = v.Substring(2, v.Length - 4);
            TextBox2.Text = DropDown_name.SelectedItem.Text.ToString();
            TextBox1.Text = v;
            TextBox2.Visible = true;
            TextBox1.ReadOnly = false;
            But_xg.Text = "确定修改";
        }
        
    }
    /// <summary>
    /// Deletes the selected label: for each first-level attribute it first removes that attribute's
    /// children, then all first-level attributes, and finally the label row. With no attributes,
    /// only the label is deleted.
    /// </summary>
    protected void But_sc_Click(object sender, EventArgs e)
    {
        YX_sql sql = new YX_sql();
        sql.Open();
        String name = DropDown_name.SelectedItem.Text.ToString();
        
            String sqldq = "select yx_id from yx_labewrite where yx_name='" + name.Replace("'", "''") + "'";
            int id = sql.YX_Execint(sqldq);
            if (id != 0)
            {
                 sqldq = "select yx_id from yx_labeviwe where yx_bigid='" + id + "'and yx_paretid='" + 0 + "'";
                SqlDataAdapter d1 = new SqlDataAdapter(sqldq, sql.con);
                SqlCommand y1 = new SqlCommand(sqldq);
                DataSet q1 = new DataSet();
                d1.Fill(q1, "tab");
                try
                {
                    if (q1.Tables[0].Rows.Count != 0)
                    {
                        for (int j = 0; j < q1.Tables[0].Rows.Count; j++)
                        {
                            int pra_id = System.Convert.ToInt32(q1.Tables[0].Rows[j][0].ToString());
                            sqldq = "select yx_id from yx_labeviwe where yx_bigid='" + id + "'and yx_paretid='" + pra_id + "'";
                            SqlDataAdapter d11 = new SqlDataAdapter(sqldq, sql.con);
                            SqlCommand y11 = new SqlCommand(sqldq);
                            DataSet q11 = new DataSet();
                            d11.Fill(q11, "tab");
                            for (int i = 0; i < q11.Tables[0].Rows.Count; i++)
                            {
                                // The same delete runs once per child row; the first run removes
                                // them all and the repeats match nothing.
                                sqldq = "delete yx_labeviwe where yx_bigid='" + id + "'and yx_paretid='" + pra_id + "'";
                                sql.YX_ExecSql(sqldq); 
                            }
                             // This removes every first-level attribute of the label, including
                             // later ones. Their ids are already in q1, so the following
                             // iterations still delete those attributes' children.
                             sqldq = "delete yx_labeviwe where yx_bigid='" + id + "'and yx_paretid='" + 0 + "'";
                             sql.YX_ExecSql(sqldq); 
                           
                        }
                    }

                    sqldq = "delete yx_labewrite where yx_id='" + id + "'";
                    sql.YX_ExecSql(sqldq);
                    sql.Close();
                   

                }
                catch (Exception y)
                {
                    chax();
                    Response.Write("<script language=javascript>alert('操作失败');</script>");
                

                    return;
                }
                chax();
                Response.Write("<script language=javascript>alert('操作成功');</script>");
                
                
            }
    }
    /// <summary>
    /// Leaves edit mode (clears TextBox1, resets the caption, hides TextBox2), then builds a
    /// two-column table of the selected label's attributes. Each type-1 first-level attribute is
    /// followed by its children prefixed "├", a type-0 attribute appears alone, and other type
    /// values are skipped. If the label is not found, DataG is not rebound.
    /// </summary>
    public void bind()
    {
        TextBox1.Text = null;
        DataG.Dispose();
        But_xg.Text = "修  改";
        TextBox2.Visible = false;
        string name = DropDown_name.SelectedItem.ToString();
        YX_sql sql = new YX_sql();
        
        string sqldq = "select yx_id,yx_type,yx_value from yx_labewrite where yx_name=@name";
        SqlDataAdapter d = new SqlDataAdapter(sqldq, sql.con);
        d.SelectCommand.Parameters.AddWithValue("@name", name);
        SqlCommand y = new SqlCommand(sqldq);
        DataSet q = new DataSet();

        // Only id and name go into the grid; cell 0 carries yx_id, which the edit and delete
        // handlers read back.
        DataTable dt = new DataTable();
        DataColumn ky1 = new DataColumn();
        DataColumn ky2 = new DataColumn();
        ky1.ColumnName = "yx_id";
        ky2.ColumnName = "yx_name";

        dt.Columns.Add(ky1);
        dt.Columns.Add(ky2);

        d.Fill(q, "tab");

        if (q.Tables[0].Rows.Count != 0)
        {
            TextBox1.Text = "{$"+q.Tables[0].Rows[0]["yx_value"].ToString()+"$}";
            int id = System.Convert.ToInt32(q.Tables[0].Rows[0]["yx_id"].ToString());
             sqldq  =" select yx_id ,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + id + "' and yx_paretid='" + 0 + "'"; 
            SqlDataAdapter d1 = new SqlDataAdapter(sqldq, sql.con);
            SqlCommand y1 = new SqlCommand(sqldq);
            DataSet q1 = new DataSet();
            d1.Fill(q1, "tab");
            for (int i = 0; i < q1.Tables[0].Rows.Count; i++)
            {
                DataRow dr = dt.NewRow();
                int type= System.Convert.ToInt32(q1.Tables[0].Rows[i]["yx_tpye"].ToString());
               int bg_id= System.Convert.ToInt32(q1.Tables[0].Rows[i]["yx_id"].ToString());
             if (type==1)
               {
               
                   

                 
                   dr["yx_id"] = q1.Tables[0].Rows[i]["yx_id"].ToString();
                   dr["yx_name"] = q1.Tables[0].Rows[i]["yx_name"].ToString();
                   dt.Rows.Add(dr);
                    // Children are looked up by both parent id and label id, so only rows under
                    // this label show up. Example: type-1 "p" with child "c" gives the rows "p"
                    // then "├c".
                    sqldq="select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_paretid='"+bg_id+"' and yx_bigid='"+id+"'";
                    SqlDataAdapter d11 = new SqlDataAdapter(sqldq, sql.con);
                SqlCommand y11 = new SqlCommand(sqldq);
                DataSet q11 = new DataSet();
                d11.Fill(q11, "tab");
                for (int j = 0; j < q11.Tables[0].Rows.Count; j++)
                    {
                        DataRow dr1 = dt.NewRow();
                        dr1["yx_id"] = q11.Tables[0].Rows[j]["yx_id"].ToString();
                        dr1["yx_name"] ="├"+q11.Tables[0].Rows[j]["yx_name"].ToString();
                        dt.Rows.Add(dr1);
                    }               
            
               }
               if (type == 0)
               {
                   dr["yx_id"] = q1.Tables[0].Rows[i]["yx_id"].ToString();
                   dr["yx_name"] = q1.Tables[0].Rows[i]["yx_name"].ToString();
                   dt.Rows.Add(dr);
               }
            
            }
            DataG.DataSource = dt;
            DataG.DataBind();
        }
    }
    protected void DataG_EditCommand(object source, DataGridCommandEventArgs e)
    {
        // Cell 0 holds the row's yx_id, which is passed as upnum to the update page opened in a
        // new window.
        int id = System.Convert.ToInt32(e.Item.Cells[0].Text.ToString());
        Response.Write("<script>window.open('yx_labeupdat.aspx?upnum="+id+"','_blank')</script>");
    }
    protected void DataG_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
    {
        // The new index takes effect only when bind reloads the data right after.
        DataG.CurrentPageIndex = e.NewPageIndex;
        currentIndex = DataG.CurrentPageIndex;
        Session["currentIndexs"] = currentIndex;
        bind();
    }
    protected void DataG_DeleteCommand(object source, DataGridCommandEventArgs e)
    {

        
        // When the only row on the last page is deleted, the grid steps back one page, but never
        // below 0. Example: page 2 becomes 1, and page 1 or 0 becomes 0.
        if (DataG.CurrentPageIndex == DataG.PageCount - 1 && DataG.Items.Count == 1)
        {
            if (DataG.CurrentPageIndex - 1 >= 1)
            {
                DataG.CurrentPageIndex = DataG.CurrentPageIndex - 1;
            }
            else
            {
                DataG.CurrentPageIndex = 0;
            }
        }


        YX_sql sql = new YX_sql();
        try
        {
            string sqldq = null;
            int id = System.Convert.ToInt32(e.Item.Cells[0].Text.ToString());
            sqldq = "select yx_id,yx_paretid from yx_labeviwe where yx_id='" + id + "'";
            SqlDataAdapter d = new SqlDataAdapter(sqldq, sql.con);
            SqlCommand y = new SqlCommand(sqldq);
            DataSet q = new DataSet();
            d.Fill(q, "tab");
            // A first-level attribute (yx_paretid 0) takes its children with it. The child delete
            // repeats once per child and needs only the first run; with no children the loop is
            // skipped and only the row itself is removed.
            if (System.Convert.ToInt32(q.Tables[0].Rows[0]["yx_paretid"].ToString()) == 0)
            {
                sqldq = "select yx_id from yx_labeviwe where yx_paretid='" + System.Convert.ToInt32(q.Tables[0].Rows[0]["yx_id"].ToString()) + "'";
                SqlDataAdapter d1 = new SqlDataAdapter(sqldq, sql.con);
                SqlCommand y1 = new SqlCommand(sqldq);
                DataSet q1 = new DataSet();
                d1.Fill(q1, "tab");
              
                for (int i=0;i< q1.Tables[0].Rows.Count;i++)
                {
                    sqldq = "delete yx_labeviwe where yx_paretid='" + System.Convert.ToInt32(q.Tables[0].Rows[0]["yx_id"].ToString()) + "'";

                     sql.YX_ExecSql(sqldq);
                }


                sqldq = "delete yx_labeviwe where yx_id='" + id + "'";
                sql.YX_ExecSql(sqldq);
            }
            else
            {
                // A child row is removed on its own.
                sqldq = "delete  from yx_labeviwe where yx_id='" + id + "'";
                sql.YX_ExecSql(sqldq);
            }
            sql.Close();

        }
        catch (Exception v)
        {


            // Any error, including an id with no matching row at Rows[0], shows the failure alert
            // and returns before bind, so the grid is not refreshed.
            Response.Write("<script language=javascript>alert('操作失败');</script>");

            return;
        }
        Response.Write("<script language=javascript>alert('操作成功');</script>");
    
        
        bind();
    }
    protected void DataG_ItemCommand(object source, DataGridCommandEventArgs e)
    {
       

        try
        {

            // Forwards "Delete" commands to the delete handler; the edit command stores the row's
            // cell-0 id in Session["yx_id"]. Errors are written out as plain text.
            if (e.CommandName == "Delete") DataG_DeleteCommand(source, e);
            if (e.CommandName == "编辑")
            {
                Session["yx_id"] = e.Item.Cells[0].Text;
            }
        }

        catch (Exception y)
        {
            Response.Write(y.Message.ToString());
        }
    }
    protected void DataG_ItemCreated(object sender, DataGridItemEventArgs e)
    {
        // Only data rows and the edit row are inspected; header, footer and pager rows fall to the
        // default case.
        switch (e.Item.ItemType)
        {
            case ListItemType.Item:
            case ListItemType.AlternatingItem:
            case ListItemType.EditItem:

                LinkButton lb = (LinkButton)e.Item.FindControl("Delete");
                LinkButton lb1 = (LinkButton)e.Item.FindControl("编辑");
                break;
            default: break;
        }
    }
}
