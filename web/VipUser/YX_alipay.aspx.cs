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
    
    
    public partial class YX_alipay : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::VipUser_Top_vip top_vip1;
        
        protected global::VipUser_Left_vip left_vip2;
        
        protected global::System.Web.UI.WebControls.TextBox TextBox7;
        
        protected global::System.Web.UI.WebControls.TextBox Text_key;
        
        protected global::System.Web.UI.WebControls.TextBox Text_partner;

        #line default
        #line hidden
        
        protected global::System.Web.UI.WebControls.TextBox TextBox1;
        
        protected global::System.Web.UI.WebControls.TextBox TextBox2;
        
        protected global::System.Web.UI.WebControls.TextBox TextBox3;
        
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        
        protected global::System.Web.UI.WebControls.Button Button1;
        
        protected global::System.Web.UI.WebControls.Panel Panel2;
        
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

        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                try
                {
                    #region MyRegion
                    Exsql.Open();
                    string sSql = "";
                    sSql = "select * from YX_Onlinepayment where  YX_userid=" + top_vip1.user_id + "";
                    System.Data.SqlClient.SqlDataReader dr = Exsql.Re_dr(sSql);
                    if (dr.Read())
                    {
                        TextBox7.Text = dr["YX_AdiUser"].ToString();
                        int iHankOk = Convert.ToInt16(dr["YX_HankOk"]);
                        Text_key.Text = dr["YX_HankUser"].ToString();
                        Text_partner.Text = dr["YX_HankXX"].ToString();
                        TextBox1.Text = dr["YX_CaiFuTongUser"].ToString();
                        TextBox2.Text = dr["YX_CaiFuTongKey"].ToString();
                        TextBox3.Text = dr["YX_CaiFuTongZH"].ToString();
                        if (iHankOk == 1)
                        {
                            CheckBox1.Checked = true;
                        }
                        else
                        {
                            CheckBox1.Checked = false;
                        }
                    }
                    dr.Close();
                    #endregion
                }
                catch (Exception)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("连接出错");
                }
                finally
                {
                    Exsql.Close();
                    Exsql.Dispose();
                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            int iHankOk = 0;
            if (CheckBox1.Checked == true) { iHankOk = 1; } else { iHankOk = 0; }
            string alipayAccount = DrabeTra.DrabeTra_fc.newstr(TextBox7.Text);
            string alipayKey = DrabeTra.DrabeTra_fc.newstr(Text_key.Text);
            string alipayPartner = DrabeTra.DrabeTra_fc.newstr(Text_partner.Text);
            string tenpayMerchant = DrabeTra.DrabeTra_fc.newstr(TextBox1.Text);
            string tenpayKey = DrabeTra.DrabeTra_fc.newstr(TextBox2.Text);
            string tenpayQQ = DrabeTra.DrabeTra_fc.newstr(TextBox3.Text);
            if (alipayKey != "" && alipayKey != null)
            {
                if (alipayPartner == "" || alipayPartner == null)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("提现设置不完整");
                }
            }
            if (alipayPartner != "" && alipayPartner != null)
            {
                if (alipayKey == "" || alipayKey == null)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("提现设置不完整");
                }
            }
            if (tenpayKey != "" && tenpayKey != null)
            {
                if (tenpayMerchant == "" || tenpayMerchant == null)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("提现设置不完整");
                }
            }
            Exsql.Open();
            string sSql1 = "";
            int aa = Exsql.YX_Execint("select count(*) from YX_Onlinepayment where  yx_hankname='支付宝'and yx_userid=" + top_vip1.user_id + "");
            if (aa > 0)
            {
                sSql1 = "Update YX_Onlinepayment set YX_AdiUser='" + alipayAccount + "',YX_HankOk=" + iHankOk + ",YX_HankUser='" + alipayKey + "',YX_HankXX='" + alipayPartner + "',YX_CaiFuTongUser='" + tenpayMerchant + "',YX_CaiFuTongKey='" + tenpayKey + "', YX_CaiFuTongZH='" + tenpayQQ + "' where yx_hankname='支付宝' and yx_userid=" + top_vip1.user_id + "";
            }
            else
            {
               sSql1 = "insert into  YX_Onlinepayment(yx_hankname,YX_HankOk,YX_AdiUser,YX_HankUser,YX_HankXX,YX_userid,YX_CaiFuTongUser,YX_CaiFuTongKey,YX_CaiFuTongZH)"
                + "  values('支付宝'"
                + "," + iHankOk + ""
                + "" + ",'" + alipayAccount + "'"
                + ",'" + alipayKey + "'"
                + "" + ",'" + alipayPartner + "'"
                + "" + "," + top_vip1.user_id + ""
                + ",'" + tenpayMerchant + "','" + tenpayKey + "','" + tenpayQQ + "')";
            
            }
            Exsql.YX_ExecSql(sSql1);
            Exsql.Close();
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "yx_alipay.aspx");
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
