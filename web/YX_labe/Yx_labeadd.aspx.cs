/*
 * Adds tag definitions and their attributes and keeps a selector list of them in step with the
 * database. Button1_Click2 inserts a top-level label into yx_labewrite. chax rebuilds
 * DropDownList1 from every label, each followed by its yx_tpye=1 first-level attributes from
 * yx_labeviwe marked with "├". DropDownList1_SelectedIndexChanged turns the chosen item into
 * Session["yx_id"], Session["yx_bigid"] and Session["select"], and Button2_Click reads those keys
 * to insert the new attribute under the right parent. An item must therefore be selected before
 * Button2 does anything.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DrabeTra;
public partial class YX_labe_Yx_labeadd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, and both branches reach chax, which clears the list
        // itself before filling it.
        if (!IsPostBack)
        {
            CheckBox2.Visible = true;
            if (DropDownList1.Items.Count > 0)
            {
                DropDownList1.Items.Clear();
                chax(); 
            }
            else
            {
                chax();  
            }
           

        }
    }
    protected void Button1_Click2(object sender, EventArgs e)
    {
        string name = Name.Text.Trim().ToString();
        string val = value.Text.Trim().ToString();
        YX_sql sql = new YX_sql();
        // Matches any row whose name or value equals either input, so reusing just the name or
        // just the value counts as a clash; doubling single quotes keeps them inside the SQL
        // literals.
        String sqldq = "Select * From yx_labewrite Where  yx_name='" + name.Replace("'", "''") + "'or yx_value='" + val.Replace("'", "''") + "'";
        SqlDataReader d9 = sql.Re_dr(sqldq);
        while (d9.Read())
        {
            string truename = null;
            string truevalue = null;

            truename = d9["yx_name"].ToString();
            truevalue = d9["yx_value"].ToString();
            // ToString on a column value does not return null here, so any returned row shows the
            // duplicate alert and ends the click before anything is inserted.
            if (truename != null || truevalue != null)
            {
                Response.Write("<script language=javascript>alert('标签名也存在');</script>");
                d9.Close();
                sql.Close();
                return;
            }
        }
        d9.Close();
        try
        {
            // CheckBox1 picks the label's yx_type: checked stores 1, unchecked stores 2.
            if (CheckBox1.Checked == true)
            {
                sqldq = "insert into yx_labewrite(yx_name,yx_type,yx_value) values('" + name.Replace("'", "''") + "',1,'" + val.Replace("'", "''") + "')";
                sql.Executesql(sqldq);
                sql.Close();
            }
            else
            {
                sqldq = "insert into yx_labewrite(yx_name,yx_type,yx_value) values('" + name.Replace("'", "''") + "',2,'" + val.Replace("'", "''") + "')";
                sql.Executesql(sqldq);
                sql.Close();
            }
            Response.Write("<script language=javascript>alert('操作成功');</script>");
        }
        catch (Exception s)
        {

            // A failed insert only shows an alert; execution still falls through to refresh the
            // list below.
            Response.Write("<script language=javascript>alert('操作失败');</script>");
        }


        // The refresh happens only when the list already has items; chax opens its own YX_sql
        // instance for the data it loads.
        if (DropDownList1.Items.Count > 0)
        {
            sql.Open();
            DropDownList1.Items.Clear();
            chax();
            sql.Close();
        }
        d9.Close();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {

        string sqldq;

        string name1 = TextBox1.Text.Trim().ToString();
        string value1 = TextBox2.Text.Trim().ToString();
        string names = TextBox2.Text.Trim().ToString();
       
            YX_sql sql = new YX_sql();
            SqlDataAdapter d9;
            SqlCommand y9;
           DataSet q9;
            DataTable dt9;
         // Both keys are set only when an "├" attribute was selected, so the new row becomes its
         // child: yx_bigid holds the owning label's id, yx_paretid the attribute's id, and yx_tpye
         // is fixed at 0.
         if (Session["yx_id"] != null && Session["yx_bigid"] != null)
         {
             
            // At this level a row counts as a duplicate only if the name and the value both match
            // an existing child of the same parent.
            sqldq = "select yx_name,yx_value from yx_labeviwe where yx_bigid='" + Session["yx_bigid"] + "'and yx_paretid='" + Session["yx_id"] + "'and yx_name=@name and yx_value=@value";
            d9 = new SqlDataAdapter(sqldq, sql.con);
            d9.SelectCommand.Parameters.AddWithValue("@name", name1);
            d9.SelectCommand.Parameters.AddWithValue("@value", value1);
            y9 = new SqlCommand(sqldq);
             q9 = new DataSet();
            d9.Fill(q9, "tab");
             dt9 = q9.Tables[0];
            if (dt9.Rows.Count == 0)
            {
                sqldq = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_bigid"] + "','" + Session["yx_id"] + "','" + name1.Replace("'", "''") + "','" + value1.Replace("'", "''") + "','" + 0 + "')";
                sql.Executesql(sqldq);
                sql.Close();
                Response.Write("<script language=javascript>alert('操作成功');</script>");
                chax();
            }
            else
            {
                Response.Write("<script language=javascript>alert('已经有此属性');</script>");
            }
         }
         else if (Session["yx_id"] != null && Session["yx_bigid"] == null)
         {

             // At this level the duplicate test compares the name only, without the value.
             sqldq = "select yx_name,yx_value from yx_labeviwe where yx_bigid='" + Session["yx_id"] + "'and yx_paretid='" + 0 + "' and yx_name=@name";
             d9 = new SqlDataAdapter(sqldq, sql.con);
             d9.SelectCommand.Parameters.AddWithValue("@name", name1);
             y9 = new SqlCommand(sqldq);
             q9 = new DataSet();
             d9.Fill(q9, "tab");
             dt9 = q9.Tables[0];
             if (dt9.Rows.Count == 0)
            {
                // CheckBox2 checked stores yx_tpye 0; unchecked stores 1, and only type-1 rows
                // come back from chax as "├" items that can take children of their own.
                if (CheckBox2.Checked == true)
                {
                    sqldq = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_id"] + "','" + 0 + "','" + name1.Replace("'", "''") + "','" + value1.Replace("'", "''") + "','" + 0 + "')";
                    sql.Executesql(sqldq);
                    sql.Close();
                    Response.Write("<script language=javascript>alert('操作成功');</script>");
                    chax();
                }
                else
                {
                    sqldq = "insert into yx_labeviwe(yx_bigid,yx_paretid,yx_name,yx_value,yx_tpye) values('" + Session["yx_id"] + "','" + 0 + "','" + name1.Replace("'", "''") + "','" + value1.Replace("'", "''") + "','" + 1 + "')";
                    sql.Executesql(sqldq);
                    sql.Close();
                    Response.Write("<script language=javascript>alert('操作成功');</script>");
                    chax();
                }

            }
            else
            {
                Response.Write("<script language=javascript>alert('已经有此属性');</script>");
                return;
            }
             // After chax rebuilt the list, this overwrites the text of whichever item is now
             // selected with the text at the index saved in Session["select"], so the earlier
             // choice stays on display; the item's value is not changed.
             DropDownList1.SelectedItem.Text = DropDownList1.Items[System.Convert.ToInt32(Session["select"])].ToString();
             
         }
    }
    /// <summary>
    /// Fills DropDownList1 in display order: for each label, the label's name followed at once by
    /// its type-1 first-level attributes. Example: label "A" with type-1 attribute "x" yields
    /// placeholder, "A", "├x". If yx_labewrite is empty, the list stays empty and gets no
    /// placeholder.
    /// </summary>
    public void chax()
    {
        YX_sql sql = new YX_sql();
        string sqldq = "select * from yx_labewrite";
       
        SqlDataAdapter d = new SqlDataAdapter(sqldq, sql.con);
        SqlCommand y = new SqlCommand(sqldq);
        DataSet q = new DataSet();
        d.Fill(q, "tab");
        DataTable dt = q.Tables[0];

        DropDownList1.Items.Clear();

        if (dt.Rows.Count != 0)
        {
            ListItem Item = new ListItem("请选择标签", "");
            DropDownList1.Items.Add(Item);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Reads columns by position: column 1 is shown as the name and column 0 is
                // converted to the numeric id used in the attribute query.
                DropDownList1.Items.Add(dt.Rows[i][1].ToString());
                int names = System.Convert.ToInt32(dt.Rows[i][0].ToString());
                sqldq = "select * from yx_labeviwe where yx_bigid='" + names + "' and yx_tpye=1 and yx_paretid=0";
                SqlDataReader sqldc = sql.Re_dr(sqldq);
                while (sqldc.Read())
                {
                    // The "├" prefix goes into both text and value, and the selection handler
                    // relies on it to tell attributes from labels.
                    ListItem Item1 = new ListItem("├" + sqldc["yx_name"].ToString(), "├" + sqldc["yx_id"].ToString()); DropDownList1.Items.Add(Item1);
                }
                sqldc.Close();
            }
         
        }
  
    }


    protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        int id=0;
        // The index is kept for Button2_Click, and both id keys are cleared first so a choice that
        // leads nowhere leaves no stale ids behind.
        Session["select"]= System.Convert.ToInt32(DropDownList1.SelectedIndex.ToString());
         Session["yx_id"] = null;
         Session["yx_bigid"] = null;
        YX_sql sql = new YX_sql();
        string sqldq;
       
        string title = DropDownList1.SelectedItem.ToString();

        // The placeholder or an empty title returns with both keys null, which makes Button2_Click
        // do nothing.
        if (title == "" || DropDownList1.SelectedItem.ToString() == "请选择标签")
        {

            return;
        }

        if (title.Substring(0, 1) == "├")
        {

            string names = null;
            int k = System.Convert.ToInt32(DropDownList1.SelectedIndex.ToString());

            // Walks upward from the chosen "├" item to the nearest plain item, which is its owning
            // label because chax puts attributes right after their label. Example: with
            // placeholder, "A", "├x", "├y", choosing index 3 checks 3, 2, 1 and stops at "A".
            // Index 0 is never checked.
            for (int j = k; j > 0; j--)
            {

                names = DropDownList1.Items[j].ToString();

                if (names.Substring(0, 1) != "├")
                {
                    sqldq = "select * from yx_labewrite where yx_name='" + names.Replace("'", "''") + "'";
                    id = sql.YX_Execint(sqldq);
                   sql.Close();
                    break;
                }
 
            }

            CheckBox2.Visible = true;
            title = title.ToString().Replace("├", "");

           // The "├" prefix was stripped above so the name matches the stored attribute; Rows[0]
           // expects a matching row to exist.
           sqldq = "select * from yx_labeviwe where yx_name=@name and yx_bigid='" + id + "'";
            SqlDataAdapter d = new SqlDataAdapter(sqldq, sql.con);
            d.SelectCommand.Parameters.AddWithValue("@name", title);
            SqlCommand y = new SqlCommand(sqldq);
            DataSet q = new DataSet();
            d.Fill(q, "tab");
            DataTable dt = q.Tables[0];

            Session["yx_id"] = System.Convert.ToInt32(dt.Rows[0]["yx_id"].ToString());
            Session["yx_bigid"] =System.Convert.ToInt32(dt.Rows[0]["yx_bigid"].ToString());
            // CheckBox2 is hidden for attributes because children are always inserted with yx_tpye
            // 0; the visible state set a few lines up is overridden here.
            CheckBox2.Visible = false;
        }
        else
        {
            
            sqldq = "select * from yx_labewrite where yx_name=@name";
         
            SqlDataAdapter d = new SqlDataAdapter(sqldq, sql.con);
            d.SelectCommand.Parameters.AddWithValue("@name", title);
            SqlCommand y = new SqlCommand(sqldq);
            DataSet q = new DataSet();
            d.Fill(q, "tab");
            DataTable dt = q.Tables[0];

            // For a label only yx_id is stored, which steers Button2_Click into its first-level
            // branch.
            Session["yx_id"] = System.Convert.ToInt32(dt.Rows[0]["yx_id"].ToString());
            CheckBox2.Visible = true;
        }
    }
}
