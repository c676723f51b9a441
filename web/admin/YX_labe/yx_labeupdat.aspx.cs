/*
 * Edits one field row of yx_labeviwe. The first load reads the row whose yx_id is the upnum query
 * value into TextBox1 to TextBox4. Button1_Click writes name, value and yx_tpye back to the row
 * whose id is in TextBox1, then shows a success or failure alert.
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


public partial class Admin_YX_labe_yx_labeupdat : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
     {
       if(!IsPostBack)
        {
            // upnum must be present and numeric, and the row must exist, because Rows[0] is read
            // without checking the row count.
            int n = Convert.ToInt32(Request["upnum"].ToString());
            DrabeTra.YX_sql conn=new DrabeTra.YX_sql();
            string str = "select yx_id,yx_name,yx_value,yx_tpye from yx_labeviwe where yx_id='" + n + "'";
            SqlDataAdapter sda = new SqlDataAdapter(str, conn.con); 
            DataSet ds = new DataSet();
            sda.Fill(ds, "tab");
            TextBox1.Text = ds.Tables[0].Rows[0]["yx_id"].ToString();
            TextBox2.Text = ds.Tables[0].Rows[0]["yx_name"].ToString();
            TextBox3.Text = ds.Tables[0].Rows[0]["yx_value"].ToString();
            TextBox4.Text = ds.Tables[0].Rows[0]["yx_tpye"].ToString();
        }
    }
    
    protected void Button1_Click(object sender, EventArgs e)
    {
        try
        {      
            
            DrabeTra.YX_sql conn = new DrabeTra.YX_sql();
            conn.Open();
            string str = "update yx_labeviwe set yx_name = @name, yx_value=@value,yx_tpye=@tpye where yx_id=@id ";
            SqlCommand cmd = new SqlCommand(str, conn.con);
            cmd.Parameters.AddWithValue("@name", TextBox2.Text.Trim().ToString());
            cmd.Parameters.AddWithValue("@value", TextBox3.Text.Trim().ToString());
            cmd.Parameters.AddWithValue("@tpye", TextBox4.Text.Trim().ToString());
            // The id is taken from TextBox1 as posted, not from upnum, and must parse as an
            // integer.
            cmd.Parameters.AddWithValue("@id", Convert.ToInt32(TextBox1.Text.Trim().ToString()));
            cmd.ExecuteNonQuery();
            conn.Close();
            Response.Write("<script language=javascript>alert('操作成功');</script>");


        
        }
        catch(Exception)
        {
            // Any error ends here, including a non-numeric id, and the user sees only the failure
            // alert.
            Response.Write("<script language=javascript>alert('操作失败');</script>");
        }          
    }
}
