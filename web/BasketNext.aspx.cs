using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
public class BasketNext : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    int yx_id = 0;
    int dwNum = 0;
    int Pnothide = 0;
    int news = 0;
    int checkd = 0;
    int yx_yhdyf = 0;
    int yhfs = 0;
    string BuyerNoteInfo = "";

    string yx_userproname = "";
    string yx_userprotel = "";
    string yx_userproaddress = "";
    string yx_userpropost = "";
    string yhjg = "";
    string yx_userpromoble = "";
    int userid = 0;
    int dz = 0;//常用地址
    protected void Page_Load(object sender, System.EventArgs e)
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
            string sql="";
            string ordersql = DateTime.Now.Year.ToString()+DateTime.Now.Month.ToString()+DateTime.Now.Day.ToString()+DateTime.Now.TimeOfDay.Hours.ToString()+DateTime.Now.TimeOfDay.Minutes.ToString()+DateTime.Now.TimeOfDay.Milliseconds.ToString();//表达式扩展时间属性


            if (Request["yx_id"] != null && Request["yx_id"] != "")
            {
                yx_id = Convert.ToInt32(Request["yx_id"]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            if (Request["dwnum"] != null && Request["dwnum"] != "")
            {
                dwNum = Convert.ToInt32(Request["dwNum"]);
                if (dwNum <= 0)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("请输入正确的数量");
                    Response.End();
                }
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请输入正确的数量");
                Response.End();
            }


            if (Request["Pnothide"] != null && Request["Pnothide"] != "")
            {
                Pnothide = Convert.ToInt32(Request["Pnothide"]);
            }
            if (Request["news"] != null && Request["news"] != "")
            {
                news = Convert.ToInt32(Request["news"]);
            }
            if (Request["dz"] != null && Request["dz"] != "")
            {
                dz = Convert.ToInt32(Request["dz"]);
            }


            checkd = Convert.ToInt32(Request["checkd"]);
            if (Request["BuyerNoteInfo"] != null && Request["BuyerNoteInfo"] != "")
            {
                BuyerNoteInfo = Request["BuyerNoteInfo"].ToString();
            }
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
                if (checkd == 1)
                {
                    sql = "select count(yx_id) from yx_promanger where yx_userid=" + userid + "";
                    int hang;
                    hang = Exsql.YX_Execint(sql);
                    if (hang < 10)
                    {
                        sql = "insert into yx_promanger(yx_userid,yx_userproname,yx_userprotel,yx_userproaddress,yx_userpropost,yx_userpromoble) values(@yx_userid,@yx_userproname,@yx_userprotel,@yx_userproaddress,@yx_userpropost,@yx_userpromoble)";
                        Exsql.Close();
                        Exsql.Open();
                        SqlCommand address = new SqlCommand(sql, Exsql.con);
                        address.Parameters.AddWithValue("@yx_userid", userid);
                        address.Parameters.AddWithValue("@yx_userproname", yx_userproname);
                        address.Parameters.AddWithValue("@yx_userprotel", yx_userprotel);
                        address.Parameters.AddWithValue("@yx_userproaddress", yx_userproaddress);
                        address.Parameters.AddWithValue("@yx_userpropost", yx_userpropost);
                        address.Parameters.AddWithValue("@yx_userpromoble", yx_userpromoble);
                        address.ExecuteNonQuery();
                        address.Dispose();
                    }
                }
            }
            else
            {
                sql = "select * from yx_promanger where yx_id="+dz+" and yx_userid=" + userid + "";
                SqlDataReader drAddr;
                drAddr=Exsql.Re_dr(sql);
                if (drAddr.Read())
                {
                    yx_userproname = drAddr["yx_userproname"].ToString();
                    yx_userprotel = drAddr["yx_userprotel"].ToString();
                    yx_userproaddress = drAddr["yx_userproaddress"].ToString();
                    yx_userpropost = drAddr["yx_userpropost"].ToString();
                    yx_userpromoble = drAddr["yx_userpromoble"].ToString();
                }
                drAddr.Close();
                drAddr.Dispose();
                Exsql.Close();
                Exsql.Open();
            }
            yx_yhdyf = Convert.ToInt32(Request["yx_yhdyf"]);//买家使用的运费方式
            if (yx_yhdyf == 2)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
            }
            if (yx_yhdyf == 1)
            {
                yhjg = "0";//免运费
            }
            if (yx_yhdyf == 3)
            {
                yhfs = Convert.ToInt32(Request["yhfs"]);
                yhjg = returnyf(yx_id, yhfs);
            }

            checkkcnum(yx_id, dwNum);//检测是否有库存


            string wupinname = "";
            int wupinuserid = 0;
            double wupinprice = 0;

            sql = "select yx_productname,yx_userid,yx_proprice from yx_product where yx_veri=1 and yx_id="+yx_id+"";
            SqlDataReader product;
            product = Exsql.Re_dr(sql);
            if (product.Read())
            {
                wupinname = product[0].ToString();
                wupinuserid = Convert.ToInt32(product[1]);
                wupinprice = Convert.ToDouble(product[2]);
            }
            else
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误!", "~/index.html");
                Response.End();
            }
            product.Close();
            product.Dispose();
            Exsql.Close();
            Exsql.Open();


            wupinprice = wupinprice * dwNum;
            sql = "insert into YX_OrderForm (YX_OrderFormID,yx_proid,yx_proname,yx_userid,yx_reuserid,YX_SumPrice,YX_Sumcount,YX_OrderDate,YX_RGoodsUser,yx_userpromoble,YX_RGoodsTel,YX_RGoodsAddr,YX_RGoodsCode,YX_RGoodsFY,YX_DGoodsType,YX_DGoodsPrice,YX_PaymentType,YX_PaymentPrice,YX_Ok,yx_orderdis) values ";
            sql += " (@YX_OrderFormID,@yx_proid,@yx_proname,@yx_userid,@yx_reuserid,@YX_SumPrice,@YX_Sumcount,@YX_OrderDate,@YX_RGoodsUser,@yx_userpromoble,@YX_RGoodsTel,@YX_RGoodsAddr,@YX_RGoodsCode,@YX_RGoodsFY,@YX_DGoodsType,@YX_DGoodsPrice,@YX_PaymentType,@YX_PaymentPrice,1,@yx_orderdis)";
                SqlCommand YX_OrderForm=new SqlCommand (sql,Exsql.con);
                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_OrderFormID",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_OrderFormID"].Value  = ordersql;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_proid",SqlDbType.Int));
                YX_OrderForm.Parameters["@yx_proid"].Value  = yx_id;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_proname",SqlDbType.VarChar, 50));
                YX_OrderForm.Parameters["@yx_proname"].Value  = wupinname;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_userid",SqlDbType.Int));
                YX_OrderForm.Parameters["@yx_userid"].Value  = wupinuserid;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_reuserid",SqlDbType.Int));
                YX_OrderForm.Parameters["@yx_reuserid"].Value  = userid;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_SumPrice",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_SumPrice"].Value  = wupinprice;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_Sumcount",SqlDbType.Int));
                YX_OrderForm.Parameters["@YX_Sumcount"].Value  = dwNum;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_OrderDate",SqlDbType.DateTime));
                YX_OrderForm.Parameters["@YX_OrderDate"].Value  = DateTime.Now;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_RGoodsUser",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_RGoodsUser"].Value  = yx_userproname;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_userpromoble",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@yx_userpromoble"].Value  = yx_userpromoble;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_RGoodsTel",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_RGoodsTel"].Value  = yx_userprotel;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_RGoodsAddr",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_RGoodsAddr"].Value  = yx_userproaddress;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_RGoodsCode",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_RGoodsCode"].Value  = yx_userpropost;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_RGoodsFY",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_RGoodsFY"].Value  = BuyerNoteInfo;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_DGoodsType",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_DGoodsType"].Value  = yx_yhdyf;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_DGoodsPrice",SqlDbType.Float));
                YX_OrderForm.Parameters["@YX_DGoodsPrice"].Value  = yhjg;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_PaymentType",SqlDbType.VarChar,50));
                YX_OrderForm.Parameters["@YX_PaymentType"].Value  = 0;

                YX_OrderForm.Parameters.Add(new SqlParameter("@YX_PaymentPrice",SqlDbType.Float));
                YX_OrderForm.Parameters["@YX_PaymentPrice"].Value  = 0;

                YX_OrderForm.Parameters.Add(new SqlParameter("@yx_orderdis",SqlDbType.Int));
                YX_OrderForm.Parameters["@yx_orderdis"].Value  = Pnothide;
                YX_OrderForm.ExecuteNonQuery();
                YX_OrderForm.Dispose();
            sql = "update  YX_Product set YX_XSNum=YX_XSNum+" + dwNum + ",YX_KcNum=YX_KcNum-" + dwNum + " where YX_ID=" + yx_id + "";
            SqlCommand stock = new SqlCommand(sql, Exsql.con);
            stock.ExecuteNonQuery();
            stock.Dispose();

            DrabeTraEmail.DrabeTramail cs = new DrabeTraEmail.DrabeTramail();
            string smtp_username = "";
            string smtp_userpass = "";
            string sendemail_addr = "";
            string sendemail_to = "";
            string msg_title = "商品订购";
            string msg_nr = "";
            sql = "select yx_useremail from yx_userinfo where yx_userid='" + userid + "'";
            Exsql.Close();
            Exsql.Open();
            SqlDataReader dr;
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                sendemail_to = dr["yx_useremail"].ToString();
            }
            dr.Close();


            sql = "Select * from YX_WebInfo where YX_ID='1'";
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                smtp_username = dr["YX_Email_Server"].ToString();
                sendemail_addr = dr["yx_email_user"].ToString();
                smtp_userpass = dr["yx_email_pwd"].ToString();
                msg_nr = dr["yx_buymail"].ToString();
            }
            dr.Close();
            msg_nr = msg_nr.Replace("{$usermail_username}", userid.ToString());
            msg_nr = msg_nr.Replace("{$usermail_sellusername}", wupinuserid.ToString());
            cs.sendmail(smtp_username, sendemail_addr, smtp_userpass, sendemail_to, msg_title, msg_nr);
            sql = "select u.yx_useremail from yx_userinfo as u inner join YX_Product as p on u.yx_userid=p.yx_userid where p.yx_id='" + yx_id + "'";
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                sendemail_to = dr["yx_useremail"].ToString();
            }
            dr.Close();
            sql = "Select * from YX_WebInfo where YX_ID=1";
            dr = Exsql.Re_dr(sql);
            if (dr.Read())
            {
                msg_nr = dr["yx_sellmail"].ToString();
            }
            msg_nr = msg_nr.Replace("{$usermail_username}", wupinuserid.ToString());
            msg_nr = msg_nr.Replace("{$usermail_sellusername}", userid.ToString());
            dr.Close();
            cs.sendmail(smtp_username, sendemail_addr, smtp_userpass, sendemail_to, msg_title, msg_nr);
            Exsql.Open();

            sql = "select yx_id from yx_orderform where yx_orderformid='" + ordersql + "' and yx_reuserid=" + userid + "";
            int ordersqlid = Exsql.YX_Execint(sql);
            DrabeTra.DrabeTra_fc.Show_Msg("订购成功!", "vipuser/Pay_state_info.aspx?orderid=" + ordersqlid + "&YX_proID=" + yx_id + "");
            Response.End();
        }
    }

    public void checkkcnum(int yx_id, int num)
    {
        Exsql.Close();
        Exsql.Open();
        string sql = "select top 1 yx_kcnum,yx_gmcount from yx_product where yx_id=" + yx_id + "";
        SqlDataReader dr;
        dr = Exsql.Re_dr(sql);
        if (dr.Read())
        {
            if (Convert.ToInt32(dr[0]) < num)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("当前只有" + Convert.ToInt32(dr[0]) + "件库存,请返回修改购卖量");
                Response.End();
            }
            if (Convert.ToInt32(dr[1]) != 0)//如果存在不等于0，则根据参数设置购买量
            {
                if (Convert.ToInt32(dr[1]) < num)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("此商品限制了购卖数量为"+Convert.ToInt32(dr[1])+"件,请返回修改购卖量");
                    Response.End();
                }
            }
        }
        dr.Close();
        dr.Dispose();
    }
    /// <param name="yx_id">商品id</param>
    /// <param name="yhfs">1.平邮;2.快递;3.EMS;</param>
    public string returnyf(int yx_id, int yhfs)
    {
        string sql = "select top 1 yx_py,yx_kd,yx_EMS from yx_product where yx_id=" + yx_id + "";
        SqlDataReader dr;
        dr=Exsql.Re_dr(sql);
        string yhjg="";
        if (dr.Read())
        {
            if (yhfs == 1)
            {
                yhjg = dr[0].ToString();
            }
             if (yhfs == 2)
            {
                yhjg = dr[1].ToString();
            }
             if (yhfs == 3)
            {
                yhjg = dr[2].ToString();
            }
        }
        return yhjg;
    }
}
