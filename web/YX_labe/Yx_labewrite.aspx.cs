/*
 * Lets a user pick a tag from yx_labewrite and build its insertion code. On the first load,
 * DropDown_name is filled with every yx_name. Choosing a name runs databind. For a static tag,
 * databind shows the code {$value$} at once. For a tag with yx_type 1, it builds one input in
 * PlaceHolder1 for each top-level yx_labeviwe field. Button1_Click calls databind again,
 * re-queries the same rows and reads the posted inputs straight from Request. The IDs databind
 * gives the controls (the field's yx_id for lists, "tb" plus yx_id for text boxes) must therefore
 * stay equal to the keys read there.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 
public partial class YX_labe_Yx_labewrite : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks do not rebuild the list here, so the item selected before a postback stays
        // selected.
        if (!IsPostBack)
        {
            DropDown_name.Items.Clear();
            // This is a placeholder first item. Selecting it normally finds no yx_labewrite row,
            // so databind returns early and Button1_Click writes no code.
            DropDown_name.Items.Add("选择标签");
            DrabeTra.YX_sql conn = new DrabeTra.YX_sql();
            conn.Open();
            string sql1 = "select * from yx_labewrite";
            SqlDataReader dr1 = conn.Re_dr(sql1);
            try
            {
                while (dr1.Read())
                {
                    DropDown_name.Items.Add(dr1["yx_name"].ToString());
                }
            }
            catch (Exception ex)
            {
                // A read error is shown on the page, and the names added before it stay in the
                // list.
                Response.Write(ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }


    }

    protected void DropDown_name_SelectedIndexChanged(object sender, EventArgs e)
    {
        databind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Dynamic controls are not kept across postbacks, so databind rebuilds them and restores
        // their posted values. TextBox1 is then cleared again before the new code is written.
        databind();
        TextBox1.Text = null;
        DrabeTra.YX_sql consql = new DrabeTra.YX_sql();
        string sql = null;
        string name = null;
        string yx_value = null;
        string strokvalue = null;

        
        name = DropDown_name.SelectedItem.ToString();
        sql = "select yx_id,yx_name,yx_value from yx_labewrite where yx_name=@name";
        SqlDataAdapter sda = new SqlDataAdapter(sql, consql.con);
        sda.SelectCommand.Parameters.AddWithValue("@name", name);
        DataSet ds = new DataSet();
        sda.Fill(ds, "tab");

        // If no row matches, as with the placeholder item, TextBox1 stays empty.
        if (ds.Tables[0].Rows.Count != 0)
        {
            yx_value = ds.Tables[0].Rows[0]["yx_value"].ToString();
            int bigid=Convert.ToInt32(ds.Tables[0].Rows[0]["yx_id"].ToString());

            
            // The tag's fields are the yx_labeviwe rows with this yx_bigid and yx_paretid 0; their
            // child rows hold the options.
            sql = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + bigid + "' and yx_paretid='" + 0 + "'";
            SqlDataAdapter sda1 = new SqlDataAdapter(sql, consql.con);
            DataSet ds1 = new DataSet();
            sda1.Fill(ds1, "tab");
                
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                int typeselec = Convert.ToInt32(ds1.Tables[0].Rows[i]["yx_tpye"].ToString());
                int pie = Convert.ToInt32(ds1.Tables[0].Rows[i]["yx_id"].ToString());
                sql = "select yx_name,yx_value,yx_id from yx_labeviwe where yx_paretid='" + pie + "' and yx_bigid='" + bigid + "'";
                SqlDataAdapter sda2 = new SqlDataAdapter(sql, consql.con);
                DataSet ds2 = new DataSet();
                sda2.Fill(ds2, "tab");
                // For a selection field, the value posted under key pie (the list ID set in
                // databind) is the chosen option's yx_id. Each child row is compared with it, and
                // the matching row's yx_value is appended. For example, children 7 "red" and 8
                // "blue" with 8 posted append "blue,"; no match appends nothing. The list made
                // here only holds the id text for the comparison and is never added to the page.
                if(typeselec==1)
                {
                    DropDownList drop = new DropDownList();
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        string num = ds2.Tables[0].Rows[j]["yx_id"].ToString();
                        drop.ID = num + "";
                        string str = "";
                        str = System.Convert.ToString(Request[System.Convert.ToString(pie)]);
                        if (drop.ID == str)
                        {
                            strokvalue = strokvalue + ds2.Tables[0].Rows[j]["yx_value"].ToString() + ",";
                        }
                    }
                }
                // For a text field, the value posted under "tb" plus the field's yx_id, the same
                // ID databind gives its TextBox, is appended as typed.
                if (typeselec == 0)
                {
                    string texto = "tb" + ds1.Tables[0].Rows[i]["yx_id"].ToString() + "";
                    strokvalue = strokvalue + Request[texto].ToString() + ",";
                }
            }
            // Each value is followed by a comma, and the last comma is cut off. For example,
            // values a and b give {#v*a,b#}; a tag without values gives {#v#}.
            TextBox1.Text = strokvalue == null ? "{#" + yx_value + "#}" : "{#" + yx_value + "*" + strokvalue.Substring(0, strokvalue.Length - 1) + "#}";
        }
    }
    public void databind()
    {
      
        // The button is shown by default and hidden below only for static tags, which have nothing
        // to fill in.
        Button1.Visible = true;
        TextBox1.Text = null;
        PlaceHolder1.Dispose();
        string str = DropDown_name.SelectedItem.ToString();
        DrabeTra.YX_sql sql = new DrabeTra.YX_sql();
        string sqlstr2 = "select yx_id,yx_type,yx_value from yx_labewrite where yx_name=@name";
        SqlDataAdapter sda = new SqlDataAdapter(sqlstr2, sql.con);
        sda.SelectCommand.Parameters.AddWithValue("@name", str);
        DataSet ds = new DataSet();
        sda.Fill(ds, "tab");

        // For an unknown name, such as the placeholder, no controls are built and TextBox1 stays
        // empty.
        if (ds.Tables[0].Rows.Count == 0)
        {
            return;
        }


        // Any yx_type other than 1 is treated as static: the code is its value wrapped as {$...$},
        // so a value of news gives {$news$}.
        if (Convert.ToInt32(ds.Tables[0].Rows[0]["yx_type"].ToString()) != 1)
        {
            TextBox1.Text = "{$" + ds.Tables[0].Rows[0]["yx_value"].ToString() + "$}";
            Button1.Visible = false;
        }
        else if (Convert.ToInt32(ds.Tables[0].Rows[0]["yx_type"].ToString()) == 1)
        {
            int figh = Convert.ToInt32(ds.Tables[0].Rows[0]["yx_id"].ToString());
            string sqlstr3 = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_bigid='" + figh + "' and yx_paretid='" + 0 + "'";
            SqlDataAdapter sda1 = new SqlDataAdapter(sqlstr3, sql.con);
            DataSet ds1 = new DataSet();
            sda1.Fill(ds1, "tab");
            for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
            {
                Label labe = new Label();
                int typeselec = Convert.ToInt32(ds1.Tables[0].Rows[i]["yx_tpye"].ToString());
                // The caption starts on a new line, with the field name followed by a colon and a
                // space.
                labe.Text = "<br>" + ds1.Tables[0].Rows[i]["yx_name"].ToString() + ":&nbsp;";
                labe.ID = ds1.Tables[0].Rows[i]["yx_name"].ToString() + "";
                PlaceHolder1.Controls.Add(labe);
                int pie = Convert.ToInt32(ds1.Tables[0].Rows[i]["yx_id"].ToString());
                string sqlstr = "select yx_name,yx_value,yx_id from yx_labeviwe where yx_paretid='" + pie + "' and yx_bigid='" + figh + "'";
                SqlDataAdapter sda2 = new SqlDataAdapter(sqlstr, sql.con);
                DataSet ds2 = new DataSet();
                sda2.Fill(ds2, "tab");
                if (typeselec == 1)
                {
                    DropDownList drop = new DropDownList();
                    // The field's yx_id becomes the list's ID, which is the Request key
                    // Button1_Click reads.
                    drop.ID = pie.ToString();
                    PlaceHolder1.Controls.Add(drop);
                    for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                    {
                        // The item text is column 0 (yx_name) and the value is column 2 (yx_id),
                        // matching the select order yx_name, yx_value, yx_id.
                        ListItem Li = new ListItem(ds2.Tables[0].Rows[j][0].ToString(), ds2.Tables[0].Rows[j][2].ToString());
                        drop.Items.Add(Li);
                        // This reselects the option posted before, so the choice survives the
                        // rebuild on postback.
                        if (Request[pie.ToString()]!=null)
                        {
                            if (Request[pie.ToString()].ToString() == ds2.Tables[0].Rows[j][2].ToString()  )
                            {
                                drop.Items[Convert.ToInt32(j)].Selected = true;
                            }
                        }
                    }
                }
                if (typeselec == 0)
                {
                    TextBox textbox = new TextBox();
                    textbox.Text = null;
                    // The "tb" prefix keeps text box IDs apart from list IDs, which are bare yx_id
                    // numbers.
                    textbox.ID = "tb" + ds1.Tables[0].Rows[i]["yx_id"].ToString() + "";
                    if (Request["tb" + ds1.Tables[0].Rows[i]["yx_id"].ToString() + ""]!=null)
                    {
                        textbox.Text = Request["tb" + ds1.Tables[0].Rows[i]["yx_id"].ToString() + ""];
                    }
                    textbox.Width = 100;
                    PlaceHolder1.Controls.Add(textbox);
                }
            }
            

        }
    }
}
