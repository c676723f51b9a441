/*
 * Lets an admin view and edit two fixed rows of YX_Onlinepayment, with YX_ID 1 and 2. On the
 * first, non-postback load, Page_Load reads each row and copies its columns into labels, text
 * boxes and check boxes. Each button writes one row's edited values back and then calls
 * DrabeTra_fc.Show_Msg with a message and this page's name.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class Admin_Matches_YX_OnlineHK : System.Web.UI.Page
{
  /// <summary>
  /// One YX_sql instance serves each request; every step opens it before a query and closes it
  /// afterwards.
  /// </summary>
  YX_sql Exsql = new YX_sql();
  string sql = "";
  string sql2 = "";
  protected void Page_Load(object sender, EventArgs e)
  {
    // Filling the controls only on the first request keeps a postback from overwriting the admin's
    // edits before the button handlers read them.
    if (!IsPostBack)
    {
      Exsql.Open();
      sql = "select * from YX_Onlinepayment where YX_ID=1";
      SqlDataReader dr;
      dr = Exsql.Re_dr(sql);
      // If no row has YX_ID 1, the controls keep their markup values.
      if (dr.Read())
      {
        Label1.Text = dr["YX_ID"].ToString();
        TextBox2.Text = dr["YX_HankName"].ToString();
        TextBox3.Text = dr["YX_HankUser"].ToString();
        TextBox4.Text = dr["YX_HankXX"].ToString();
        TextBox7.Text = dr["YX_AdiUser"].ToString();
        // A YX_HankOk of 1 checks the box, and any other number, such as 0, clears it.
        int ok = Convert.ToInt16(dr["YX_HankOk"]);
        if (ok == 1)
        {
          CheckBox1.Checked = true;
        }
        else
        {
          CheckBox1.Checked = false;
        }
      }
      dr.Close();
      Exsql.Close();
      // The connection is reopened so that the row 2 reader runs on a fresh open.
      Exsql.Open();
      sql2 = "select * from YX_Onlinepayment where YX_ID=2";
      SqlDataReader dr2;
      dr2 = Exsql.Re_dr(sql2);
      if (dr2.Read())
      {
        Label2.Text = dr2["YX_ID"].ToString();
        TextBox1.Text = dr2["YX_HankName"].ToString();
        TextBox5.Text = dr2["YX_HankUser"].ToString();
        TextBox6.Text = dr2["YX_HankXX"].ToString();
        int ok = Convert.ToInt16(dr2["YX_HankOk"]);
        if (ok == 1)
        {
          CheckBox2.Checked = true;
        }
        else
        {
          CheckBox2.Checked = false;
        }
      }
      dr2.Close();
      Exsql.Close();
    }
  }
  protected void Button1_Click(object sender, EventArgs e)   //修改
  {
    // The check box is stored back as 1 or 0, matching how Page_Load reads YX_HankOk.
    int ok = 0;
    if (CheckBox1.Checked == true)
    {
      ok = 1;
    }
    else
    {
      ok = 0;
    }
    Exsql.Open();
    sql = "Update YX_Onlinepayment set YX_HankName='" + DrabeTra_fc.newstr(TextBox2.Text) + "',YX_HankUser='" + DrabeTra_fc.newstr(TextBox3.Text) + "',YX_HankXX='" + DrabeTra_fc.newstr(TextBox4.Text) + "',YX_HankOk=" + ok + ",YX_AdiUser='" + DrabeTra_fc.newstr(TextBox7.Text) + "' where YX_ID=1";
    SqlCommand myCmd = new SqlCommand(sql);
    Exsql.YX_ExecSql(sql);
    Exsql.Close();
    DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
  }
  protected void Button2_Click(object sender, EventArgs e)  //修改
  {
    int ok = 0;
    if (CheckBox2.Checked == true)
    {
      ok = 1;
    }
    else
    {
      ok = 0;
    }
    Exsql.Open();
    // Unlike Button1_Click, this update leaves YX_AdiUser untouched, matching Page_Load, which
    // shows that column only for row 1.
    sql = "Update YX_Onlinepayment set YX_HankName='" + DrabeTra_fc.newstr(TextBox1.Text) + "',YX_HankUser='" + DrabeTra_fc.newstr(TextBox5.Text) + "',YX_HankXX='" + DrabeTra_fc.newstr(TextBox6.Text) + "',YX_HankOk=" + ok + " where YX_ID=2";
    SqlCommand myCmd = new SqlCommand(sql);
    Exsql.YX_ExecSql(sql);
    Exsql.Close();
    DrabeTra_fc.Show_Msg("操作成功！", "YX_OnlineHK.aspx");
  }
}
