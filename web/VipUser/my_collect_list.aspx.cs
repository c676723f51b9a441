/*
 * Lists the signed-in member's saved collection entries from YX_Collection, or deletes one of
 * them. Page_Load reads the action, yx_id and iDepotType request values. A delete runs first and
 * ends in a message that carries iDepotType back to this page. Otherwise one of two panels is
 * shown, each bound to its own grid and pager. Both list methods filter by top_vip1._username and
 * YX_Typeclass, and each closes the shared Exc_sql helper when it is done.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class VipUser_my_collect_list : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        protected global::VipUser_Top_vip top_vip1;
        
        protected global::VipUser_Left_vip left_vip2;
        
        protected global::System.Web.UI.WebControls.DataGrid dg1;
        
        protected global::Standny.WebControls.WebPager WebPager1;
        
        protected global::System.Web.UI.WebControls.Panel p1;
        
        protected global::System.Web.UI.WebControls.DataGrid dg2;
        
        protected global::Standny.WebControls.WebPager WebPager2;
        
        protected global::System.Web.UI.WebControls.Panel p2;
        
        protected global::VipUser_Foot_vip foot_vip3;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm formsp;
        
        /// <summary>
        /// The cast throws InvalidCastException if the request's profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line default
        #line hidden
        
        /// <summary>
        /// One helper instance serves the delete, both list methods and GetUserId; the list methods
        /// close it in their finally blocks.
        /// </summary>
        DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // This defaults to 0, so a missing iDepotType selects the first list; skin() defaults
            // to 1 instead, and both of those values mark the first tab.
            int iDepotType = 0;
            string sAction = "";
            sAction = Request["action"];
            int id = 0;
            // The test uses "yx_id" while the read uses "yx_Id". Request's collections ignore key
            // case, so both reach the same value. Convert.ToInt32 throws on non-numeric text, and
            // nothing here catches it.
            if (!(Request["yx_id"] == null || Request["yx_id"] == "") )//删除
            {
                id=Convert.ToInt32(Request["yx_Id"]);
            }
            if(!(Request["iDepotType"]==null || Request["iDepotType"]==""))
            {
                iDepotType=Convert.ToInt32(Request["iDepotType"]);
            }
            // If yx_id is absent, id stays 0. The WHERE clause also limits the delete to rows
            // whose YX_colluser is the current member.
            if(sAction=="del")
            {
                string strSql = "delete from YX_Collection where yx_id="
                 + id + " and YX_colluser='"+top_vip1._username+"' ";
                 Exc_sql.YX_ExecSql(strSql);
                 // iDepotType is passed on in the return address so the member lands back on the
                 // same list.
                 DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "my_collect_list.aspx?iDepotType="+iDepotType);
            }
            else
            {
                // Only the value 2 picks the second list. The values 0 and 1, and any other
                // number, show p1 and dg1.
                if(iDepotType==2)
                {
                    p2.Visible=true;
                    manage_bandshop();
                }
                else
                {
                    p1.Visible=true;
                    manage_band();
                }
            }
        }
        


        private void manage_band()
        {
            try
            {
                string sTitle = "";
                string sPath = "";
                string sTable = "";
                string fldName = "";
                int iPageSize = 1;
                string SelSql = "";
                // The test looks at the query string, but the read uses Request[]. Request[]
                // checks the query string first, so when the test passes it returns that same
                // value.
                if (!(Request.QueryString["sTitle"] == null || Request.QueryString["sTitle"] == ""))
                {
                    sTitle = Server.UrlDecode(Request["sTitle"].ToString());
                }
                sPath = "";
                sTable = "YX_Collection";
                fldName = "*";
                iPageSize =1;
                // The first list holds rows with YX_Typeclass 0.
                SelSql = "YX_colluser='" + top_vip1._username + "' and  YX_Typeclass=0";
                if (sTitle != "")
                {
                    // Single quotes are doubled so the title stays inside the SQL literal; for
                    // example, O'Neil becomes O''Neil inside the '%...%' pattern.
                    SelSql = SelSql + " and YX_Collname like '%" + sTitle.Replace("'", "''") + "%'";
                }
                sPath = "YX_CollTime";
                iPageSize = 1;
           
                // YX_CollTime goes into two argument positions. The page size that reaches
                // Pager.Paging is WebPager1.PageSize, together with its current index; the local
                // iPageSize of 1 is passed separately.
                Pager.Paging(this.dg1, this.WebPager1, sTable, sPath, iPageSize, sPath, SelSql, WebPager1.PageSize, WebPager1.CurrentPageIndex, fldName);//列数组

            }
            catch (Exception MyErr)
            {

                // The error text is written into the response and not rethrown, so the rest of the
                // page still renders.
                Response.Write(MyErr.Message);
            }
            finally
            {
 
                Exc_sql.Close();
            }
        }

        private void manage_bandshop()
        {
            try
            {
                string sTitle = "";
                string sPath = "";
                string sTable = "";
                string fldName = "";
                int iPageSize = 1;
                string SelSql = "";
                if (!(Request.QueryString["sTitle"] == null || Request.QueryString["sTitle"] == ""))
                {
                    sTitle = Server.UrlDecode(Request["sTitle"].ToString());
                }
                sPath = "";
                sTable = "YX_Collection";
                fldName = "*";
                iPageSize =1;
                // The second list holds rows with YX_Typeclass 1; otherwise the steps match
                // manage_band, using dg2 and WebPager2.
                SelSql = "YX_colluser='" + top_vip1._username + "' and  YX_Typeclass=1";
                if (sTitle != "")
                {
                    SelSql = SelSql + " and YX_Collname like '%" + sTitle.Replace("'", "''") + "%'";
                }
                sPath = "YX_CollTime";
                iPageSize = 1;
                
                Pager.Paging(this.dg2, this.WebPager2, sTable, sPath, iPageSize, sPath, SelSql, WebPager2.PageSize, WebPager2.CurrentPageIndex, fldName);//列数组

            }
            catch (Exception MyErr)
            {
                Response.Write(MyErr.Message);

            }
            finally
            {
                Exc_sql.Close();
            }
        }
        /// <summary>
        /// Returns a script that swaps class names on top1/top2 and LinkButton3/LinkButton4 to mark
        /// the active tab. Any iDepotType other than 1 or 2 returns an empty string, and a
        /// non-numeric value throws in Convert.ToInt32.
        /// </summary>
        public string skin()
        {
            int iDepotType=1;
            string str="";
            if(!(Request["iDepotType"]==null || Request["iDepotType"]==""))
            {
               iDepotType=Convert.ToInt32(Request["iDepotType"]);
            }
            if(iDepotType==1)
            {
                str="<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";
            }
            else if(iDepotType==2)
            {
                str="<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';</script>";
            }
            return str;
        }

        protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
        {
            // The new index is stored before the list method runs, because the paging call reads
            // CurrentPageIndex to pick which rows to fetch.
            WebPager1.CurrentPageIndex = e.NewPageIndex;
            manage_band();
        }
        protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
        {
            WebPager2.CurrentPageIndex = e.NewPageIndex;
            manage_bandshop();
        }
        public string GetUserId(int id)
        {
            // The inner query maps a shop id to its owner's YX_ShopUserID, and the outer query
            // turns that into the YX_User name from YX_Userinfo.
            string userid = Exc_sql.YX_GetObj("select YX_User from YX_Userinfo where YX_UserID=(select YX_ShopUserID from YX_shop where YX_ShopId=" + id + ")").ToString();
            return userid;
        }
        #region Tdk Public SetUrl() 设置当前页面TKD
        public string SetUrl()
        {
            // Returns the string from System_Title unchanged.
            DrabeTra.SolsaLio_DB sql = new DrabeTra.SolsaLio_DB();
            string strXML = sql.System_Title();
            return strXML;
        }
        #endregion

    }
}
