/*
 * Admin page code that either adds a new manager account or edits an existing one, chosen by query
 * string. Page_Load redirects to index.aspx when DrabeTra_fc.Exec_check() returns true. It sends a
 * non-numeric YX_MID to the error page. On first load it shows panel P1 (edit, prefilled with the
 * stored name) when EXC is "XXX", and otherwise panel P2 (add). Button1_Click inserts a new
 * account, and Button2_Click changes the name and password once the old password matches. Both
 * handlers share the Exsql connection and open it before use.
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

public partial class YX_AddMaster : System.Web.UI.Page
{
    /// <summary>
    /// One connection wrapper per page instance. Each handler calls Open on it before building
    /// commands on its con.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Page.Title = Application["http"].ToString();
        string Uid = Request.QueryString["YX_MID"];
        if(DrabeTra_fc.Exec_check())
        {
            Response.Redirect("index.aspx");
        }

        if (Uid != null)
        {
            // This check runs only when YX_MID is present. A missing id skips it, and
            // Convert.ToInt16 later turns a null id into 0.
            if (!DrabeTra_fc.RteNum(Uid))
            {
                Server.Transfer("../erro.html",false);
                Response.End();
            }
        }

        if (!IsPostBack)
        {
            if (Request.QueryString["EXC"] == "XXX")
            {
                P1.Visible = true;
                P2.Visible = false;
                SolsaLio_DB Chang_DB = new SolsaLio_DB();
                // Convert.ToInt16 limits the id to -32768..32767, and larger values throw before
                // the query runs. An id with no matching row makes Rows[0] throw.
                string Exmanager = "select * from YX_Manage where YX_ID=" + Convert.ToInt16(Uid);
                DataSet MyDS = Chang_DB.Db_ds(Exmanager, "YX");
                Tb1.Text = MyDS.Tables["YX"].Rows[0]["YX_AdminUser"].ToString();

            }
            else
            {
                P2.Visible = true;
                P1.Visible = false;
            }


        }


          
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        DrabeTra_fc.check_str(YX_Manage.Text);
        DrabeTra_fc.check_str(YX_Pwd.Text);

        string Exstr = "select * from YX_Manage where YX_AdminUser=@YX_AdminUser";
        Exsql.Open();
        SqlCommand Excheck = new SqlCommand(Exstr, Exsql.con);
        Excheck.Parameters.AddWithValue("@YX_AdminUser", YX_Manage.Text);
        SqlDataReader Exdr = Excheck.ExecuteReader();
        // An existing row with the same name stops the insert. The script shows an alert and sends
        // the browser back to the form, and Response.End ends the request.
        if (Exdr.Read())
        {
            Response.Write("<script language=javascript>alert('此用户名已经存在！');history.back();</script>");
            Response.End();
        }
        Exdr.Close();
        // New managers start with nine '0' flags, the pipe-separated format the permission page
        // reads and writes, so every permission checkbox starts cleared.
        string Exsqlstr = "insert into YX_Manage (YX_AdminUser,YX_Pwd,YX_Diction) values (@YX_AdminUser,@YX_Pwd,'0|0|0|0|0|0|0|0|0')";
        SqlCommand Excom = new SqlCommand(Exsqlstr, Exsql.con);
        Excom.Parameters.Add(new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 20));
        Excom.Parameters["@YX_AdminUser"].Value =YX_Manage.Text;
        Excom.Parameters.Add(new SqlParameter("@YX_Pwd", SqlDbType.VarChar, 50));
        // The password text passes through DrabeTra_fc.newstr before the MD5 hash. The edit
        // handler applies the same two steps, so both store hashes made the same way.
        Excom.Parameters["@YX_Pwd"].Value =FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(YX_Pwd.Text.ToString()), "md5");
        Excom.ExecuteNonQuery();
        Server.Transfer("YX_Success.html");
        Exsql.Close();
        
    }



    protected void Button2_Click(object sender, EventArgs e)
    {
        int Uid = Convert.ToInt16(Request.QueryString["YX_MID"]);
        DrabeTra_fc.check_str(Tb1.Text);
        DrabeTra_fc.check_str(tb2.Text);
        DrabeTra_fc.check_str(tb3.Text);
        string yx_manager = Tb1.Text;
        string PWD = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(tb2.Text.ToString()), "md5");
        string PWD1 = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(tb3.Text), "md5");
        // The hash of the old password typed in tb2 must match the stored hash for this id. A
        // count of 0 means either a wrong password or no such id.
        string Exexc1 = "select count(*) From YX_Manage Where YX_Pwd='" + PWD + "' and YX_ID=" + Uid + "";
        Exsql.Open();
        SqlCommand Excom = new SqlCommand(Exexc1, Exsql.con);
        int Exint = Convert.ToInt16(Excom.ExecuteScalar());
        Exsql.Close();
        if (Exint == 0)
        {
            Response.Write("<script language=javascript>alert('密码输入错误！请重新输入！');history.back();</script>");
            Response.End();
        }
        else
        {
            Exsql.Open();
            // The name and password are replaced only after the old password matches. The new hash
            // comes from tb3 using the same newstr-then-MD5 steps.
            SqlCommand Exupdate = new SqlCommand("update YX_Manage set YX_AdminUser=@YX_AdminUser,YX_Pwd=@YX_Pwd where YX_ID=@YX_ID", Exsql.con);
            Exupdate.Parameters.AddWithValue("@YX_AdminUser", yx_manager);
            Exupdate.Parameters.AddWithValue("@YX_Pwd", PWD1);
            Exupdate.Parameters.AddWithValue("@YX_ID", Uid);
            Exupdate.ExecuteNonQuery();
            Exsql.Close();
            DrabeTra_fc.Show_Msg("修改成功！", "YX_SystemMaster.aspx");
        }
      
    }
}
