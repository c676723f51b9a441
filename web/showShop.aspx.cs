/*
 * Renders a seller's storefront for the user named by the "uin" request value, and also handles
 * two posted actions on the same request: adding the shop to the visitor's favorites
 * (Action=CollOk) and saving a message to the seller (Action=Save). On a non-postback request
 * Page_Load checks that the user and the shop exist and reads the shop row into the shared fields
 * guafalg, shopdj and guastart. It then loads the "showshop" template through DrabeTra_CMS,
 * replaces each {$...$} placeholder with markup from the helper methods, and writes the result to
 * the response. Most helpers read "uin" again and resolve it to a user ID on their own, and
 * several close the shared Exsql connection in a finally block. Opinion assigns the userid field
 * that js embeds in its count queries, so userid must be set before js is called.
 */
using System;
using System.Data;

using System.Data.SqlClient;   
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class showShop : System.Web.UI.Page
{
    /// <summary>
    /// Single wrapper shared by Page_Load and every helper. Page_Load opens it before rendering,
    /// and many helpers call Close in their finally blocks, so its state changes between
    /// placeholder replacements.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    /// <summary>
    /// Used only to get the site base URL for the guarantee badge image.
    /// </summary>
    DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
    /// <summary>
    /// Filled from the YX_Shop row in Page_Load. guafalg 0 shows the frozen-shop message, shopdj is
    /// looked up in YX_Store for the level name, and guastart 1 adds the guarantee badge.
    /// </summary>
    int guastart=0,guafalg=0,shopdj=0;
    /// <summary>
    /// Written by Opinion and read by js when it builds its queries; it stays 0 until Opinion runs.
    /// </summary>
    public  int userid = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a "uin" value nothing at all is written, neither the action handlers nor the
        // page.
        if (Request["uin"]!=null)
        {
            // The decoded name is reused below in redirect URLs and database lookups.
            string uin=Server.UrlDecode(Request["uin"].ToString());
            if (uin == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("操作错误1", "Erro.aspx");
            }
            //收藏夹
            if (Request["Action"] == "CollOk")
            {
                // The ShopId and Shopname request values become the favorite's ID and name. The
                // row is always stored with YX_TypeClass 1.
                int goodid=DrabeTra.DrabeTra_fc.Checknumber(Request["ShopId"]);
                string name=DrabeTra.DrabeTra_fc.newstr(Request["Shopname"]);
                string SqlStr = "insert into YX_Collection (YX_CollUser,YX_CollName,YX_CollID,YX_TypeClass) values (@YX_CollUser,@YX_CollName,@YX_CollID,1)";
                SqlCommand collCommand = new SqlCommand(SqlStr, Exsql.con);
                HttpCookie member = Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()];
                if (member == null)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你还没有登陆，请登陆！", "Default.aspx");
                }
                // The owner of the favorite is the decrypted CH_username from the login cookie,
                // not a request field.
                collCommand.Parameters.AddWithValue("@YX_CollUser", CHP.ProductPages.ProductCMS.Decrypt(member.Values["CH_username"]));
                // The ?? "" keeps a non-null value on the parameter even when Shopname is missing.
                collCommand.Parameters.AddWithValue("@YX_CollName", name ?? "");
                collCommand.Parameters.AddWithValue("@YX_CollID", goodid);
                // Any insert error is swallowed here. The connection is closed in both catch and
                // finally, and execution goes on to the success message either way.
                try
                {
                    Exsql.Open();
                    collCommand.ExecuteNonQuery();
                }
                catch
                { Exsql.Close(); }
                finally
                { Exsql.Close(); }
                DrabeTra.DrabeTra_fc.Show_Msg("恭喜收藏成功", "showShop.aspx?uin=" + uin);           
            }
            //留言
            if (Request["Action"] == "Save")
            {
                // The posted sellid is compared with CH_userid from the login cookie; CompareTo
                // returns 0 only on an exact match. When the cookie is missing, ?. yields null and
                // string.CompareTo(null) returns 1, so that visitor counts as a different person.
                if (Request.Form["sellid"].CompareTo(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]?["CH_userid"]) == 0) //判断留言者和被留言者是否为同一人
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("自己不能给自己留言", "showshop.aspx?uin=" + uin);
                    // Response.End stops the request after the message, so neither the insert nor
                    // the page rendering runs.
                    Response.End();
                }
                // SaveFalg becomes 1 only when a CheckCode exists in session and matches. If the
                // session has no CheckCode, the insert is skipped with no message.
                int SaveFalg = 0;
                string verify = Request["verifycode"];
                if (Session["CheckCode"] != null)
                {
                    // This is an exact, case-sensitive string comparison against the stored code.
                    if (verify != Session["CheckCode"].ToString())
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("验证码不正确！");
                        Response.End();
                    }
                    else
                    {
                        SaveFalg = 1;
                    }
                }
                if (SaveFalg == 1)
                {
                    string SQLString = @"insert into YX_Vote (YX_SellUser,YX_maiuser,YX_VoteContent,YX_ProID) values (@YX_SellUser,@YX_maiuser,@YX_VoteContent,@YX_ProID)";
                    SqlCommand myCommand = new SqlCommand(SQLString, Exsql.con);
                    // The parameters are filled by index below, so the order of these Add calls
                    // must match the indexes 0 to 3.
                    myCommand.Parameters.Add(new SqlParameter("@YX_SellUser", SqlDbType.BigInt, 8));
                    myCommand.Parameters.Add(new SqlParameter("@YX_maiuser", SqlDbType.BigInt, 8));
                    myCommand.Parameters.Add(new SqlParameter("@YX_VoteContent", SqlDbType.VarChar, 200));
                    myCommand.Parameters.Add(new SqlParameter("@YX_ProID", SqlDbType.BigInt, 8));

                    // Convert.ToInt32 turns a missing value into 0. A non-numeric value throws
                    // here, outside the try block.
                    myCommand.Parameters[0].Value = Convert.ToInt32(Request.Form["sellid"]);
                    // This is the visitor's own ID from the cookie; a missing cookie or key gives
                    // null, which converts to 0.
                    myCommand.Parameters[1].Value = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]?["CH_userid"]);
                    myCommand.Parameters[2].Value = Request.Form["leavemsgarea"];
                    // The raw form string goes into a BigInt parameter. It is converted only when
                    // the command executes, so a bad value fails inside the try and is swallowed.
                    myCommand.Parameters[3].Value = Request.Form["shopid"];
                    try
                    {
                        Exsql.Open();
                        myCommand.ExecuteNonQuery();
                        Exsql.Close();
                    }
                    catch
                    { }
                    finally
                    { Exsql.Close();  }
                    // Shown after the try even when ExecuteNonQuery threw.
                    DrabeTra.DrabeTra_fc.Show_Msg("留言成功");
                }                
            }
            // Rendering runs only when the request is not an ASP.NET postback. The action handlers
            // above run either way, before this point.
            if (!IsPostBack)
            {
                Exsql.Open();
                // The user must exist and must also own a shop; failing either check transfers to
                // Erro.aspx.
                if (!DrabeTra.SolsaLio_DB.RetBoolUser(uin))
                {                    
                    Server.Transfer("Erro.aspx");
                    Response.End();
                }
               if (!DrabeTra.SolsaLio_DB.RetBoolUserShop(uin))
                  {
                    Server.Transfer("Erro.aspx");
                    Response.End();
                  }
                // SqlQuote doubles single quotes so the name stays inside the string literal.
                // Columns read: class, ID, status flag, guarantee flag, level.
                System.Data.SqlClient.SqlDataReader dr2 = Exsql.Re_dr("select yx_shopclass,yx_shopid,YX_SHOPFlag,yx_GuaStart,YX_Shopdj from YX_Shop where yx_shopuser='" + SqlQuote(uin) + "' ");
                // shopid stays 0 when no shop row is found, and 0 is what {$Hope_ShopId$} then
                // receives.
                int shopid = 0;if (dr2.Read())
                {
                    // A shop class of 0 only triggers a message; the remaining fields are still
                    // read.
                    if (Convert.ToInt32(dr2["yx_shopclass"].ToString()) == 0)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("店铺未设置或没开通,暂时不能访问！/r/n如果尚未设置店铺信息，请设置");
                    }
                    guafalg = Convert.ToInt32(dr2["YX_SHOPFlag"].ToString());
                    if (guafalg == 0)
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("店铺处于冻结状态,无法访问！");
                    }
                    shopdj = Convert.ToInt32(dr2["YX_Shopdj"].ToString());
                    shopid = Convert.ToInt32(dr2["yx_shopid"].ToString());
                    guastart = Convert.ToInt32(dr2["yx_GuaStart"].ToString());

                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("还没有填写店铺信息不能访问！");
                }
                // The reader is closed before any further query runs.
                dr2.Close();
                string Html = "";
                System.Text.StringBuilder TStr = new System.Text.StringBuilder();
                DrabeTra.DrabeTra_CMS bucms = new DrabeTra.DrabeTra_CMS();
                // The template goes through user tags, dynamic replacement, static tags and
                // dynamic replacement again. ReplaceHtmlTag runs a second time after GetStaticTag
                // so the text that pass adds is processed too.
                Html = bucms.GetAllTag("showshop");//读取模版文档

                Html = bucms.GetUserTag(Html);   // 读取搜索标签
                Html = bucms.ReplaceHtmlTag(Html);//的入动态数据
                Html = bucms.GetStaticTag(Html);//读取静态标签
                Html = bucms.ReplaceHtmlTag(Html);//的入动态数据
                TStr.Append(Html);// 读取所有静态标签
                // StringBuilder.Replace changes every occurrence of a placeholder. The helpers run
                // in the order listed, each issuing its own queries.
                TStr.Replace("{$Hope_AD$}", Hope_AD());//广告开始
                TStr.Replace("{$Hope_ShopId$}", shopid.ToString());//店铺编号
                // The nickname is HTML-encoded; the notice and logo values below are inserted as
                // stored.
                TStr.Replace("{$Hope_Tname$}",HttpUtility.HtmlEncode(DrabeTra.SolsaLio_ExcUser.User_column("YX_Userinfo", uin, "YX_Nickname", "YX_User").ToString()));//用户名
                TStr.Replace("{$Hope_Notice$}", Hope_ShopInfo("YX_Notice"));//店铺公告
                TStr.Replace("{$Hope_ShopLogo$}", Hope_ShopInfo("YX_SHOPLogo"));//店铺Logo
                // The raw request value is URL-encoded again for use in links.
                TStr.Replace("{$Hope_ShopUser$}", Server.UrlEncode(Request["uin"]));//店主
                TStr.Replace("{$Hope_ShopProNum$}", Hope_ShopProNum());//商品数数
                try
                {
                    // An empty or non-date value makes Convert.ToDateTime throw, for example ""
                    // from a failed lookup. The message is then written to the response and
                    // {$Hope_ShopDate$} stays in the output.
                    TStr.Replace("{$Hope_ShopDate$}", Convert.ToDateTime(Hope_ShopInfo("YX_CreateShopTime")).ToString("yyyy-MM-dd"));//加入时间
                }
                catch (Exception ex)
                {
                    Response.Write(ex.Message);
                }
                // Only guastart 1 shows the badge; any other value removes the placeholder.
                if (guastart == 1)
                {
                    TStr.Replace("{$Hope_ShopGua$}", "<a href='/Html/4216101902383.htm'><img alt=消费者保障计划 src='" + db.System_Http() + "images/prepay_card_003.gif' align=absMiddle></a>");
                }
                else
                {
                    TStr.Replace("{$Hope_ShopGua$}", "");
                }
                // shopdj is an int, so the query holds a plain number; the matching YX_Store name
                // is shown as the level.
                string dj = Exsql.YX_GetObj("select YX_Name from YX_Store where yx_id=" + shopdj + "").ToString();
                TStr.Replace("{$Hope_Shopdj$}", "<font color=#FA7400>" + dj + "</font>");//店铺等级
                TStr.Replace("{$Hope_Opinion$}", Opinion(uin));//评价
                // YX_UserQQ must convert to an int before dis_userQQ formats it; a non-numeric
                // value throws here.
                TStr.Replace("{$Hope_ShopQQ$}", bucms.dis_userQQ(Convert.ToInt32(Exsql.YX_GetObj("select YX_UserQQ from YX_Userinfo where YX_User='" + SqlQuote(Request["uin"]) + "'").ToString())));
                TStr.Replace("{$Hope_ShopArea$}", Hope_ShopArea());//获取店铺地区
                TStr.Replace("{$Hope_ShopProClass$}", Hope_ShopProClass());//获取店铺分类
                TStr.Replace("{$Hope_ShopLink$}", Hope_ShopLink());//获取友情链接
                TStr.Replace("{$Hope_ShopVote$}", Hope_ShopVote());//咨询
                TStr.Replace("{$Hope_ShopVoteContent$}", Hope_ShopVoteContent());//咨询内容
                // Each call runs the shop query again: element 0 is the shop ID and element 1 the
                // name. With no shop row both are null, and Replace with null removes the
                // placeholder.
                TStr.Replace("{$YX_Collection$}", Hope_CollectionShopId()[0]);//收藏
                TStr.Replace("{$YX_ShopName$}", Hope_CollectionShopId()[1]);//收藏
                TStr.Replace("{$Hope_ShopTj$}", Hope_ShopTj());//获取推荐商品
                TStr.Replace("{$Hope_ShopCssDirName$}", Hope_ShopCssDirName());//获取CSS
                // This runs after the shop-class and vote helpers, so the {$Hope_Skin$} tokens
                // inside their markup are replaced as well.
                TStr.Replace("{$Hope_Skin$}", bucms.SitSkinName());
                TStr.Replace("{$Hope_ymclass$}", dislbclass());
                // The final static-tag pass sees all the helper output, including the
                // {$Hope_SitUrl$} tokens the helpers emit.
                Html = bucms.GetStaticTag(TStr.ToString());//读取静态标签
                Response.Write(Html);
                Exsql.Close();
            }
        }
    }
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string SqlQuote(string value)
    {
        // Null becomes "", and each ' becomes '', so O'Neil becomes O''Neil and stays inside a
        // quoted SQL literal.
        return value == null ? "" : value.Replace("'", "''");
    }
    /// <summary>
    /// 获取店铺所需要css的文件目录
    /// </summary>
    /// <returns></returns>
    public string Hope_ShopCssDirName()
    {
        // The user name goes through newstr and is then resolved to YX_UserID. The shop's
        // YX_ShopTemplate selects the template row whose Cssname is returned.
        string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
        if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx"); }
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));
        string sql = "select YX_Cssname from YX_ShopTemplate where YX_id=(select YX_ShopTemplate from YX_Shop where YX_ShopUserID=" + uid + ") ";
        try
        {
            // Any exception from the shop-specific lookup falls back to the template marked
            // yx_default=1; the fallback itself has no handler.
            return Exsql.YX_GetObj(sql).ToString();
        }
        catch
        {
            sql = "select YX_Cssname from YX_ShopTemplate where yx_default=1";
            return Exsql.YX_GetObj(sql).ToString();
        }        
    }

    /// <summary>
    /// 根据会员获得广告 标题和公告
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopAd()
    {

        try
        {
            // Errors anywhere in this block are written to the response, and the method returns
            // "".
            string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
            if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误2", "Erro.aspx");   }

            int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));

            string sqlstr = "";
            string title = Exsql.YX_GetObj("select YX_ADtitle from YX_Shop where YX_ShopUserId=" + uid + "").ToString();
            string summary = Exsql.YX_GetObj("select YX_ADTel from YX_Shop where YX_ShopUserId=" + uid + "").ToString();
            string content = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + uid + "").ToString();
            // Result is "title,tel", for example title "Sale" and tel "123" give "Sale,123". It
            // fills showHeadNote4 in Hope_AD's banner.
            sqlstr = title + "," + summary;
            return sqlstr;
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// 根据会员编得到广告图片地址
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopAd_B()
    {
        try
        {
            string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
            if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误3", "Erro.aspx"); }

            int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));

            // The banner content is returned exactly as stored; Hope_AD places it in
            // showHeadNote3.
            string banercontent = Exsql.YX_GetObj("select YX_banercontent from YX_Shop where YX_ShopUserId=" + uid + "").ToString();
            return banercontent;
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";

    }
    /// <summary>
    /// 根据会员获得店铺指定字段的值
    /// </summary>
    /// <param name="zdname"></param>
    /// <returns></returns>
    private string Hope_ShopInfo(string zdname)
    {
        try
        {
            string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
            if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误4", "Erro.aspx"); }

            int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));

            string value = "";
            // zdname is placed into the select list as a column name. Callers here pass YX_Notice,
            // YX_SHOPLogo and YX_CreateShopTime.
            value = Exsql.YX_GetObj("select " + zdname + " from YX_Shop where YX_ShopUserId=" + uid + "").ToString();
            return value;
        }
        catch (Exception ex)
        {
            // On failure the exception message goes to the response and "" is returned, which the
            // date formatting in Page_Load then cannot parse.
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// 商品数 
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopProNum()
    {
        try
        {
            string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
            if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误5", "Erro.aspx"); }
            int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));
            // The count of YX_Product rows owned by this user, returned as text, for example "12";
            // "" comes back on error.
            string shopid = Exsql.YX_GetObj("select count(*) from YX_Product where YX_UserId=" + uid + "").ToString();
            return shopid;
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// 得到卖家店铺所在地区
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopArea()
    {
        try
        {
            string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
            if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx"); }
            // YX_Area holds two comma-separated area IDs; the second being "0" means there is no
            // sub-area.
            string str = Exsql.YX_GetObj("select YX_Area from YX_Userinfo where YX_User='" + username + "'").ToString();
            string[] strarry = DrabeTra.DrabeTra_fc.ret_Arry(str, ',');

            // For "3,15" this returns the names of areas 3 and 15 joined by "--"; for "3,0" only
            // the first name.
            string area = Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(strarry[0]) + "").ToString();
            string citysmall = "";
            if (strarry[1] != "0")
            {
                citysmall = "--" + Exsql.YX_GetObj("select YX_areaname from YX_Area where YX_id=" + Convert.ToInt32(strarry[1]) + "").ToString();
            }
            return area + citysmall;
        }
        catch
        { }
        finally
        {
            Exsql.Close();
        }
        return "";
    }
    /// <summary>
    /// 获取店铺分类
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopProClass()
    {
        string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
        if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx"); }
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));
        System.Text.StringBuilder TStr = new System.Text.StringBuilder();
        DrabeTra.YX_sql classSql = new DrabeTra.YX_sql();
        DrabeTra.YX_sql.YX_ProceducreParameter[] P_ParameterOut = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        // The single @Uid input parameter for Pro_ShopProClass is set field by field on the array
        // element.
        P_ParameterOut[0].L_dbtPType = System.Data.SqlDbType.Int;
        P_ParameterOut[0].L_iPSize = 4;
        P_ParameterOut[0].L_obPValue = uid;
        P_ParameterOut[0].L_pdDirection = System.Data.ParameterDirection.Input;
        P_ParameterOut[0].L_strPName = "@Uid";
        System.Data.DataSet myDs = classSql.YX_PROCEDURE_DataSet("Pro_ShopProClass", P_ParameterOut);
        System.Data.DataTable DR = myDs.Tables[0];
        try
        {
            // Each row gives the class ID in column 0 and its name in column 1. A separate count
            // query per row shows how many of this user's products are in that class.
            for (int i = 0; i < DR.Rows.Count; i++)
            {
                System.Data.DataRow v_dr = DR.Rows[i];
                // Links keep the current uin and add ClassId. The {$Hope_SitUrl$} and
                // {$Hope_Skin$} tokens are resolved later in Page_Load.
                TStr.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href='?uin=" + username + "&ClassId=" + v_dr[0] + "'>&nbsp;<img src={$Hope_SitUrl$}{$Hope_Skin$}images/shop_class.gif>&nbsp;" + v_dr[1] + "(" + Exsql.YX_Execint("select count(*) from YX_Product where YX_shopclassid=" + Convert.ToInt32(v_dr[0]) + " and YX_Userid=" + uid + "").ToString() + ")</a></td></tr>\n");
            }
        }
        catch (Exception ex)
        {
            // Rethrown as a new Exception with only the message, so the error reaches Page_Load.
            throw new Exception(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
        //写入查询
        TStr.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        TStr.Insert(TStr.Length, "</table>");
        return TStr.ToString();
    }
    /// <summary>
    /// 用户的友情链接
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopLink()
    {
        string username = DrabeTra.DrabeTra_fc.newstr(Request["uin"].ToString());
        if (username == "") { DrabeTra.DrabeTra_fc.Show_Msg("操作错误6", "Erro.aspx"); }
        int uid = Convert.ToInt32(Exsql.YX_GetObj("select YX_UserID from YX_Userinfo where YX_User='" + username + "'"));
        System.Text.StringBuilder TStr = new System.Text.StringBuilder();
        DrabeTra.YX_sql linkSql = new DrabeTra.YX_sql();
        DrabeTra.YX_sql.YX_ProceducreParameter[] P_ParameterOut = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        P_ParameterOut[0].L_dbtPType = System.Data.SqlDbType.Int;
        P_ParameterOut[0].L_iPSize = 4;
        P_ParameterOut[0].L_obPValue = uid;
        P_ParameterOut[0].L_pdDirection = System.Data.ParameterDirection.Input;
        P_ParameterOut[0].L_strPName = "@Uid";
        // Proc_ShopLink receives the same @Uid. Each row links to showshop.aspx for the linked
        // user in YX_SetUsername, with column 1 as the text.
        System.Data.SqlClient.SqlDataReader dr = Exsql.YX_PROCEDURE_DataReader("Proc_ShopLink", P_ParameterOut);
        try
        {
            while (dr.Read())
            {
                TStr.Append("<tr height=20px bgcolor='#EBF8FC'><td><a href=showshop.aspx?uin=" + dr["YX_SetUsername"] + ">&nbsp;" + dr[1] + "</a></td></tr>\n");
            }
        }
        catch
        { }
        finally
        {
            // Only the reader is closed here; Exsql is left as it was.
            dr.Close();
        }
        //写入查询
        TStr.Insert(0, "<table width='100%' cellSpacing=1 cellPadding=0>");
        TStr.Insert(TStr.Length, "</table>");
        return TStr.ToString();

    }
    /// <summary>
    ///推荐商品
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopTj()
    {
        string ProductUrl = "";
        // The URL style comes from the first YX_Product row returned, not from this seller's
        // products. 1 selects static ShowProduct_{id}.html links, and any other value selects
        // ShowProduct.aspx.
        int urltype = Exsql.YX_Execint("select top 1 yx_openstart from YX_Product");
        string tjpro = "<table width='100%'><tr>";
        System.Text.StringBuilder TStr = new System.Text.StringBuilder();
        int uid=Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlQuote(HttpContext.Current.Request["uin"]) + "'");
        // Selects this seller's products flagged YX_sptj=1. The query text is passed to the
        // ShowSql procedure as @str, sized 500.
        string sqlstr = "select  * from yx_product where yx_userid=" + Exsql.YX_Execint("select yx_userid from yx_userinfo where yx_user='" + SqlQuote(HttpContext.Current.Request["uin"]) + "'") +" and YX_sptj=1";
        string qflag="";
        DrabeTra.YX_sql.YX_ProceducreParameter[] P_ParameterOut = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        P_ParameterOut[0].L_dbtPType = System.Data.SqlDbType.VarChar;
        P_ParameterOut[0].L_iPSize = 500;
        P_ParameterOut[0].L_obPValue = sqlstr;
        P_ParameterOut[0].L_pdDirection = System.Data.ParameterDirection.Input;
        P_ParameterOut[0].L_strPName = "@str";

        System.Data.SqlClient.SqlDataReader dr = Exsql.YX_PROCEDURE_DataReader("ShowSql", P_ParameterOut);
                 
        try
        {
            int count = 0;
            TStr.Append("<TR>");
            while (dr.Read())
            {
                if (urltype == 1)
                {
                    ProductUrl = "{$Hope_SitUrl$}shops/ShowProduct_" + dr["YX_ID"].ToString() + ".html";
                }
                else
                {
                    ProductUrl = "{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + dr["YX_ID"].ToString() + "";
                }
                TStr.Append("<TD valign=top> <TABLE cellSpacing=1 width=\"45%\" border=0>\n<TBODY><TR>\n" + "<TD><a href='"+ProductUrl+"'><IMG ");
                TStr.Append(" style=\"BORDER-RIGHT: #c0c0c0 1px solid; BORDER-TOP: #c0c0c0 1px solid; BORDER-LEFT: #c0c0c0 1px solid; BORDER-BOTTOM: #c0c0c0 1px solid\" ");
                TStr.Append(" height=80 src=\"" + HttpUtility.HtmlEncode(dr["YX_Spic"].ToString()) + "\" width=80 alt='" + HttpUtility.HtmlEncode(dr["YX_ProductName"].ToString()) + "' border=1></a></TD></TR>\n");
                // yx_progmfs 0 labels the item 一口价 (fixed price); any other value labels it 拍卖价
                // (auction price).
                if (Convert.ToInt32(dr["yx_progmfs"])==0)
                {
                    qflag="一口价";
                }else{
                   qflag="拍卖价";
                }
                // The name is shortened by newstr with 100 and HTML-encoded; the price is written
                // as stored.
                TStr.Append("<TR height=25px align=center> <TD><FONT color=#ff7916><a href='"+ProductUrl+"'>" + HttpUtility.HtmlEncode(DrabeTra.DrabeTra_fc.newstr(dr["YX_ProductName"].ToString(), 100)) + "</a><br><SPAN id=html_tem_price>价格：" + dr["yx_proprice"] + "</span></FONT><br>"+qflag+"</TD></TR></TBODY></TABLE> </TD>");
                count = count + 1;
                // A new row starts after every ninth product, so 10 products give a row of 9 and
                // then a row of 1.
                if (count % 9 == 0)
                    TStr.Append("</TR><TR>");
            }
            TStr.Append("</TR>");
        }
        catch
        { }
        finally
        {
            dr.Close();
            Exsql.Close();
        }
        tjpro = tjpro + TStr.ToString();
        tjpro += "</tr></table>";
        return tjpro;
    }
    /// <summary>
    /// 有用户发表评论
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopVote()
    {
        try
        {
            // The form is built only for a visitor whose login cookie exists and whose decrypted
            // CH_username is non-empty. Anyone else gets the login prompt at the end.
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
            {
                if (CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_username"]) != "")
                {
                    int shopid = 0;
                    string SQLString = "select YX_ShopID from YX_Shop where YX_shopuserid=(select YX_UserID from YX_Userinfo where YX_User='" + SqlQuote(Request["uin"]) + "') ";
                    DrabeTra.YX_sql.YX_ProceducreParameter[] P_ParameterOut = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
                    P_ParameterOut[0].L_dbtPType = System.Data.SqlDbType.VarChar;
                    P_ParameterOut[0].L_iPSize = 200;
                    P_ParameterOut[0].L_obPValue = SQLString;
                    P_ParameterOut[0].L_pdDirection = System.Data.ParameterDirection.Input;
                    P_ParameterOut[0].L_strPName = "@str";
                    // With no shop row, Rows[0] throws, and the catch returns the message saying
                    // this shop cannot take messages.
                    shopid = Convert.ToInt32(Exsql.YX_PROCEDURE_DataSet("ShowSql", P_ParameterOut).Tables[0].Rows[0][0]);
                    System.Text.StringBuilder TStr = new System.Text.StringBuilder();
                    // The form posts back with Action=Save. Its field names leavemsgarea,
                    // verifycode, sellid and shopid are the ones the Save handler in Page_Load
                    // reads.
                    TStr.Append("<FORM onsubmit='return checkleavemsg()' method='post' action='?uin=" + Server.UrlEncode(Request["uin"]) + "&Action=Save'>");
                    TStr.Append(@"<SPAN 
                id=html_tem_msgPage>
                <DIV><IMG height='11' src='{$Hope_SitUrl$}{$Hope_Skin$}images/logo_question.gif' width='16'>咨询或评论:(字数在2~250之间）</DIV>
                <DIV>
                  <textarea onKeyUp='CountWord(this,200) ' tabindex='1' name='leavemsgarea' rows='10' cols='50' id='leavemsgarea'></textarea>
                </DIV>
                <DIV>请输入右侧验证码:<INPUT tabIndex='2' id='verifycode' maxLength='4' size='16' name='verifycode' msg='附加码长度为4字节' min='4'><iframe height='40' id='ifrm' width='70' frameborder='0' scrolling='no' src='include/Image.aspx' ></iframe><span onclick='refreshImg()' style='cursor:hand'>刷 新</span><a name='nn1'></a></DIV>
                <DIV>
                  <INPUT tabIndex='3' type='submit' value='确 定' name='Submit'>
                  <INPUT tabIndex='4' type='reset' value=' 清 空 ' name='Submit'>");
                    // sellid carries the seller's user ID, which the Save handler compares with
                    // the visitor's cookie ID and stores as YX_SellUser.
                    TStr.Append("<input name='sellid' type='hidden' value='" + Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlQuote(Request["uin"]) + "'") + "' />");
                    TStr.Append("<input name='shopid' type='hidden' value='" + shopid + "' />");
                    // The Save handler takes the buyer ID from the cookie, not from this maiid
                    // field.
                    TStr.Append("<input name='maiid' type='hidden' value='" + Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"] + "' />");
                    TStr.Append(@"</DIV>
                    </FORM>");
                    return TStr.ToString();
                }
            }
        }
        catch
        {
            return "<p><p>---该店铺不能留言!---";
        }
        return "<p><p>---你还没有登录,留言请登陆!---";
        
    }
    /// <summary>
    /// 有用户发表的评论
    /// </summary>
    /// <returns></returns>
    private string Hope_ShopVoteContent()
    {        
        DrabeTra.DrabeTra_CMS bucms = new DrabeTra.DrabeTra_CMS();
        System.Text.StringBuilder TStr = new System.Text.StringBuilder();
        int uid=Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlQuote(Request["uin"]) + "'");
        DrabeTra.YX_sql.YX_ProceducreParameter[] P_ParameterOut = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        P_ParameterOut[0].L_dbtPType = System.Data.SqlDbType.Int;
        P_ParameterOut[0].L_iPSize = 4;
        P_ParameterOut[0].L_obPValue = uid;
        P_ParameterOut[0].L_pdDirection = System.Data.ParameterDirection.Input;
        P_ParameterOut[0].L_strPName = "@Uid";
        // ShowVote returns this seller's messages. Each one becomes two rows: the buyer's message,
        // then the shop owner's reply.
        System.Data.DataSet myDs = Exsql.YX_PROCEDURE_DataSet("ShowVote", P_ParameterOut);
        System.Data.DataTable DR = myDs.Tables[0];
        string username = "";
        for (int i = 0; i < DR.Rows.Count; i++)
        {
            System.Data.DataRow v_dr = DR.Rows[i];
            // A separate query per message looks up the buyer's name, which is HTML-encoded.
            username =HttpUtility.HtmlEncode(Exsql.YX_GetObj("select YX_User from YX_Userinfo where YX_Userid="+Convert.ToInt32(v_dr["YX_maiuser"])).ToString());
            
            // Message rows alternate styles: i=0 uses shopvote1 and i=1 uses shopvote2. Reply rows
            // always use shopvote2, and only even-numbered messages get a colon after the name.
            if ((i + 1) % 2 == 0)
            {
                TStr.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>"+username+":</td><td>" + HttpUtility.HtmlEncode(v_dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + v_dr["YX_votetiem"].ToString() + "]</td></tr>");
                TStr.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + HttpUtility.HtmlEncode(v_dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + v_dr["YX_voidhftime"].ToString() + "]</td></tr>");
            }
            else
            {
                TStr.Append("<tr class='shopvote1' height='25'><td width='15%' align=center>" + username + "</td><td>" + HttpUtility.HtmlEncode(v_dr["YX_votecontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + v_dr["YX_votetiem"].ToString() + "]</td></tr>");
                TStr.Append("<tr class='shopvote2' height='25'><td width='15%' align=center>店长回复：</td><td>" + HttpUtility.HtmlEncode(v_dr["YX_hfcontent"].ToString()) + "</td><td width='25%' class=fontvotedate>[" + v_dr["YX_voidhftime"].ToString() + "]</td></tr>");

            }
        }

        int startnum = 0;
        if (HttpContext.Current.Request.QueryString["startnum"] != null)
        {
            // A non-numeric startnum throws here; a missing one means 0.
            startnum = Convert.ToInt32(HttpContext.Current.Request.QueryString["startnum"].ToString());
        }
        //总数
        int shopid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlQuote(Request["uin"]) + "'");
        int allnum = Exsql.YX_Execint("select count(*) from YX_Vote where YX_SellUser="+shopid);
        // Pager1 gets the start offset, the seller's total message count and a page size of 6.
        TStr.Append("<tr><td colspan=3>" + bucms.Pager1(startnum, allnum, 6) + "</td></tr>");
        TStr.Insert(0, "<table width='100%' cellpadding='0' cellspacing='0'>");
        TStr.Insert(TStr.Length, "</table>");
        return TStr.ToString();        
    }
    /// <summary>
    ///获取收藏连接
    /// </summary>
    /// <returns></returns>   
    private string[] Hope_CollectionShopId()
    {
        string[] IdName= new string[2];
        int uid = Exsql.YX_Execint("select YX_UserID  from YX_userinfo where YX_user='" + SqlQuote(Request["uin"]) + "'");
        string SQLString = "select YX_ShopID,YX_ShopName from YX_Shop where YX_ShopUserID=" + uid + "";
        System.Data.SqlClient.SqlDataReader dr = Exsql.Re_dr(SQLString);
        try
        {
            // With no shop row both elements stay null, and callers index the array directly.
            if (dr.Read())
            {
                IdName[0] = dr[0].ToString();
                IdName[1] = dr[1].ToString();
            }
            return IdName;
        }
        catch { }
        finally { dr.Close(); }
        // Reached only after an exception, in which case the callers' indexing throws.
        return null;
    }
    /// <summary>
    /// 设置广告
    /// </summary>
    /// <returns></returns>
    public string Hope_AD()
    {
        System.Text.StringBuilder TStr = new System.Text.StringBuilder();
        int adtype = 0;//1,显示广告
        int ADtype = 0;
        // YX_ADType picks the banner style, and YX_ADdisplay must be 1 for any banner to appear.
        ADtype=Exsql.YX_Execint("select YX_ADType from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlQuote(Request["uin"]) + "' )");
        adtype = Exsql.YX_Execint("select YX_ADdisplay from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlQuote(Request["uin"]) + "' )");
        if (adtype == 1)
        {
            // Type 0 builds the standard banner from the shop name, Hope_ShopAd and Hope_ShopAd_B.
            // Type 1 inserts YX_BanerContent as stored. Any other type leaves the result empty.
            switch (ADtype)
            {
                //图文
                case 0:
                    TStr.Append("<DIV class=full id=shopBanner><TABLE id=shopHeadBG height=120 cellSpacing=0 cellPadding=0 width='100%'");
                    TStr.Append("align=center border=0>");
                    TStr.Append("<TBODY>");
                    TStr.Append("<TR >");
                    TStr.Append("<TD id=shopHeadBG1 width=240 height=118>&nbsp;</TD>");
                    TStr.Append("<TD id=shopHeadBG2 width=240>&nbsp;</TD>");
                    TStr.Append("<TD id=shopHeadBG3 width=240>&nbsp;</TD>");
                    TStr.Append("<TD id=shopHeadBG4>&nbsp;</TD></TR></TBODY></TABLE>");
                    TStr.Append("<DIV id=showHeadNote1>" + Hope_CollectionShopId()[1] + "</DIV>");
                    TStr.Append("<DIV id=showHeadNote2><SPAN ");
                    TStr.Append("id=showHeadNote4>" + Hope_ShopAd() + "</SPAN>&nbsp;&nbsp;&nbsp;<B ");
                    TStr.Append("id=showHeadNote3>" + Hope_ShopAd_B() + "</B></DIV></DIV>");
                    break;
                //自定义
                case 1:
                    string content =Exsql.YX_GetObj("select YX_BanerContent from YX_Shop where YX_ShopUserID=(select YX_UserId from YX_userinfo where YX_User='" + SqlQuote(Request["uin"]) + "' )").ToString();
                    TStr.Append(content);
                    break;
                default:
                    break;
            }
        }
        return TStr.ToString();
    }
    /// <summary>
    /// 判断哪个被高亮显示超链接
    /// </summary>
    /// <returns></returns>
    public string dislbclass()
    {
        string str = "";
        string order = "";
        string tj = "";
        // An empty value counts the same as a missing one.
        if (Request["order"] != null)
        {
            order = Request["order"].ToString();
        }
        if (Request["tj"] != null)
        {
            tj = Request["tj"].ToString();
        }
        // order takes priority over tj: ?order=price&tj=1 highlights Menu2, tj alone highlights
        // Menu3, and neither highlights Menu1.
        if (order != "")
        {
            str = "<script>document.getElementById('Menu2').className='shopHere';</script>";
        }
        else
        {
            if (tj != "")
            {
                str = "<script>document.getElementById('Menu3').className='shopHere';</script>";
            }
            else
            {
                str = "<script>document.getElementById('Menu1').className='shopHere';</script>";
            }
        }
        return str;
    }
    /// <summary>
    /// 店铺 评价显示
    /// </summary>
    /// <param name="uname"></param>
    /// <returns></returns>
    public  string Opinion(string uname)
    {
        // userid must be set before the js calls below, because js embeds it in every query.
        userid = DrabeTra.DrabeTra_fc.Checknumber(DrabeTra.SolsaLio_ExcUser.User_column("yx_userinfo", uname, "yx_userid", "yx_user").ToString());
        // With days 360, js counts all records with no date filter: type 2 feeds the seller rate
        // and type 1 the buyer rate.
        int GH_all = js(2, "", 360, 30);
        int MH_all = js(1, "", 360, 30);
        if (GH_all != 0)
        {
            // Integer percentage of 好评 (positive) ratings, for example 7 of 9 gives 700/9 = 77. A
            // total of 0 stays 0 and shows as 0%.
            GH_all = js(2, "好评", 360, 30) * 100 / GH_all;
        }
        if (MH_all != 0)
        {
            MH_all = js(1, "好评", 360, 30) * 100 / MH_all;
        }
        DrabeTra.DrabeTra_CMS b = new DrabeTra.DrabeTra_CMS();
        string str = "";
        string SQLString = "select yx_userid,yx_credit,yx_bcredit from yx_userinfo where yx_user='" + SqlQuote(uname) + "'";
        SqlDataReader dr = Exsql.Re_dr(SQLString);
        // If the user is not found, the method returns "" and no ratings are shown.
        if (dr.Read())
        {
            // Reassigned from the row, so userid holds the yx_userinfo ID after this call.
            userid = Convert.ToInt32(dr["yx_userid"]);
            str = "卖家信用：<a href=\"creditrate.aspx?userid=" +dr["yx_userid"].ToString()+ "\">" + b.credit(Convert.ToInt32(dr["yx_credit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" +dr["yx_userid"].ToString()+ "\">" + GH_all + "%</a></SPAN><br>买家信用：<a href=\"creditrate.aspx?userid=" +dr["yx_userid"].ToString()+ "\">" + b.credit(Convert.ToInt32(dr["yx_bcredit"])) + "</a>&nbsp;&nbsp;&nbsp;&nbsp;买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" +dr["yx_userid"].ToString()+ "\">" + MH_all + "%</a></SPAN> ";
        }
        dr.Close();
        return str;
    }
    /// <summary>
    /// 卖家信用
    /// </summary>
    /// <param name="usertype"></param>
    /// <param name="pjtype"></param>
    /// <param name="days"></param>
    /// <param name="xcdays"></param>
    /// <returns></returns>
    public int js(int usertype, string pjtype, int days,int xcdays)
    {
         string strf = "";
        int i =0;
        
        // days 7 counts records from the last 7 days, using getdate() minus a day count. days 360
        // counts all records.
        if (days == 7)
        {
            if (pjtype == "")
            {
                strf = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
            }
           else strf="select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "'";
        }
        else if (days == 360)
        {
            if (pjtype == "")
            {
                strf = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selluserid='" + userid + "'";
            }
            else strf = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selluserid='" + userid + "'";
        }
        else 
        {
            // Any other days value counts records within that window, minus the IDs with the same
            // type and pjtype in the last xcdays days.
            if (pjtype == "")
            {
                strf = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
            }
            else strf = "select count(*) from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + days + " and yx_selluserid='" + userid + "' and yx_id not in(select yx_id from yx_sell where yx_selltype='" + usertype + "' and yx_pjtype='" + pjtype + "' and yx_selldate>getdate()-" + xcdays + " and yx_selluserid='" + userid + "')";
        }
        // Opinion always passes 360, so only the all-time branch runs from this page. An example
        // is js(2, "好评", 360, 30) counting type '2' positive records for userid.
        i = Exsql.YX_Execint(strf);
        return i;
    }
}
