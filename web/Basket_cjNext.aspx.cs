using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;



public partial class Basket_cjNext : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    private int yx_id =0;
    private int news =0;
    private int checkd= 0;
    private int yx_yhdyf=0;
    private int yhfs= 0;
    private string yx_userproname = "";
    private string yx_userprotel = "";
    private string yx_userproaddress = "";
    private string yx_userpropost = "";
    private string yhjg = "";
    private string yx_userpromoble = "";
    private int userid = 0;
    private int dz=0;
    private int dl=0;
    private double price=0;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "../index.html");
            Response.End();
        }
        else 
        {
            userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        if (!IsPostBack)
        {
            string debug_sql = "";
            if (Request["yx_id"] != null && Request["yx_id"] != "")
            {
                yx_id = Convert.ToInt32(Request["yx_id"]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            
            if (Request["news"] != null && Request["news"] != "")
            {
                news = Convert.ToInt32(Request["news"]);
            }
            if (Request["dz"] != null && Request["dz"] != "")
            {
                dz = Convert.ToInt32(Request["dz"]);
            }
            if (Request["dl"] != null && Request["dl"] != "")
            {
                dl = Convert.ToInt32(Request["dl"]);
            }
            double dwPrice = 0;
            double dq_price = 0;
            if (dl == 1)
            {
                if (Request["dwPrice"] != null)
                {
                    dwPrice = Convert.ToDouble(Request["dwPrice"]);
                }
                dq_price = Convert.ToDouble(Request["dq_price"]);

                if (dq_price > dwPrice)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("你设置的代理价小于了当前的价格!");
                    Response.End();
                }
                else 
                {
                    dq_price = dwPrice;
                }
            }
            else 
            {
                dq_price = Convert.ToDouble(Request["dq_price"]);
            }
            checkd = Convert.ToInt32(Request["checkd"]);
            if (news != 1)
            {
                if (Request["yx_userproname"] != null && Request["yx_userproname"] != "")
                {
                    yx_userproname = Request["yx_userproname"].ToString();
                }
                if (Request["yx_userprotel"] != null && Request["yx_userprotel"] != "")
                {
                    yx_userprotel = Request["yx_userprotel"].ToString();
                }
                if (Request["yx_userproaddress"] != null && Request["yx_userproaddress"] != "")
                {
                    yx_userproaddress = Request["yx_userproaddress"].ToString();
                }
                if (Request["yx_userpropost"] != null && Request["yx_userpropost"] != "")
                {
                    yx_userpropost = Request["yx_userpropost"].ToString();
                }
                if (Request["yx_userpromoble"] != null && Request["yx_userpromoble"] != "")
                {
                    yx_userpromoble = Request["yx_userpromoble"].ToString();
                }
                
                if(checkd == 1)
                {
                    string cc = "select count(yx_id) from yx_promanger where yx_userid="+userid+"";
                    
                    int kl = Exsql.YX_Execint(cc);
                    if(kl<10)
                    {
                    cc = "insert into yx_promanger(yx_userid,yx_userproname,yx_userprotel,yx_userproaddress,yx_userpropost,yx_userpromoble) values('" + userid + "','" + yx_userproname.Replace("'", "''") + "','" + yx_userprotel.Replace("'", "''") + "','" + yx_userproaddress.Replace("'", "''") + "','" + yx_userpropost.Replace("'", "''") + "','" + yx_userpromoble.Replace("'", "''") + "')";
                    Exsql.YX_ExecSql(cc);
                    }
                }
            }
            else
            {
                string cc = "select * from yx_promanger where yx_id="+dz+" and yx_userid="+userid+"";
                
                SqlDataReader ccd = Exsql.Re_dr(cc);
                if (ccd.Read())
                {
                    yx_userproname = ccd["yx_userproname"].ToString();
                    yx_userprotel = ccd["yx_userprotel"].ToString();
                    yx_userproaddress = ccd["yx_userproaddress"].ToString();
                    yx_userpropost = ccd["yx_userpropost"].ToString();
                    yx_userpromoble = ccd["yx_userpromoble"].ToString();
                }
                ccd.Close();
                ccd.Dispose();
            }
            Exsql.Close();
            Exsql.Open();
            yx_yhdyf =Convert.ToInt32(Request["yx_yhdyf"]);
            if (yx_yhdyf == 2)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
                Exsql.Close();
                Exsql.Open(); 
            }
            else
            {
                yhjg ="0";
            }
            string getname = "";
            int getid = 0;
            DateTime addday = DateTime.Now;
            DateTime endday = DateTime.Now;
            string sql_getname = "select yx_productname,yx_userid,yx_addtime,yx_proyxq from yx_product where yx_veri=1 and yx_id=" + yx_id + "";
            SqlDataReader dr_gn = Exsql.Re_dr(sql_getname);
            if (dr_gn.Read())
            {
                getname = dr_gn[0].ToString();
                getid = Convert.ToInt32(dr_gn[1]);
                addday =Convert.ToDateTime(dr_gn["yx_addtime"]);
                endday = addday.AddDays(Convert.ToInt32(dr_gn["yx_proyxq"]));
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            dr_gn.Close();
            dr_gn.Dispose();
            Exsql.Close();
            Exsql.Open();
            string ordername = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.TimeOfDay.Hours.ToString() + System.DateTime.Now.TimeOfDay.Minutes.ToString() + System.DateTime.Now.TimeOfDay.Milliseconds.ToString();
            debug_sql = "insert into YX_paipai (yx_orderformid,yx_proid,yx_proname,yx_userid,yx_reuserid,yx_reusercj,yx_sumcount,yx_orderstart,yx_adddate,YX_RGoodsUser,yx_userpromoble,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_DGoodsType,YX_DGoodsPrice,YX_EndDate) values ";
            debug_sql += " (@yx_orderformid,@yx_proid,@yx_proname,@yx_userid,@yx_reuserid,@yx_reusercj,@yx_sumcount,@yx_orderstart,@yx_adddate,@YX_RGoodsUser,@yx_userpromoble,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_DGoodsType,@YX_DGoodsPrice,@YX_EndDate)";
            SqlCommand cmd = new SqlCommand(debug_sql, Exsql.con);
            cmd.Parameters.Add(new SqlParameter("@yx_orderformid", SqlDbType.VarChar, 200));
            cmd.Parameters["@yx_orderformid"].Value = ordername;
            cmd.Parameters.Add(new SqlParameter("@yx_proid", SqlDbType.Int));
            cmd.Parameters["@yx_proid"].Value = yx_id;
            cmd.Parameters.Add(new SqlParameter("@yx_proname", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_proname"].Value = getname;
            cmd.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));
            cmd.Parameters["@yx_userid"].Value = getid;
            cmd.Parameters.Add(new SqlParameter("@yx_reuserid", SqlDbType.Int));
            cmd.Parameters["@yx_reuserid"].Value = userid;
            cmd.Parameters.Add(new SqlParameter("@yx_reusercj", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_reusercj"].Value = dq_price;
            cmd.Parameters.Add(new SqlParameter("@yx_sumcount", SqlDbType.Int));
            cmd.Parameters["@yx_sumcount"].Value =1;
            cmd.Parameters.Add(new SqlParameter("@yx_orderstart", SqlDbType.Int));
            cmd.Parameters["@yx_orderstart"].Value = 1;
            cmd.Parameters.Add(new SqlParameter("@yx_adddate",SqlDbType.DateTime));
            cmd.Parameters["@yx_adddate"].Value = System.DateTime.Now;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsUser",SqlDbType.VarChar,50));
            cmd.Parameters["@YX_RGoodsUser"].Value = yx_userproname;
            cmd.Parameters.Add(new SqlParameter("@yx_userpromoble", SqlDbType.VarChar, 50));
            cmd.Parameters["@yx_userpromoble"].Value = yx_userpromoble;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsTel",SqlDbType.VarChar,50));
            cmd.Parameters["@YX_RGoodsTel"].Value =yx_userprotel;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsAddr",SqlDbType.VarChar,50));
            cmd.Parameters["@YX_RGoodsAddr"].Value = yx_userproaddress;
            cmd.Parameters.Add(new SqlParameter("@YX_RGoodsCode",SqlDbType.VarChar,50));
            cmd.Parameters["@YX_RGoodsCode"].Value = yx_userpropost;
            cmd.Parameters.Add(new SqlParameter("@YX_DGoodsType",SqlDbType.VarChar,50));
            cmd.Parameters["@YX_DGoodsType"].Value =yx_yhdyf;
            cmd.Parameters.Add(new SqlParameter("@YX_DGoodsPrice",SqlDbType.Float));
            cmd.Parameters["@YX_DGoodsPrice"].Value = Convert.ToDouble(yhjg);
            cmd.Parameters.Add(new SqlParameter("@YX_EndDate", SqlDbType.DateTime));
            cmd.Parameters["@YX_EndDate"].Value = endday;
            try
            {
                cmd.ExecuteNonQuery();
                
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                Exsql.Close();
            }
            cmd.Dispose();
            DrabeTra.DrabeTra_fc.Show_Msg("出价成功!", "ShowProduct.aspx?YX_MID=" + yx_id + "");

        }
    }
    public string returnyf(int yx_id,int yhfs)
    {
        string sql = "select top 1 yx_py,yx_kd from yx_product where yx_id=" + yx_id + "";
    
        SqlDataReader dr = Exsql.Re_dr(sql);
        string yf="";
        if (dr.Read())
        {
            if(yhfs == 1)
            {
                yf = dr[0].ToString();
            }
            else
            {
                yf = dr[1].ToString();
            }
        }
        return yf;
    }
}
