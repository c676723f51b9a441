using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Text;
using DrabeTra;
using Discuz.Config;
using System.Web.Security;
using Discuz.Entity;
public partial class login : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;



    /// <summary>
    /// 处理页面初始化..
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_CMS cmsprodhome = new DrabeTra_CMS();
        if (Request.Form["Yx_vipName"] == null && Request.Form["Yx_vipPassword"] == null)
        {
            DrabeTra_fc.Show_Msg("请输入用户名密码", "Yx_VipLogin.aspx");

        }

        //在这里，写了一个过滤sql参数的函数和一个MD5加密的算法，使这个账号更加安全
        if (ClearInputString(Request.Form["Yx_vipName"], Request.Form["Yx_vipName"].Length) != (null)
            && ClearInputString(Request.Form["Yx_vipPassword"], Request.Form["Yx_vipPassword"].Length) != (null))
        {
            YX_sql dbobj = new YX_sql();
            dbobj.Open();
            string vippass = FormsAuthentication.HashPasswordForStoringInConfigFile(DrabeTra_fc.newstr
                (ClearInputString(Request.Form["Yx_vipPassword"], Request.Form["Yx_vipPassword"].Length)), "md5");  //MD5转换

            string xG_SQLStr = "SELECT * FROM YX_UserInfo WHERE YX_User=@username and YX_UserPassWd =@password";


            SqlCommand objCmdselect = new SqlCommand(xG_SQLStr, dbobj.con);
            objCmdselect.Parameters.AddWithValue("@username", ClearInputString(Request.Form["Yx_vipName"], Request.Form["Yx_vipName"].Length));
            objCmdselect.Parameters.AddWithValue("@password", vippass);
            System.Data.SqlClient.SqlDataReader dr_select;
            dr_select = objCmdselect.ExecuteReader(); 
            try
            {
                if (dr_select.Read())
                {
                    if (Convert.ToInt32(dr_select["YX_SHE"]) == 0)
                    {
                        DrabeTra_fc.Show_Msg("你的账户还未通过管理员的审核");
                        Response.End();
                    }
              
                    HttpCookie cookie = new HttpCookie(CHP.ProductPages.ProductCMS.GetCookieName());
                    int yx_logins = Convert.ToInt32(dr_select["YX_LoginNum"]) + 1;
                    string yx_lgintimes = System.DateTime.Now.ToString();
                    UpdateUser(yx_logins, yx_lgintimes, dr_select[0].ToString());
                    cookie.Values.Add("CH_username", CHP.ProductPages.ProductCMS.Encrypt(dr_select[1].ToString()));
                    cookie.Values.Add("CH_userid", dr_select[0].ToString());
                    cookie.Values.Add("CH_userrank", CHP.ProductPages.ProductCMS.Encrypt(dr_select[2].ToString()));
                    cookie.HttpOnly = false;
                    Response.AppendCookie(cookie);
                    Session["username"] = dr_select[1].ToString(); Session["userid"] = dr_select[0].ToString();

                    int bbsopen = cmsprodhome.bbsopen;
                    if (bbsopen == 1) //bbs已经开启
                    {
                    string TbPrefix=BaseConfigs.GetTablePrefix;
                    string sjsql = "select * from " + TbPrefix + "users where username='" + dr_select[1].ToString().Replace("'", "''") + "'";
                
                    string vipuser = dr_select["yx_user"].ToString();
                    string userpass = dr_select["yx_userpasswd"].ToString();
                    string vipemail = dr_select["yx_useremail"].ToString();
                    dr_select.Close();
                    dbobj.Open();
                    int userids = dbobj.YX_Execint(sjsql);
                    if (userids == 0)
                    {
                        insert_NTbbs(vipuser, userpass, vipemail);
                    }
                    else
                    {
                        writecookie();
                    }
                   }
                }
                else
                {
                    DrabeTra_fc.Show_Msg("帐号错误或密码错误", cmsprodhome.Hope_SitUrl + "Yx_VipLogin.aspx");
                }
                dr_select.Close();
                dr_select.Dispose();
                if (Response.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
                {
                    if (Request.Cookies["url"] != null)
                    {
                        if (!Request.Cookies["url"].Value.Contains("Login_Stat.aspx"))
                            Response.Redirect(IsLocalUrl(Request.Cookies["url"].Value) ? Request.Cookies["url"].Value : cmsprodhome.Hope_SitUrl + "vipuser/default_vip.aspx");//jump to the login'page
                        else 
                        {
                            if(Request.Cookies["reg"]!=null )
                           {
                               Response.Cookies["reg"].Expires =System.DateTime.Now;
                          
                            Response.Redirect(cmsprodhome.Hope_SitUrl + "vipuser/default_vip.aspx");}
                            else
                            { Response.Redirect("Default.aspx"); }
                        }
                    }
                    else Response.Redirect(cmsprodhome.Hope_SitUrl + "vipuser/default_vip.aspx");
                }

            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
            finally
            {
                dbobj.Close();
            }
        }
    }
    /// <summary>
    /// 过滤掉一些html标签和Sql命令，注意：此过滤方法设置inputstring.Length长度小于maxlength时才检查(此功能可以查询网站是否被注入)
    /// </summary>
    /// <param name="inputstring">要过滤的字符串</param>
    /// <param name="maxlength">设置字符串长度为:小于maxlength，一般设置为: maxlength &gt;= 50时有效，科用来检测sql注入</param>
    /// <returns></returns>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder sb = new StringBuilder();
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            //检查Html标签和Sql系统命令
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '\x20':
                        sb.Append("");
                        break;
                    case '\"':
                        sb.Append("");
                        break;
                    case '>':
                        sb.Append("");
                        break;
                    case '<':
                        sb.Append("");
                        break;
                    default:
                        sb.Append(inputstring[i]);
                        break;
                }
            }

            sb.Replace("'", "");
        }

        return sb.ToString();
    }
    private int insert_NTbbs(string username, string pass, string vipemail)
  {

      try
      {
          YX_sql dbobj = new YX_sql();
              dbobj.Open();
              string loginpass = "";
              string TbPrefix = Discuz.Config.BaseConfigs.GetTablePrefix;

              loginpass = Request.ServerVariables["REMOTE_ADDR"];
              string addSql = "insert into " + TbPrefix + "users ";
              addSql += "(username,password,groupid,regip,oltime,email,sigstatus,pmsound,showemail,newsletter,newpm,newpmcount,onlinestate) ";
              addSql += "values (@username,@password,@groupid,@regip,@oltime,@email,@sigstatus,@pmsound,@showemail,@newsletter,@newpm,@newpmcount,@onlinestate)";
              SqlCommand myComm = new SqlCommand(addSql, dbobj.con);
              myComm.Parameters.Add(new SqlParameter("@username", SqlDbType.VarChar, 50));
              myComm.Parameters.Add(new SqlParameter("@password", SqlDbType.VarChar, 50));
              myComm.Parameters.Add(new SqlParameter("@groupid", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@regip", SqlDbType.VarChar, 50));
              myComm.Parameters.Add(new SqlParameter("@oltime", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));
              myComm.Parameters.Add(new SqlParameter("@sigstatus", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@pmsound", SqlDbType.VarChar, 50));
              myComm.Parameters.Add(new SqlParameter("@showemail", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@newsletter", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@newpm", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@newpmcount", SqlDbType.Int));
              myComm.Parameters.Add(new SqlParameter("@onlinestate", SqlDbType.Int));
              myComm.Parameters["@username"].Value = username;
              myComm.Parameters["@password"].Value = pass.ToLower().ToString();
              myComm.Parameters["@groupid"].Value = 10;
              myComm.Parameters["@regip"].Value = loginpass;
              myComm.Parameters["@oltime"].Value = 3;
              myComm.Parameters["@email"].Value = vipemail;
              myComm.Parameters["@sigstatus"].Value = 1;
              myComm.Parameters["@pmsound"].Value = 1;
              myComm.Parameters["@showemail"].Value = 1;
              myComm.Parameters["@newsletter"].Value = 1;
              myComm.Parameters["@newpm"].Value = 0;
              myComm.Parameters["@newpmcount"].Value = 1;
              myComm.Parameters["@onlinestate"].Value = 1;
              myComm.ExecuteNonQuery();

              dbobj.Open();
              int useridss = dbobj.YX_Execint("select uid from " + TbPrefix + "users where username='" + username.Replace("'", "''") + "'");

              dbobj.Open();
              addSql = "insert into " + TbPrefix + "userfields(uid) values(" + useridss + ")";
              dbobj.YX_ExecSql(addSql);

              dbobj.Open();
              addSql = "update " + TbPrefix + "statistics set totalusers=totalusers+1,lastusername='" + username.Replace("'", "''") + "',lastuserid=" + useridss + ",highestonlineusercount=2,highestonlineusertime='" + System.DateTime.Now + "'";
              dbobj.YX_ExecSql(addSql);
              dbobj.Close();
              writecookie();
              return 1;

      }
      catch (Exception ex)
      {
          Response.Write(ex.Message + "ss");
          Response.End();
          return -1;
      }
  
  }



  private void UpdateUser(int nums, string loginTime, string userno)
  {
      YX_sql exsql = new YX_sql();
      exsql.Open();
      string sql = "UPDATE YX_UserInfo SET YX_LoginNum=@nums,YX_LoginTime=@loginTime where YX_UserID=@userno";
      SqlCommand objcmd = new SqlCommand(sql, exsql.con);
      objcmd.Parameters.AddWithValue("@nums", nums);
      objcmd.Parameters.AddWithValue("@loginTime", loginTime);
      objcmd.Parameters.AddWithValue("@userno", userno);
      objcmd.ExecuteNonQuery();
      exsql.Close();
  }
  protected void vipManagedesk_Click(object sender, EventArgs e)
  {
      Response.Redirect("~/VipUser/Managevip_index.aspx");
  }
  protected void vipcenter_Click(object sender, EventArgs e)
  {
      Response.Redirect("~/VipUser/Managevip_index.aspx");

  }
  protected void vipout_Click(object sender, EventArgs e)
  {
      HttpCookie cookie = new HttpCookie(CHP.ProductPages.ProductCMS.GetCookieName());
      cookie.Values.Remove("CH_username");
      cookie.Values.Remove("CH_userid");
      cookie.Values.Remove("CH_userrank");
      DateTime dt = System.DateTime.Now;
      Response.Cookies.Add(cookie);
      cookie.Expires = dt;
      Response.Redirect("~/Default.aspx");
  }

  protected void goout_Click(object sender, EventArgs e)
  {
      HttpCookie cookie = new HttpCookie("#ChangeUser#");
      cookie.Values.Remove("CH_username");
      cookie.Values.Remove("CH_userid");
      cookie.Values.Remove("CH_userrank");
      DateTime dt = System.DateTime.Now;
      Response.Cookies.Add(cookie);
      cookie.Expires = dt;
      Response.Redirect("~/Default.aspx");
  }
  private bool IsLocalUrl(string url)
  {
      Uri target;
      return Uri.TryCreate(Request.Url, url, out target)
          && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
          && string.Equals(target.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
  }
  public static bool IsValidDomain(string host)
  {
      Regex regex = new Regex(@"^\d+$");
      if (host.IndexOf(".") == -1)
      {
          return false;
      }
      return !regex.IsMatch(host.Replace(".", string.Empty));
  }


  #region 登录
  public void writecookie()
  {


      Discuz.Config.GeneralConfigInfo forumconfig = Discuz.Config.GeneralConfigs.GetConfig();
      int userid = 0;
      userid = Discuz.Forum.Users.CheckPassword(Discuz.Common.DNTRequest.GetString("Yx_vipName"), Discuz.Common.DNTRequest.GetString("Yx_vipPassword"), true);
      if (userid == -1)
      {
          Discuz.Forum.LoginLogs.UpdateLoginLog(Discuz.Common.DNTRequest.GetIP(), true);
      }
      else
      {
          Discuz.Entity.ShortUserInfo userinfo = Discuz.Forum.Users.GetShortUserInfo(userid);
          if (userinfo.Groupid != 8)
          {
              //清空该IP的登陆错误次数
              Discuz.Forum.LoginLogs.DeleteLoginLog(Discuz.Common.DNTRequest.GetIP());
              //检查本年度内从未更新过积分的用户
              Discuz.Forum.UserCredits.UpdateUserCredits(userid);
              //将登录标识写入cookie
              Discuz.Forum.ForumUtils.WriteUserCookie(userid, 0, forumconfig.Passwordkey);
              //更新在线用户中的登陆用户身份
              Discuz.Forum.OnlineUsers.UpdateAction(userid, Discuz.Forum.UserAction.Login.ActionID, 0, forumconfig.Onlinetimeout);

              //更新用户本次最后访问时间 --- 即更新 lasvisit 字段
              Discuz.Forum.Users.UpdateUserLastvisit(userid, Discuz.Common.DNTRequest.GetIP());

          }
      }
  }
  #endregion
}
