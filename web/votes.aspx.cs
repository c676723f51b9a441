/*
 * Builds poll result rows as HTML into the public names field. BindCount first sums all YX_OkNum
 * votes, then BindData reads each option and renders its share as a percentage and a red bar.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using System.Data.SqlClient;

public partial class votes : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string names = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        BindData();
       
    }

    //绑定数据库
    void BindData()
    {
       int sum= BindCount();
        Exsql.Open();
        string sql = "SELECT * FROM YX_Inves";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        // CloseConnection closes Exsql's connection along with the reader, which is why
        // BindCount's connection is already closed before this method opens it again.
        SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        while (dr.Read())
        {
            // This uses integer division: 30 votes out of 120 gives 25, drawn as a 250px bar. A
            // zero total gives 0 and avoids dividing by zero.
            int percent = sum == 0 ? 0 : Convert.ToInt32(dr["YX_OkNum"].ToString()) * 100 / sum;
            names = names + "<tr><td align=left width=220px><font style=font-size:14px>" + dr["YX_InvesName"].ToString() + "：(" + percent + "%)</font></td><td bgcolor=#f5f7f7><table bgcolor=red align=left><tr><td width=" + (percent * 10) + "px ></td></tr></table></td></tr><tr><td height=20px></td></tr>";           
        }
        dr.Close();
    }
   

    int BindCount()
    { 
         int Sum=0;
        Exsql.Open();
        string sql="SELECT SUM(YX_OkNum) AS nums FROM YX_Inves";
        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
        // No rows or a NULL SUM leaves the total at 0.
        if (dr.Read() && dr[0] != DBNull.Value)
        { Sum = Convert.ToInt32(dr[0].ToString()); 
        }
        dr.Close();
        return Sum;
    }
}
