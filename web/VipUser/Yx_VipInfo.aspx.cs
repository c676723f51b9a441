/*
 * Shows and saves the logged-in member's profile, identifying the user by the CH_userid value of
 * the cookie named by ProductCMS.GetCookieName(). On a first request without Action=Update,
 * OderShowBind loads the YX_UserInfo row into the page's string fields, and Page_Load puts them
 * into the Yx_VipInfo template. With Action=Update, Update writes the posted fields back and shows
 * a message pointing to this page. The phone is stored as area code and number joined by '-', and
 * the area as province and city joined by ','.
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
using System.Text;
using DrabeTra;
using CHP.ProductPages;

public partial class VipUser_Yx_VipInfo :   System.Web.UI.Page
{
    YX_sql  Exsql=new YX_sql(); 
     /// <summary>
     /// These fields are filled by OderShowBind and read by Page_Load's replacements, so
     /// OderShowBind has to run first.
     /// </summary>
     public string t1 = "";
     public string t2 = "";
     public string t3 = "";
     public string t4 = "";
     public string t5 = "";
     public string t6 = "";
     public string t7 = "";
     public string t8 = "";
     public string t9 = "";
     public string t10 = "";
     public string t11 = "";

     public string t13 = "";
     public string t14 = "";
     public string t15 = "";
     public string prov = "";
     public string city = "";
     public string qh = "";
     /// <summary>
     /// Holds the YX_UserSex value; 1 checks the male radio in t15, and any other value checks the
     /// female one.
     /// </summary>
     public int t12 = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Nothing runs on postbacks; both paths work from query or form values on a first request.
        if (!Page.IsPostBack)
        {
            if(Request["Action"]=="Update")
            {
                Update();
            }
            else
            {
                OderShowBind();
                string temp = "";
                StringBuilder strContent = new StringBuilder();
                DrabeTra_CMS DrabeTra_Skin = new DrabeTra_CMS();
                temp= DrabeTra_Skin.GetAllTag("Yx_VipInfo");
                temp = DrabeTra_Skin.GetUserTag(temp);
                temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
                temp = DrabeTra_Skin.GetStaticTag(temp);
                temp = DrabeTra_Skin.GetStaticTag(temp);
                strContent.Append(temp);
                strContent.Replace("{$prov$}", prov);
                strContent.Replace("{$city$}", city);
                // qh and t2 come from the two parts of YX_UserTel around '-', as read in
                // OderShowBind.
                strContent.Replace("{$Hope_Userdq$}", qh);
                strContent.Replace("{$Hope_UserWebSit$}", t6);
                strContent.Replace("{$Hope_UserEmail$}", t5);
                strContent.Replace("{$Hope_UserTName$}", t14);
                strContent.Replace("{$Hope_UserBirthday$}", t4);
                strContent.Replace("{$Hope_UserAddr$}", t2);
                strContent.Replace("{$Hope_UserPost$}", t9);
                strContent.Replace("{$Hope_UserMovePhoto$}", t7);
                strContent.Replace("{$Hope_UserTel$}", t2);
                strContent.Replace("{$Hope_UserQQ$}", t10);
                strContent.Replace("{$Hope_UserMSN$}", t8);
                strContent.Replace("{$Hope_UserSex$}", t15);
                strContent.Replace("{$Hope_UserAnswer$}", t3);
                strContent.Replace("{$Hope_UserQuestion$}", t11);
                strContent.Replace("{$Hope_Skin$}", DrabeTra_Skin.SitSkinName());
                temp = DrabeTra_Skin.ReplaceHtmlTag(temp);
                Response.Write(strContent.ToString());
            }
        }
    }
    
    #region ---会员注册eidt
    protected void OderShowBind() 
    {

        try
        {
            Exsql.Open();
            
        }
        catch (Exception ee)
        {

            Response.Write("数据库连接失败！<br>" + ee.Message);
        }
        string s_1 = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@YX_UserID";
        SqlCommand sc1 = new SqlCommand(s_1, Exsql.con);
        // The cookie and its CH_userid value must exist, since a missing cookie throws before the
        // query runs.
        sc1.Parameters.AddWithValue("@YX_UserID", Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"]);
        SqlDataReader sdr = null;
        try
        {
            // CloseConnection lets sdr.Close also close Exsql's connection.
            sdr = sc1.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ee)
        {
            Response.Write("读取用户信息时出错！<br>" + ee.Message);
        }
        if (sdr.Read())
        {
            t3 = sdr["YX_UserAnswer"].ToString();
            t4 = sdr["YX_UserBrithday"].ToString();
            t5 = sdr["YX_UserEmail"].ToString();
            t6 = sdr["YX_UserHttp"].ToString();
            t7 = sdr["YX_Mobel"].ToString();
            t8 = sdr["YX_UserMSN"].ToString();
            t9 = sdr["YX_UserCode"].ToString();
            t10 = sdr["YX_UserQQ"].ToString();
            t11= sdr["YX_UserPwdQuestion"].ToString();
            // The value goes through a string, so a NULL YX_UserSex gives an empty string and
            // Convert.ToInt32 throws a FormatException.
            t12 =Convert.ToInt32(sdr["YX_UserSex"].ToString());
            t13 =sdr["YX_UserTel"].ToString();
            t14 = sdr["YX_UserTname"].ToString();
            // Element 0 feeds the area-code field. Element 1, taken from the value with a '-'
            // appended, feeds the number field, matching how Update joins dq and viptel.
            qh = DrabeTra.DrabeTra_fc.ret_Arry(sdr["yx_usertel"].ToString(), '-')[0];
            t2 = DrabeTra.DrabeTra_fc.ret_Arry(sdr["yx_usertel"] + "-", '-')[1];
            // 所在地(省)、所在地(市)
            prov = DrabeTra.DrabeTra_fc.ret_Arry(sdr["yx_area"].ToString())[0];
            // Update stores YX_Area as prov + ',' + city, so elements 0 and 1 refill the province
            // and city placeholders.
            city =DrabeTra.DrabeTra_fc.ret_Arry(sdr["yx_area"].ToString())[1];     
            // Both branches emit the same two radios named vipsex with values 0 and 1, which
            // Update reads back; only the checked one differs.
            if (t12 == 1)
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'>"
                        + "<tr>"
                            + "<td><input id='vipsex' type='radio' name='vipsex' value='0' />"
                            + "\t<label for='vipsex_0'>女</label></td>"
                            + "<td><input id='vipsex' type='radio' name='vipsex' value='1' checked='checked' /><label for='vipsex_1'>男</label></td>"
                        + "</tr>"
                + "</table>";
            }
            else
            {
                t15 = "<table id='vipsex' border='0' style='width:150px;'>"
                        + "<tr>"
                            + "<td><input id='vipsex' type='radio' name='vipsex' value='0'  checked='checked' />"
                            + "\t<label for='vipsex_0'>女</label></td>"
                            + "<td><input id='vipsex' type='radio' name='vipsex' value='1' /><label for='vipsex_1'>男</label></td>"
                        + "</tr>"
                + "</table>";
            }
        }
        else 
        {
            // If no profile row exists for the cookie's user id, the visitor is sent to the site's
            // Default.aspx.
            Response.Redirect("~/Default.aspx");
        }
        sdr.Close();
    }

    #endregion
    #region ---会员资料更新
    protected void Update()
    {
        string UserID = Request.Cookies[ProductCMS.GetCookieName()].Values["CH_userid"].ToString();
        // Missing form values concatenate as empty strings, so an empty form gives ',' for area
        // and '-' for tel. For example, prov A and city B give 'A,B'.
        string area = Request["prov"] + "," + Request["city"];
        string tel = Request["dq"] + "-" + Request["viptel"];
        
        try
        {
            Exsql.Open();
        }
        catch(Exception ee)
        {
            Response.Write("数据库连接失败！" + ee.Message);
        }
        string s = "UPDATE YX_UserInfo SET YX_UserAnswer=@YX_UserAnswer,YX_UserBrithday=@YX_UserBrithday,YX_UserEmail=@YX_UserEmail,YX_UserHttp=@YX_UserHttp,YX_Mobel=@YX_Mobel,YX_Area=@YX_Area,YX_UserMSN=@YX_UserMSN,YX_UserCode=@YX_UserCode,YX_UserQQ=@YX_UserQQ,YX_UserPwdQuestion=@YX_UserPwdQuestion,YX_UserSex=@YX_UserSex,YX_UserTel=@YX_UserTel,YX_UserTname=@YX_UserTname  where YX_UserID=@YX_UserID";
        SqlCommand comm = new SqlCommand(s,Exsql.con);
        // The ?? operator turns a null from newstr into an empty string.
        comm.Parameters.AddWithValue("@YX_UserAnswer", DrabeTra.DrabeTra_fc.newstr(Request["vipanswer"]) ?? "");
        // Each field passed this way must be present in the request, because its Length is read
        // before ClearInputString's null check. Passing the field's own length means the cut to
        // maxlength never shortens it.
        comm.Parameters.AddWithValue("@YX_UserBrithday", ClearInputString(Request["vipborn"], Request["vipborn"].Length));
        comm.Parameters.AddWithValue("@YX_UserEmail", ClearInputString(Request["vipemail"], Request["vipemail"].Length));
        comm.Parameters.AddWithValue("@YX_UserHttp", DrabeTra.DrabeTra_fc.newstr(Request["viphome"]) ?? "");
        comm.Parameters.AddWithValue("@YX_Mobel", DrabeTra.DrabeTra_fc.newstr(Request["vipmobile"]) ?? "");
        comm.Parameters.AddWithValue("@YX_Area", area);
        comm.Parameters.AddWithValue("@YX_UserMSN", ClearInputString(Request["vipmsn"], Request["vipmsn"].Length));
        comm.Parameters.AddWithValue("@YX_UserCode", ClearInputString(Request["vippost"], Request["vippost"].Length));
        comm.Parameters.AddWithValue("@YX_UserQQ", ClearInputString(Request["vipqq"], Request["vipqq"].Length));
        comm.Parameters.AddWithValue("@YX_UserPwdQuestion", ClearInputString(Request["vipquestion"], Request["vipquestion"].Length));
        // vipsex arrives as '0' or '1' from the radios built in OderShowBind and is stored as that
        // cleaned string.
        comm.Parameters.AddWithValue("@YX_UserSex", ClearInputString(Request["vipsex"], Request["vipsex"].Length));
        comm.Parameters.AddWithValue("@YX_UserTel", tel);
        comm.Parameters.AddWithValue("@YX_UserTname", ClearInputString(Request["viprealname"], Request["viprealname"].Length));
        comm.Parameters.AddWithValue("@YX_UserID", UserID);
        try 
        {
            // On failure the error is written, the connection is closed and the success message is
            // skipped.
            comm.ExecuteNonQuery();
        }
        catch(Exception ee)
        {
          Response.Write("修改用户信息时出错！<br>"+ee.Message);
          Exsql.Close();
          return;
        }
        Exsql.Close();


        DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "Yx_VipInfo.aspx");
    }

    /// <summary>
    /// 处理插入的非法字符串
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        // Same cleaning as in Yx_FindPass: null or empty gives an empty string; otherwise it
        // trims, cuts to maxlength, and strips spaces, double quotes, angle brackets and single
        // quotes. With the callers here, '  a b  ' becomes 'ab'.
        StringBuilder tempSrt = new StringBuilder();

        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();

            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }

            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ': tempSrt.Append(""); break;
                    case '\"': tempSrt.Append("");break;
                    case '>': tempSrt.Append("");break;
                    case '<': tempSrt.Append("");break;

                    default:tempSrt.Append(inputstring[i]);break;
                }
            }
            tempSrt.Replace("'", "");
        }
        return tempSrt.ToString();
    }
    #endregion
}
