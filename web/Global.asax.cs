namespace ASP {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class global_asax : System.Web.HttpApplication {
        
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global_asax() {
            if (!__initialized) {
                __initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void Application_Start(object sender, EventArgs e)
        {
        Application["YX_Title"] = "";
        Application["http"] = "";
        Application["keyswords"] = "";
        Application["Exc"] = "";
      
        string yx_openweb = "select yx_weburl from YX_WebInfo";
        AppSettingsReader configurationAppSettings = new AppSettingsReader();
        string YXPath = configurationAppSettings.GetValue("YXPath", typeof(System.String)).ToString();	//连接数据库字符
        SqlConnection cn_openweb = new SqlConnection(YXPath);
        cn_openweb.Open();
        SqlCommand cmd_openweb = new SqlCommand(yx_openweb, cn_openweb);
        string yx_weburl = cmd_openweb.ExecuteScalar().ToString();
        cn_openweb.Close();
        string yx_weburl1 = HttpContext.Current.Request.Url.ToString();
        Application["Server_name"] = yx_weburl1;
        if (yx_weburl1.ToString() != yx_weburl + "admin/YX_AdminWeb.aspx")
        {
            string webname = "";
            yx_weburl1 = yx_weburl1.Replace("http://", "");
            yx_weburl1 = yx_weburl1.Replace("www.", "");
            yx_weburl1 = yx_weburl1.Replace(".com", "");
            yx_weburl1 = yx_weburl1.Replace(".cn", "");
            yx_weburl1 = yx_weburl1.Replace(".net", "");
            yx_weburl1 = yx_weburl1.Replace(".name", "");
            yx_weburl1 = yx_weburl1.Replace(".biz", "");
            yx_weburl1 = yx_weburl1.Replace(".com.cn", "");
            yx_weburl1 = yx_weburl1.Replace(".net.cn", "");
            yx_weburl1 = yx_weburl1.Replace(".gov", "");
            yx_weburl1 = yx_weburl1.Replace(".gov.cn", "");
            yx_weburl1 = yx_weburl1.Replace(".mobi", "");
            yx_weburl1 = yx_weburl1.Replace(".cc", "");
            yx_weburl1 = yx_weburl1.Replace(".tv", "");
            yx_weburl1 = yx_weburl1.Replace(".asia", "");
            string[] fds = yx_weburl1.Split('.');
            webname = fds[0].ToString();
            HttpContext.Current.Response.Redirect(yx_weburl + "vipuser/YX_SecondArea.aspx?username=" + webname + "");
        }
        }
        
        private void Application_End(object sender, EventArgs e)
        {
        }
        
        private void Application_Error(object sender, EventArgs e)
        {
        }
        
        private void Session_Start(object sender, EventArgs e)
        {
        }
        
        private void Session_End(object sender, EventArgs e)
        {
        }

        protected void Application_BeginRequest(Object sender,EventArgs e)
        {
            StartProcessRequest();
        }
        // Only pages read the login cookie, so pictures, styles and scripts go without the check.
        protected void Application_PostMapRequestHandler(Object sender, EventArgs e)
        {
            if (Context.Handler is System.Web.UI.Page)
            {
                CheckMemberCookie();
            }
        }
        // The member id in the login cookie is plain text: it stands only beside the encrypted name
        // of the same member, else the request goes on as one without a login.
        private void CheckMemberCookie()
        {
            HttpCookie member = Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()];
            if (member == null)
            {
                return;
            }
            DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
            SqlCommand cmd = new SqlCommand("select YX_UserID from YX_UserInfo where YX_User=@name", Exsql.con);
            cmd.Parameters.AddWithValue("@name", CHP.ProductPages.ProductCMS.Decrypt(member["CH_username"]));
            Exsql.Open();
            object userid = cmd.ExecuteScalar();
            Exsql.Close();
            if (userid == null || userid.ToString() != member["CH_userid"])
            {
                Request.Cookies.Remove(member.Name);
            }
        }
        private void StartProcessRequest()
        {
            try
            {
                string getkey = "";
                string turl = new DrabeTra.DrabeTra_CMS().Hope_SitUrl + "default.aspx";//非法提交定义转向地址
                if (!Request.Url.ToString().ToLower().Contains("/admin/")
                    && !Request.Url.ToString().ToLower().Contains(".ashx"))
                {
                    if (System.Web.HttpContext.Current.Request.QueryString != null)
                    {
                        for (int i = 0; i < System.Web.HttpContext.Current.Request.QueryString.Count; i++)
                        {
                            getkey = System.Web.HttpContext.Current.Request.QueryString.Keys[i];
                            if (getkey != "Action" && !ProcessSqlStr(System.Web.HttpContext.Current.Request.QueryString[getkey]))
                            {
                                System.Web.HttpContext.Current.Response.Redirect(turl);
                                System.Web.HttpContext.Current.Response.End();
                            }
                        }
                    }

                    if (System.Web.HttpContext.Current.Request.Form != null)
                    {
                        for (int i = 0; i < System.Web.HttpContext.Current.Request.Form.Count; i++)
                        {
                            getkey = System.Web.HttpContext.Current.Request.Form.Keys[i];
                            if (getkey == "__VIEWSTATE" || getkey == "__EVENTVALIDATION") //防止提交编辑器内容出错
                            {

                            }
                            else
                            {
                                if (!ProcessSqlStr(System.Web.HttpContext.Current.Request.Form[getkey]))
                                {
                                    System.Web.HttpContext.Current.Response.Redirect(turl);
                                    System.Web.HttpContext.Current.Response.End();
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        private bool ProcessSqlStr(string Str)
        {
            bool ReturnValue = true;
            try
            {
                if (Str.Trim() != "")
                {
                    string SqlStr = "exec|insert|select|delete|update|count|*|master|truncate|declare|script|unicode|substring|nchar|cmdshell|db_name|sysobjects|col_name|object_id|xtype";  //这里定义SQL的自定义危险字符
                    string[] anySqlStr = SqlStr.Split('|');
                    foreach (string ss in anySqlStr)
                    {
                        if (Str.ToLower().IndexOf(ss) >= 0)
                        {
                            ReturnValue = false;
                            break;
                        }
                    }
                }
            }
            catch
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
    }
}
