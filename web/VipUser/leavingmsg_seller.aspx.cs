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
    
    
    public partial class VipUser_leavingmsg_seller : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::VipUser_Top_vip top_vip1;
        
        protected global::VipUser_Left_vip left_vip2;
        
        protected global::System.Web.UI.WebControls.LinkButton LinkButton3;
        
        protected global::System.Web.UI.WebControls.LinkButton LinkButton5;
        
        protected global::System.Web.UI.WebControls.LinkButton LinkButton4;
        
        protected global::System.Web.UI.WebControls.DataGrid DataGrid1;
        
        protected global::Standny.WebControls.WebPager WebPager1;
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        protected global::System.Web.UI.WebControls.DataGrid DataGrid2;
        
        protected global::Standny.WebControls.WebPager WebPager2;
        
        protected global::System.Web.UI.WebControls.Panel Panel2;
        
        protected global::System.Web.UI.WebControls.DataGrid DataGrid3;
        
        protected global::Standny.WebControls.WebPager WebPager3;
        
        protected global::System.Web.UI.WebControls.Panel Panel3;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected global::VipUser_Foot_vip foot_vip3;
        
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
        
        public string str="";

        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!IsPostBack)
            {
                string sSql = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1";//卖家的留言表
                string sSql1 = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1"; ;

                string sSql2 = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=0";
                DrabeTra.YX_sql sql = new DrabeTra.YX_sql();
                Pager.Paging(this.DataGrid1, this.WebPager1, "YX_Viewvote", "yx_id", 0, "yx_id", sSql, WebPager1.PageSize, WebPager1.CurrentPageIndex, "");
                Pager.Paging(this.DataGrid3, this.WebPager3, "YX_ViewBuyvote", "yx_id", 0, "yx_id", sSql1, WebPager3.PageSize, WebPager3.CurrentPageIndex, "");
                Pager.Paging(this.DataGrid2, this.WebPager2, "YX_viewshopvote", "yx_id", 0, "yx_id", sSql2, WebPager2.PageSize, WebPager2.CurrentPageIndex, "");
                sql.Close();
                


            }
          
       
        }



        

    
        protected void DataGrid1_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {

            DrabeTra.YX_sql sql = new DrabeTra.YX_sql();
            string sSql = "delete from yx_vote where yx_id='" + DataGrid1.DataKeys[e.Item.ItemIndex].ToString() + "'";
             sql.YX_ExecSql(sSql);
            string sSql1 = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1";//卖家的留言表
            string sSql2 = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1"; ;
            string sSql3 = " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=0";
            Pager.Paging(this.DataGrid1, this.WebPager1, "YX_Viewvote", "yx_id", 0, "yx_id", sSql1, WebPager1.PageSize, WebPager1.CurrentPageIndex, "");
            Pager.Paging(this.DataGrid3, this.WebPager3, "YX_ViewBuyvote", "yx_id", 0, "yx_id", sSql2, WebPager3.PageSize, WebPager3.CurrentPageIndex, "");
            Pager.Paging(this.DataGrid2, this.WebPager2, "YX_viewshopvote", "yx_id", 0, "yx_id", sSql3, WebPager2.PageSize, WebPager2.CurrentPageIndex, "");
            sql.Close();
            
        }

        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
            Panel3.Visible = false;
            str = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('top3').className='menuWill';document.getElementById('sellLink15').className='s';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';document.getElementById('LinkButton5').className='toptitle';</script>";
        }
        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            Panel1.Visible = false;
            Panel2.Visible = true;
            Panel3.Visible = false;
            str = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('top3').className='menuWill';document.getElementById('sellLink14').className='s';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';document.getElementById('LinkButton5').className='toptitle';</script>";
        }
        protected void LinkButton5_Click(object sender, EventArgs e)
        {
            Panel1.Visible = false;
            Panel2.Visible = false;
            Panel3.Visible = true;
            str = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuWill';document.getElementById('top3').className='menuHere';document.getElementById('sellLink15').className='s';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitle';document.getElementById('LinkButton5').className='toptitlehover';</script>";
        }

        protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
        {
            WebPager1.CurrentPageIndex = e.NewPageIndex;
            Pager.Paging(this.DataGrid1, this.WebPager1, "YX_Viewvote", "yx_id", 0, "yx_id", " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1", WebPager1.PageSize, WebPager1.CurrentPageIndex, "");
        }
        protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
        {
            WebPager2.CurrentPageIndex = e.NewPageIndex;
            Pager.Paging(this.DataGrid2, this.WebPager2, "YX_viewshopvote", "yx_id", 0, "yx_id", " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=0", WebPager2.PageSize, WebPager2.CurrentPageIndex, "");
        }
        protected void WebPager3_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
        {
            WebPager3.CurrentPageIndex = e.NewPageIndex;
            Pager.Paging(this.DataGrid3, this.WebPager3, "YX_ViewBuyvote", "yx_id", 0, "yx_id", " yx_selluser=" + top_vip1.user_id + " and yx_voidtype=1", WebPager3.PageSize, WebPager3.CurrentPageIndex, "");
        }

        public string skin()
        {
            if (str == "")
            {
                str = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('top3').className='menuWill';document.getElementById('sellLink15').className='s';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';document.getElementById('LinkButton5').className='toptitle';</script>";
            }
            return str;
        }

        public string diszt(string content)
        {
            string strXML="";
            if(content==null || content=="")
            {
                strXML="等我回复";
            }
            else
            {
                strXML="我已回复";
            }
            return strXML;
        }

        #region Tdk Public SetUrl() 设置当前页面TKD
        public string SetUrl()
        {
            DrabeTra.SolsaLio_DB sql = new DrabeTra.SolsaLio_DB();
            string strXML = sql.System_Title();
            return strXML;
        }
        #endregion
    }
}
