/*
 * Handles member registration, and refuses it when a login cookie is present, registration is
 * switched off or the member table has more than 100 rows. Page_Load makes these checks, records
 * the referring page in cookies, and on Action=Add calls Reg. Reg rejects a duplicate e-mail or
 * user name, inserts the member through VipReg, and may copy the account into the forum tables
 * through insert_NTbbs. It may also send a welcome mail through SendEmail, then redirects.
 * Otherwise the page renders the "VipReg" CMS template. The database methods share the Exsql
 * connection wrapper, and each opens it before use.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;

public class VipUser_VipReg : System.Web.UI.Page 
{
    /// <summary>
    /// Filled from REMOTE_ADDR by VipReg; the member insert does not use it.
    /// </summary>
    private string ipaddr = "";
    /// <summary>
    /// Shared by IsAgain, IsAgainEmail, VipReg, SendEmail, insert_NTbbs and Reg, so each of them
    /// calls Open first rather than assuming the connection state.
    /// </summary>
    YX_sql Exsql = new YX_sql();
   

    protected void Page_Load(object sender, EventArgs e)
    {
        //检测权限代码
        checknum();

        // A login cookie means the visitor already has an account, so the page shows a message and
        // stops the response.
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("你已经登录了");
            Response.End();
        }

        if (!IsPostBack)
        {
            // Only a first GET that came from another page and carries no Action stores the
            // referrer. The referrer goes in the "url" cookie, created or overwritten.
            if (Request.UrlReferrer != null && Request["Action"] == null)
            {
                if (Request.Cookies["url"] == null)
                {
                    HttpCookie userInfo = new HttpCookie("url", Request.UrlReferrer.ToString());
                    Response.AppendCookie(userInfo);
                }
                else
                {
                    Response.Cookies["url"].Value = Request.UrlReferrer.ToString();
                }

                // The "reg" cookie is created once with value "1" and is never overwritten here.
                if (Request.Cookies["reg"] == null)
                {
                    HttpCookie userIns = new HttpCookie("reg", "1");
                    Response.AppendCookie(userIns);
                }
            }

        }





        //开始检测是否开启会员注册功能()

        string sqlreg = "Select * from YX_UserParameter where YX_ID=1";
        YX_sql ssreg = new YX_sql();
        ssreg.Open();

        // Only the parameter row with YX_ID=1 is read, and a YX_UserReg of 0 there means
        // registration is closed.
        SqlDataReader drreg = ssreg.Re_dr(sqlreg);
        if (drreg.Read())
        {
            
            if (Convert.ToInt16(drreg["YX_UserReg"]) == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("当然系统不允许注册", "../default.aspx");
            }

        }



        drreg.Close();
        drreg.Dispose();
        ssreg.Close();

        //提交注册数据,
        if (Request["Action"] == "Add")
        {
            // Reg runs before the template is built. On success its Response.Redirect ends the
            // response, so the form is only written for first visits, duplicates and
            // closed-registration cases.
            Reg();

        }
        
        Exsql.Close();


        string temp = "";
        StringBuilder Template = new StringBuilder();


        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
        // The template is expanded in stages: all tags for "VipReg", then user tags, then HTML
        // tags.
        temp = cms.GetAllTag("VipReg");
        temp = cms.GetUserTag(temp);
        temp = cms.ReplaceHtmlTag(temp);
        


        temp = cms.GetStaticTag(temp);
        // The static-tag pass is applied a second time, to the output of the first pass.
        temp = cms.GetStaticTag(temp);

        Template.Append(temp);
        // The content and brand placeholders are blanked, the type placeholder gets the
        // registration title prefix, and the skin placeholder gets the current skin name.
        Template.Replace("{$Hope_Context$}", "");
        Template.Replace("{$Hope_Brand$}", "");
        Template.Replace("{$Hope_Type$}", "会员注册-");
        Template.Replace("{$Hope_Skin$}", cms.SitSkinName());
        temp = cms.ReplaceHtmlTag(temp);

        Response.Write(Template.ToString());

        
    }

    
    /// <summary>
    /// The cancel button returns to the site home page without saving anything.
    /// </summary>
    protected void regnobtn_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Default.aspx");
    }

    /// <summary>
    /// Reports whether a member with this exact user name exists, by loading the matching rows into
    /// a DataSet and checking whether there is at least one.
    /// </summary>
    protected bool IsAgain(string userName)
    {
        bool againFlag = false;
        try
        {
            Exsql.Open();
        }
        catch (Exception eee)
        {
            Response.Write("数据库连接失败！<br>" + eee.Message);
        }
        SqlDataAdapter daT1 = new SqlDataAdapter("select * from YX_UserInfo where YX_User=@user", Exsql.con);
        // A null name is bound as DBNull, so the query compares against NULL rather than failing
        // on a null parameter value.
        daT1.SelectCommand.Parameters.AddWithValue("@user", (object)userName ?? DBNull.Value);
        DataSet dsT1 = new DataSet();
        daT1.Fill(dsT1, "tab3");
        DataTable dtT1 = dsT1.Tables["tab3"];
        if (dtT1.Rows.Count > 0)
        {
            againFlag = true;
        }
        else
        {
            againFlag = false;
        }
        return againFlag;
    }
    /// <summary>
    /// Same lookup as IsAgain, but matching the e-mail column, so Reg can refuse an address that is
    /// already registered.
    /// </summary>
    protected bool IsAgainEmail(string userEmail)
    {
        bool againFlag = false;
        try
        {
            Exsql.Open();
        }
        catch (Exception eee)
        {
            Response.Write("数据库连接失败！<br>" + eee.Message);
        }
        SqlDataAdapter daT1 = new SqlDataAdapter("select * from YX_UserInfo where yx_useremail=@email", Exsql.con);
        daT1.SelectCommand.Parameters.AddWithValue("@email", (object)userEmail ?? DBNull.Value);
        DataSet dsT1 = new DataSet();
        daT1.Fill(dsT1, "tab3");
        DataTable dtT1 = dsT1.Tables["tab3"];
        if (dtT1.Rows.Count > 0)
        {
            againFlag = true;
        }
        else
        {
            againFlag = false;
        }
        return againFlag;
    }



    /// <summary>
    /// Inserts the new member row from the posted form fields, and is called by Reg only after both
    /// duplicate checks pass.
    /// </summary>
    protected void VipReg()
    {
        // Each field is cleaned with its own length as the limit, so ClearInputString removes
        // characters but never truncates.
        string f1 = ClearInputString(Request["vipname"], Request["vipname"].Length);
        // Province and city are joined with a comma, e.g. prov "A" and city "B" give "A,B". The
        // two values are also stored raw in yx_sf and yx_cs.
        string f8 = Request["prov"] + "," + Request["city"];
        ipaddr = Request.ServerVariables["REMOTE_ADDR"];
        try
        {
            Exsql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }

        int usersum = 0;
        // YX_SHE is set from the YX_UserVer setting of parameter row 1.
        usersum = Convert.ToInt32(SolsaLio_DB.Retint("Select YX_UserVer from YX_UserParameter where YX_ID=1"));

        // The cleaned password goes through DrabeTra_fc.newstr, then is MD5-hashed to a hex string
        // with the FormsAuthentication helper.
        string newpass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr(ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
        string insT1 = "insert into YX_UserInfo([YX_User],YX_UserPassWd,yx_nickname,yx_userpwdquestion,yx_useranswer,YX_UserEmail,YX_Area,YX_UserQQ,YX_SHE,yx_sf,yx_cs)values(@user,@passwd,@nickname,@question,@answer,@email,@area,@qq,@she,@sf,@cs)";
        SqlCommand cmdT1 = new SqlCommand(insT1, Exsql.con);
        cmdT1.Parameters.AddWithValue("@user", ClearInputString(Request["vipname"], Request["vipname"].Length));
        cmdT1.Parameters.AddWithValue("@passwd", newpass);
        cmdT1.Parameters.AddWithValue("@nickname", ClearInputString(Request["nickname"], Request["nickname"].Length));
        cmdT1.Parameters.AddWithValue("@question", ClearInputString(Request["vippwdquestion"], Request["vippwdquestion"].Length));
        cmdT1.Parameters.AddWithValue("@answer", ClearInputString(Request["vippwdanswer"], Request["vippwdanswer"].Length));
        cmdT1.Parameters.AddWithValue("@email", ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        cmdT1.Parameters.AddWithValue("@area", f8);
        cmdT1.Parameters.AddWithValue("@qq", ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        cmdT1.Parameters.AddWithValue("@she", usersum);
        cmdT1.Parameters.AddWithValue("@sf", (object)Request["prov"] ?? DBNull.Value);
        cmdT1.Parameters.AddWithValue("@cs", (object)Request["city"] ?? DBNull.Value);

        // If the insert fails, the error is written, the connection is closed and the response
        // ends, so Reg never reaches the forum or mail steps.
        try
        {
            cmdT1.ExecuteNonQuery();
        }
        catch (Exception efgh)
        {
            Response.Write("用户注册时出错！<br>" + efgh.Message);
            Exsql.Close();
            Response.End();
        }
        Exsql.Close();
    }
    /// <summary>
    /// Reads the mail settings from the first YX_WebInfo row and, when sending is on, mails the
    /// registration notice and the YX_regmail text to the posted vipemail address.
    /// </summary>
    private void SendEmail()
    {

        try
        {
            Exsql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！<br> " + ee.Message);
        }

        string selT1 = "Select YX_Email,YX_Email_Server,YX_Email_User,YX_Email_Pwd,YX_Send,YX_WebName,YX_WebUrl,YX_regmail from YX_WebInfo";
        SqlCommand cmdT1 = new SqlCommand(selT1, Exsql.con);
        SqlDataReader dr1 = null;
        try
        {
            // CloseConnection makes closing the reader also close Exsql's connection.
            dr1 = cmdT1.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ddddd)
        {
            Response.Write("发送email时数据库查询出错！<br>" + ddddd.Message);
        }
        if (dr1.Read())
        {
            // YX_Send must be 1 here, in addition to the two flags Reg already checked.
            if (Convert.ToInt32(dr1["YX_Send"].ToString()) == 1)
            {
                int reg = 0;
                SolsaLio_DB db = new SolsaLio_DB();
                
                string adminMail = dr1["YX_Email"].ToString();
                string title = db.System_Title();
                
                string toMail = Request["vipemail"];
                string privMail = Request["vippemail"];

                string smtpServer = dr1["YX_Email_Server"].ToString();
                string userName = dr1["YX_Email_User"].ToString();
                string userPwd = dr1["YX_Email_Pwd"].ToString();
                string content = "你已成功注册为" + dr1["YX_WebName"].ToString() + "的会员！";
                string tbcon = dr1["YX_regmail"].ToString();

                // Nothing is sent unless an SMTP password is configured, and any exception from
                // the mail component is swallowed, so a mail failure never blocks registration.
                if (userPwd != "" && userPwd != null)
                {
                      try
                    {
                        DrabeTraEmail.DrabeTramail chpemail = new DrabeTraEmail.DrabeTramail();
                        chpemail.sendmail(smtpServer, userName, userPwd, toMail, content, tbcon);
                    }
                    catch (Exception ex)
                    {
                    }
                }

            }
        }
        dr1.Close();
        dr1.Dispose();
    }


    /// <summary>
    /// Runs the registration steps in order: e-mail check, name check, member insert, optional
    /// forum copy, optional mail, then redirect.
    /// </summary>
    protected void Reg()
    {

        //检测是否重复E-Mail地址
        if (IsAgainEmail(ClearInputString(Request["vipemail"], Request["vipemail"].Length)))
        {
            DrabeTra.DrabeTra_fc.Show_Msg("提示：对不起！你所注册邮箱已经被使用，请你换一个邮箱!");
            Response.End();
        }

        if (IsAgain(ClearInputString(Request["vipname"], Request["vipname"].Length)) == false)
        {
            string regmemberstr = ClearInputString(Request["vipname"], Request["vipname"].Length);
            VipReg();

            //同步插入到论坛
            #region 插入到线论坛

                int bbsstr = Exsql.YX_Execint("Select YX_BBSOpen from YX_WebInfo");
                // The forum copy needs both a non-zero YX_BBSOpen in YX_WebInfo and a bbsopen
                // value of 1 from the CMS object.
                if (bbsstr != 0)
                {
                    DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
                    int bbsopen = cms.bbsopen;
                    if (bbsopen == 1)
                    {
                        insert_NTbbs();
                    }
                }

            #endregion


            //开始发邮件,
            #region 发送邮件注册申请
            string sendmail = "select YX_Send from YX_WebInfo";
            string retsend = SolsaLio_DB.Retint(sendmail);
            string sendheadmail = "select YX_SenderEmail from YX_UserParameter";
            string retheadsend = SolsaLio_DB.Retint(sendheadmail);

            // Mail is sent only when both YX_Send and YX_SenderEmail read back as "1". The
            // redirect then goes to success.aspx with the cleaned user name as vipstr.
            if (retheadsend == "1" && retsend == "1")
            {
                try
                {
                    SendEmail();
                    
                }
                finally
                {

                }

            }
            #endregion
            //成功结束
            Response.Redirect("../success.aspx?vipstr=" + regmemberstr);
        }
        else
        {
            // Unlike the e-mail case, the response is not ended here, so Page_Load goes on to
            // render the form again.
            DrabeTra.DrabeTra_fc.Show_Msg("提示：对不起！你所注册用户名已经被使用，请你换一个用户名!");
        }
    }
    /// <summary>
    /// Trims the input and cuts it to maxlength, then drops spaces, double quotes, angle brackets
    /// and single quotes. For example, "  a b'&lt;c&gt; " becomes "abc". Null or empty input
    /// returns "".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();     // 返回值变量
        // 如果传入参数不为空且有内容
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            // 检查传入的字符串长度，有没有超出指定长度，如果超过则截取指定长度的字符串
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            // 将传入的字符串，在指定位置循环替换掉非法字符
            for (int i = 0; i < inputstring.Length; i++)
            {
                // Each listed character is dropped, and every other character is copied unchanged.
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        break;
                    case '"':
                        retVal.Append("");
                        break;
                    case '>':
                        retVal.Append("");
                        break;
                    case '<':
                        retVal.Append("");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            // 替换掉单引号
            retVal.Replace("'", "");
        }
        return retVal.ToString();        // 返回处理后的字符串
    }

    /// <summary>
    /// Copies the new member into the forum tables, then adds a dnt_userfields row and updates
    /// dnt_statistics. It returns 1 on success, and on any error writes the message and ends the
    /// response.
    /// </summary>
    private int insert_NTbbs()
    {
        try
        {
            Exsql.Open();
            string username = "";
            string regstr = "";

            regstr = Request.ServerVariables["REMOTE_ADDR"];
            string newpassword = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra.DrabeTra_fc.newstr(ClearInputString(Request["vippassword"], Request["vippassword"].Length)), "md5");
            // Apart from name, password, IP and e-mail, every column gets a fixed value, such as
            // group 10 and an online time of 3.
            string sql = "insert into DNT_users (username,password,groupid,regip,oltime,email,sigstatus,pmsound,showemail,newsletter,newpm,newpmcount,onlinestate) values (@username,@password,@groupid,@regip,@oltime,@email,@sigstatus,@pmsound,@showemail,@newsletter,@newpm,@newpmcount,@onlinestate)";
            SqlCommand cmd = new SqlCommand(sql, Exsql.con);



            cmd.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@password", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@groupid", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@regip", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@oltime", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@sigstatus", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@pmsound", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@showemail", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@newsletter", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@newpm", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@newpmcount", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@onlinestate", SqlDbType.Int));

            cmd.Parameters["@username"].Value = Request["vipname"];
            // Uses the same newstr-plus-MD5 hash as the member table, but lower-cased.
            cmd.Parameters["@password"].Value = newpassword.ToLower();
            cmd.Parameters["@groupid"].Value = 10;
            cmd.Parameters["@regip"].Value = regstr;
            cmd.Parameters["@oltime"].Value = 3;
            cmd.Parameters["@email"].Value = Request["vipemail"];
            cmd.Parameters["@sigstatus"].Value = 1;
            cmd.Parameters["@pmsound"].Value = 1;
            cmd.Parameters["@showemail"].Value = 1;
            cmd.Parameters["@newsletter"].Value = 1;
            cmd.Parameters["@newpm"].Value = 0;
            cmd.Parameters["@newpmcount"].Value = 1;
            cmd.Parameters["@onlinestate"].Value = 1;
            cmd.ExecuteNonQuery();
            Exsql.Open();
            // The forum uid is read back by user name, so the follow-up rows can be keyed to the
            // row just inserted.
            SqlCommand cmdUid = new SqlCommand("select uid from dnt_users where username=@username", Exsql.con);
            cmdUid.Parameters.AddWithValue("@username", (object)Request["vipname"] ?? DBNull.Value);
            int uid = Convert.ToInt32(cmdUid.ExecuteScalar());
            Exsql.Open();
            string cts1 = "insert into dnt_userfields(uid) values(" + uid + ")";
            Exsql.YX_ExecSql(cts1);
            Exsql.Open();
            // Adds one to the total user count and records this user as the latest. The
            // peak-online fields are overwritten with 2 and the current server time.
            string cts2 = "update dnt_statistics set totalusers=totalusers+1,lastusername=@lastusername,lastuserid=" + uid + ",highestonlineusercount=2,highestonlineusertime='" + DateTime.Now + "'";
            SqlCommand cmdStat = new SqlCommand(cts2, Exsql.con);
            cmdStat.Parameters.AddWithValue("@lastusername", (object)Request["vipname"] ?? DBNull.Value);
            cmdStat.ExecuteNonQuery();
            
            return 1;
        }
        catch (Exception e)
        {
            Response.Write(e.Message + "ss");
            Response.End();
            return -1;
        }
        finally
        {
            // The shared connection is closed whether the forum inserts succeeded or not.
            Exsql.Close();
        }

    }



    /// <summary>
    /// Counts the rows in yx_userinfo with its own connection wrapper and ends the response with a
    /// notice when there are more than 100.
    /// </summary>
    public void checknum()
    {
        string sql = "select count(*) from yx_userinfo";
        int num = 0;
        YX_sql Exce = new YX_sql();

        num = Exce.YX_Execint(sql);
        if (num > 100)
        {
            DrabeTra.DrabeTra_CMS.Show_Msg("你访问的网站使用的是下载版，限制注册会员数量为100个，请联系网站方到示例软件官方购卖正式版本", "http://www.vendor.example");
            Response.End();
        }
        Exce.Close();
    }
}
