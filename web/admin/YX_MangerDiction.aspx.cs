/*
 * Shows and saves a manager's permission flags, stored in YX_Manage.YX_Diction as a pipe-separated
 * string of '1' and '0' values. On first load the string is split, and the part at position i sets
 * CheckBox(i+1). On save, CheckBox1 through CheckBox9 are read in order and joined back into the
 * same format. The two handlers must agree on this order and on the count of nine. An id of "1" or
 * an empty id is refused before anything is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_YX_MangerDiction : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string yx_id = Request.QueryString["YX_MID"];
            DrabeTra.DrabeTra_fc.Check_num(yx_id);//检测你的ID是否为数




            DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
            Exsql.Open();
            string Exexc1 = "Select YX_Diction from YX_Manage where YX_ID=" + Convert.ToInt16(yx_id) + "";
            SqlCommand Excom1 = new SqlCommand(Exexc1, Exsql.con);
            string Exstr2 = Excom1.ExecuteScalar().ToString();
            string[] currData = Exstr2.Split('|');

            int i;
            int YY = currData.Length;
            // Example: '1|0|0|0|0|0|0|0|1' splits into nine parts, which checks CheckBox1 and
            // CheckBox9 and clears the other seven.
            for (i = 0; i < YY; i++)
            {
                string CheckName = "CheckBox" + (i + 1);
                CheckBox o = ((CheckBox)this.Page.FindControl(CheckName));
                if (currData[i] == "1")
                {
                    o.Checked = true;
                }
                else
                {
                    o.Checked = false;
                }
            }
            Exsql.Close();

        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string yx_id = Request.QueryString["YX_MID"];
        string i = "";
        // Id 1 is the super administrator, whose rights cannot be changed. An empty id is refused
        // as well.
        if (yx_id == "1" || yx_id == "")
        {
            Response.Write("<script>alert('你不能更改超级权限！');history.go(-1);</script>");
            Response.End();
        }
        DrabeTra.DrabeTra_fc.Check_num(yx_id);
        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        Exsql.Open();
        int num = 0;
        // Appends one '1|' or '0|' per box, in checkbox order from 1 to 9.
        while (num < 9)
        {
            int X = num + 1;
            string CheckName = "CheckBox" + X;
            CheckBox ov = ((CheckBox)Page.FindControl(CheckName));
            if (ov.Checked == true)
            {
                i = i + "1|";
            }
            else if (ov.Checked == false)
            {
                i = i + "0|";
            }
            num++;
        }
        int YYU = i.Length;
        // Drops the trailing '|', so '1|0|0|0|0|0|0|0|0|' becomes '1|0|0|0|0|0|0|0|0'. This gives
        // the nine-part form the load handler splits.
        i = i.Substring(0, YYU - 1);
        string exstr = "update YX_Manage set  YX_Diction='" + i + "' where YX_ID=" + Convert.ToInt16(yx_id) + "";
        SqlCommand excom2 = new SqlCommand(exstr, Exsql.con);
        excom2.ExecuteNonQuery();
        Response.Write("<script>alert('操作成功！');location.href='YX_SystemMaster.aspx';</script>");
        Response.End();
        
        Exsql.Close();
    }
}
