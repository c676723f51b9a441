#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    public partial class Vipuser_Vipuseryz : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        protected global::VipUser_Top_vip top_vip1;

        #line default
        #line hidden
        
        protected global::System.Web.UI.WebControls.TextBox sName;
        
        protected global::System.Web.UI.WebControls.FileUpload photo;
        
        protected global::System.Web.UI.WebControls.Button Button1;
        
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        protected global::System.Web.UI.WebControls.Panel Panel2;

        #line default
        #line hidden
        
        protected global::VipUser_Foot_vip Foot_vip1;
        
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

        private System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
        private int userid = 0;

        public int user_id
        {
            get
            {
                if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
                {
                    userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
                }
                return userid;
            }
        }

        #region Page_Load 页面Load事件
        protected void Page_Load(object sender, EventArgs e)
        {
            //用户未登录
            if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../default.aspx");
                Response.End();
            }
            if (DrabeTra.YX_Save.shopkd(user_id,true) == 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("你已经是认证会员");
                Response.End();
            }
            DrabeTra.YX_sql sql = new DrabeTra.YX_sql();
            string sSql;
            string username;
           

            sSql = "select yx_usertname from yx_userinfo where yx_userid=" + user_id + "";
            username = sql.YX_GetObj(sSql).ToString();
            sName.Text = username;
            sql.Close();
        }
        #endregion

        #region Button1_Click 提交按钮事件
        protected void Button1_Click(object sender, EventArgs e)
        {
            DrabeTra.YX_sql tlj = new DrabeTra.YX_sql();
            //上传名片图片
            string companyPic = "";
            if (photo.FileName != null && photo.FileName != "")
            {
                UploadFilePic CompanyPic = new UploadFilePic();
                CompanyPic._dirUrl = @"\YX_UpFile\Usercard\";
                CompanyPic._weburl = "YX_UpFile/Usercard/";
                CompanyPic._PicType = "jpeg|jpg|bmp|gif";
                CompanyPic.FileLength = 300;
                CompanyPic.UploadPic(photo);
                companyPic = CompanyPic._NewFileName;
            }
            checksfz(DrabeTra.DrabeTra_fc.newstr(Request["sIdentityCardNum"].ToString()));//检查身份证是否被绑定
            string strSave = "update yx_userinfo set"
                         + " yx_userTname='" + DrabeTra.DrabeTra_fc.newstr(Request["sName"].ToString()) + "'"
                         + ",YX_user_icd='" + DrabeTra.DrabeTra_fc.newstr(Request["cIdentitycardType"].ToString()) + "'"
                         + ",yx_sfzpic='" + DrabeTra.DrabeTra_fc.newstr(companyPic.ToString()) + "'"
                         + ",YX_Authentication=2" //审核状态改为等待审核
                         + ",YX_Mobel='" + DrabeTra.DrabeTra_fc.newstr(Request["Telephone"].ToString()) + "'"
                         + ",yx_useraddr='" + DrabeTra.DrabeTra_fc.newstr(Request["Address"].ToString()) + "'"
                         + ",yx_sfz='" + DrabeTra.DrabeTra_fc.newstr(Request["sIdentityCardNum"].ToString()) + "'"
                         + " where yx_userid=" + user_id + "";
            try
            {
                tlj.YX_ExecSql(strSave);
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            catch (Exception)
            {
                Response.Write("用户认证信息时出错！<br>");
            }
            tlj.Close();
        }
        #endregion

        #region Tdk Public SetUrl() 设置当前页面TKD
        public string SetUrl()
        {
            DrabeTra.SolsaLio_DB sql = new DrabeTra.SolsaLio_DB();
            string strXML = sql.System_Title();
            return strXML;
        }
        #endregion

        /// <summary>
        /// 检查是否绑定身份证 
        /// </summary>
        public void checksfz(string sfz)
        {
            
            DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
            int shuiji;
            shuiji = Exsql.YX_Execint("select * from yx_userinfo where yx_sfz='" + sfz + "' and yx_userid<>" + user_id + "");
            if (shuiji != 0)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("此身份证已被使用,请填写正确的的身份证!");
                Response.End();
            }
        }
    }
}
