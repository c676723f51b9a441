/*
 * Handles administrator login. When the Flag request value passes the Login check, Check_Login
 * first verifies a one-time code against Session CheckCode. It then looks the user up by name and
 * MD5 password hash among rows with YX_Stat 0. A failed lookup is logged to YX_LoginInfo and
 * answered with a message. A match sets the adminlogin cookie that the other admin pages read, and
 * Exec_Ok logs the success, updates the account and redirects to YX_AdminWeb.aspx.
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
using CHP;
using CHP.ProductPages;


public partial class Admin_index : System.Web.UI.Page
{
    # region
    protected void Page_Load(object sender, EventArgs e)
    {
        // These headers make the browser fetch the login page again each time rather than show a
        // cached copy.
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        if (Request["Flag"] != null)
        {
            // CompareTo returns -1 only when Flag sorts before Login, so any value equal to or
            // sorting after Login, such as Login or Zzz, starts a login check.
            if (Request["Flag"].CompareTo("Login") != (-1))
                Check_Login(Request["username"], Request["password"], Request["code1"]);
        }
    }
    #endregion

    protected void Check_Login(string username, string password, string code)
    {
        DrabeTra_fc.check_str(username);
        DrabeTra_fc.check_str(password);

        int LoginFlag = 0;

        if (Session["CheckCode"] != null)
        {
            if (code == Session["CheckCode"].ToString())
                LoginFlag = 1;
            else
                DrabeTra_fc.Show_Msg("验证码不正确！");
            // The stored code is cleared after one comparison, whether it matched or not, so each
            // code can be tried only once.
            Session["CheckCode"] = null;
        }
        else
        {
            DrabeTra_fc.Show_Msg("验证码不正确！");
        }
        if (LoginFlag == 1)
        {
            YX_sql exsql = new YX_sql();
            string strSql = null;
            exsql.Open();
            string username1 = DrabeTra_fc.newstr(username);
            // The password goes through DrabeTra_fc.newstr and is then hashed by
            // FormsAuthentication as MD5 in uppercase hex, so YX_Pwd must hold the hash in that
            // same form.
            string password1 = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(password), "md5");
            /*--------------防止SQL注入------------------*/
            strSql = "select * from YX_Manage where YX_AdminUser=@YX_AdminUser and YX_Pwd=@YX_Pwd and YX_Stat=0";
            SqlCommand myCommand1 = new SqlCommand(strSql, exsql.con);
            myCommand1.Parameters.Add(
                new SqlParameter("@YX_AdminUser", SqlDbType.VarChar, 15));
            myCommand1.Parameters["@YX_AdminUser"].Value = username1;
            myCommand1.Parameters.Add(
                new SqlParameter("@YX_Pwd", SqlDbType.VarChar, 50));
            myCommand1.Parameters["@YX_Pwd"].Value = password1;
            SqlDataAdapter MyDA1;
            DataSet MyDS1;
            DataTable lvTable;
            MyDA1 = new SqlDataAdapter(myCommand1);
            MyDS1 = new DataSet();
            MyDA1.Fill(MyDS1, "tb1");
            lvTable = MyDS1.Tables["tb1"];
            int AdminFlag = 0;
            try
            {
                if (lvTable.Rows.Count <= 0)
                {
                    // A failed attempt is stored with a masked password and YX_LoginSuccess 0, and
                    // Response.End then stops the request.
                    strSql = "insert into YX_LoginInfo (YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess) values (@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,0)";
                    SqlCommand logCommand = new SqlCommand(strSql, exsql.con);
                    logCommand.Parameters.AddWithValue("@YX_AdminUser", username1 ?? "");
                    logCommand.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
                    logCommand.Parameters.AddWithValue("@YX_LoginIP", Request.UserHostAddress ?? "");
                    logCommand.ExecuteNonQuery();
                    DrabeTra_fc.Show_Msg("登录用户名密码不正确!");
                    Response.End();
                }
                else
                {
                    DataRow Dr = lvTable.Rows[0];
                    AdminFlag = 1;
                    //定义cookie
                    HttpCookie myCookie = new HttpCookie("adminlogin");
                    // The cookie carries the encrypted user name and the yx_diction string that
                    // YX_CheckLogin passes to ret_Power and reads per column. It expires one hour
                    // after login.
                    myCookie.Values.Add("yx_admin",
                        ProductCMS.Encrypt(Dr["yx_adminuser"].ToString()));
                    myCookie.Values.Add("yx_diction",
                        Dr["yx_diction"].ToString());
                    myCookie.Expires = DateTime.Now.AddHours(1);
                    myCookie.HttpOnly = false;
                    Response.AppendCookie(myCookie);
                }
                if (AdminFlag == 1)
                {
                    // Exec_Ok is given the raw username, not the newstr result that was used in
                    // the lookup.
                    Exec_Ok(username);
                }
                else
                    DrabeTra_fc.Show_Msg("登录用户名密码不正确!");

            }
            catch (Exception)
            {
            }
            finally
            {
                // This closes only the connection opened in this method; Exec_Ok opens and closes
                // its own.
                exsql.Close();
            }
        }
    }

    //////////////////////////////////////
    //功　　能: 登录成功的操作
    //返 回 值: 无
    private void Exec_Ok(string name)
    {
        // Logs the success with YX_LoginSuccess 1, adds one to YX_Num and sets YX_LoginTime for
        // the user, then redirects. Response.Redirect ends the request, so the Response.End after
        // it is not reached.
        YX_sql exsql = new YX_sql();
        exsql.Open();
        string strSql = "insert into YX_LoginInfo (YX_AdminUser,YX_Pwd,YX_LoginTime,YX_LoginIP,YX_LoginSuccess) values (@YX_AdminUser,'******',@YX_LoginTime,@YX_LoginIP,1)";
        SqlCommand logCommand = new SqlCommand(strSql, exsql.con);
        logCommand.Parameters.AddWithValue("@YX_AdminUser", name ?? "");
        logCommand.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
        logCommand.Parameters.AddWithValue("@YX_LoginIP", Request.UserHostAddress ?? "");
        logCommand.ExecuteNonQuery();
        strSql = "update YX_Manage set YX_Num=YX_Num+1,YX_LoginTime=@YX_LoginTime where YX_AdminUser=@YX_AdminUser";
        SqlCommand updateCommand = new SqlCommand(strSql, exsql.con);
        updateCommand.Parameters.AddWithValue("@YX_LoginTime", DateTime.Now.ToString());
        updateCommand.Parameters.AddWithValue("@YX_AdminUser", name ?? "");
        updateCommand.ExecuteNonQuery();
        Session["CheckCode"] = null;
        exsql.Close();
        Response.Redirect("YX_AdminWeb.aspx");
        Response.End();
    }

}
