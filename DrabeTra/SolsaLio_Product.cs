using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
    /// <summary>
    /// 商品记录：出售商品(YX_Product)与求购信息(YX_BuyProduct)的属性及数据库操作。
    /// Open()/Close() 可由调用者包住多次调用；未打开时各方法自行打开并在结束时关闭。
    /// </summary>
    public class SolsaLio_Product
    {
        private SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]);

        #region 属性
        public int YXUserid;            // YX_Userid 发布会员
        public int YXClass;             // YX_Class 商品分类
        public string YXProductName = "";   // YX_ProductName 商品名称
        public int YXOpenstart;         // YX_openstart 静态页开关
        public string YXProsxid = "";   // YX_Prosxid 商品属性(逗号分隔)
        public int YXproskin;           // YX_proskin 商品页样式
        public string YXPinPai = "";    // YX_PinPai 品牌
        public string YXSpic = "";      // YX_Spic 小图
        public string YXBpic = "";      // YX_Bpic 大图
        public string YXProCon = "";    // YX_ProCon 商品说明
        public string YXProXXCon = "";  // YX_ProXXCon 详细说明
        public int YXYnNum;             // YX_YnNum 发布数量
        public int YXKcNum;             // YX_KcNum 库存
        public int YXProyxq;            // YX_Proyxq 有效期(天)
        public int YXProsf;             // YX_sf 省份
        public int YXProcs;             // YX_cs 城市
        public int YXProyb;             // YX_yb 新旧程度
        public int YXProbx;             // YX_bx 保修
        public int YXProhp;             // YX_hp 发票
        public int YXProSHopclass;      // YX_ShopClassid 店铺分类
        public int YXsj;                // YX_zt 上架状态(0 上架)
        public int YXProyfdyf;          // YX_yhdyf 运费(2 有邮费)
        public double YXPropy;          // YX_py 平邮
        public double YXProkd;          // YX_kd 快递
        public double YXEMS;            // YX_EMS
        public double YXProPrice;       // YX_ProPrice 价格(拍卖为起拍价)
        public int YXProgmcount;        // YX_gmcount 每人限购
        public double YXProjjpd;        // YX_projjfd 加价幅度
        public int YXProjyfs;           // YX_jyfs 付款方式
        public int YXProgmfs;           // YX_progmfs 购买方式(0 一口价, 1 拍卖)
        public string comitys = "";     // yx_comity "团购"
        public int yx_num;              // yx_num 团购数量
        public string YXProDw = "";     // YX_ProDw 单位
        public string YXProDZ = "";     // YX_ProDZ 打折
        public double YXProWeight;      // YX_ProWeight 重量
        public string YBMa = "";        // YX_BMa 编码
        public int YXViewNum;           // YX_ViewNum 浏览次数
        public int YXXSNum;             // YX_XSNum 售出数量
        public string addsj = null;     // YX_AddTime 发布时间
        #endregion

        public void Open()
        {
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
        }

        public void Close()
        {
            if (con.State != ConnectionState.Closed)
            {
                con.Close();
            }
        }

        /// <summary>
        /// 未打开时打开连接，返回是否由本次打开(结束时由本次关闭)
        /// </summary>
        private bool OpenIfClosed()
        {
            if (con.State == ConnectionState.Open)
            {
                return false;
            }
            con.Open();
            return true;
        }

        private int Exec(SqlCommand cmd)
        {
            bool opened = OpenIfClosed();
            try
            {
                cmd.Connection = con;
                return cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Dispose();
                if (opened)
                {
                    con.Close();
                }
            }
        }

        private static string Str(object o)
        {
            return o == null || o == DBNull.Value ? "" : o.ToString();
        }

        private static int Int(object o)
        {
            return o == null || o == DBNull.Value || o.ToString() == "" ? 0 : Convert.ToInt32(o);
        }

        private static double Dbl(object o)
        {
            return o == null || o == DBNull.Value || o.ToString() == "" ? 0 : Convert.ToDouble(o);
        }

        /// <summary>
        /// 读取出售商品
        /// </summary>
        public void SelectPro(int id)
        {
            Load("select YX_Userid,YX_Class,YX_ProductName,YX_openstart,YX_Prosxid,YX_proskin,YX_PinPai,YX_Spic,YX_Bpic,YX_ProCon,YX_ProXXCon,YX_YnNum,YX_KcNum,YX_Proyxq,YX_sf,YX_cs,YX_yb,YX_bx,YX_hp,YX_ShopClassid,YX_zt,YX_yhdyf,YX_py,YX_kd,YX_EMS,YX_ProPrice,YX_gmcount,YX_projjfd,YX_jyfs,YX_progmfs,yx_comity,yx_num,YX_ProDw,YX_ProDZ,YX_ProWeight,YX_BMa,YX_ViewNum,YX_XSNum,YX_AddTime from YX_Product where YX_ID=@id", id, true);
        }

        /// <summary>
        /// 读取求购信息
        /// </summary>
        public void SelectBuyPro(int id)
        {
            Load("select YX_Userid,YX_Class,YX_ProductName,YX_openstart,YX_Prosxid,YX_proskin,YX_PinPai,YX_Spic,YX_ProCon,YX_KcNum,YX_Proyxq,YX_sf,YX_cs,YX_yb,YX_zt,YX_ProPrice,YX_ViewNum,YX_AddTime from YX_BuyProduct where YX_ID=@id", id, false);
        }

        //求购信息的字段是出售商品字段的一部分：两者共有的字段都读，出售商品再读其余字段
        private void Load(string sql, int id, bool product)
        {
            SqlCommand cmd = new SqlCommand(sql, con);
            cmd.Parameters.AddWithValue("@id", id);
            bool opened = OpenIfClosed();
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr.Read())
                    {
                        YXUserid = Int(dr["YX_Userid"]);
                        YXClass = Int(dr["YX_Class"]);
                        YXProductName = Str(dr["YX_ProductName"]);
                        YXOpenstart = Int(dr["YX_openstart"]);
                        YXProsxid = Str(dr["YX_Prosxid"]);
                        YXproskin = Int(dr["YX_proskin"]);
                        YXPinPai = Str(dr["YX_PinPai"]);
                        YXSpic = Str(dr["YX_Spic"]);
                        YXProCon = Str(dr["YX_ProCon"]);
                        YXKcNum = Int(dr["YX_KcNum"]);
                        YXProyxq = Int(dr["YX_Proyxq"]);
                        YXProsf = Int(dr["YX_sf"]);
                        YXProcs = Int(dr["YX_cs"]);
                        YXProyb = Int(dr["YX_yb"]);
                        YXsj = Int(dr["YX_zt"]);
                        YXProPrice = Dbl(dr["YX_ProPrice"]);
                        YXViewNum = Int(dr["YX_ViewNum"]);
                        addsj = Str(dr["YX_AddTime"]);
                        if (product)
                        {
                            YXBpic = Str(dr["YX_Bpic"]);
                            YXProXXCon = Str(dr["YX_ProXXCon"]);
                            YXYnNum = Int(dr["YX_YnNum"]);
                            YXProbx = Int(dr["YX_bx"]);
                            YXProhp = Int(dr["YX_hp"]);
                            YXProSHopclass = Int(dr["YX_ShopClassid"]);
                            YXProyfdyf = Int(dr["YX_yhdyf"]);
                            YXPropy = Dbl(dr["YX_py"]);
                            YXProkd = Dbl(dr["YX_kd"]);
                            YXEMS = Dbl(dr["YX_EMS"]);
                            YXProgmcount = Int(dr["YX_gmcount"]);
                            YXProjjpd = Dbl(dr["YX_projjfd"]);
                            YXProjyfs = Int(dr["YX_jyfs"]);
                            YXProgmfs = Int(dr["YX_progmfs"]);
                            comitys = Str(dr["yx_comity"]);
                            yx_num = Int(dr["yx_num"]);
                            YXProDw = Str(dr["YX_ProDw"]);
                            YXProDZ = Str(dr["YX_ProDZ"]);
                            YXProWeight = Dbl(dr["YX_ProWeight"]);
                            YBMa = Str(dr["YX_BMa"]);
                            YXXSNum = Int(dr["YX_XSNum"]);
                        }
                    }
                }
                finally
                {
                    dr.Close();
                }
            }
            finally
            {
                cmd.Dispose();
                if (opened)
                {
                    con.Close();
                }
            }
        }

        /// <summary>
        /// 发布出售商品：新商品的库存即发布数量，已审核，发布时间为现在
        /// </summary>
        public void Add_Praduct()
        {
            SqlCommand cmd = new SqlCommand("insert into YX_Product (YX_Userid,YX_Class,YX_ProductName,YX_openstart,YX_Prosxid,YX_proskin,YX_PinPai,YX_Spic,YX_Bpic,YX_ProCon,YX_ProXXCon,YX_YnNum,YX_KcNum,YX_Proyxq,YX_sf,YX_cs,YX_yb,YX_bx,YX_hp,YX_ShopClassid,YX_zt,YX_yhdyf,YX_py,YX_kd,YX_EMS,YX_ProPrice,YX_gmcount,YX_projjfd,YX_jyfs,YX_progmfs,yx_comity,yx_num,YX_ProDw,YX_ProDZ,YX_ProWeight,YX_BMa,YX_ViewNum,YX_XSNum,YX_Veri,YX_AddTime)"
                + " values (@YX_Userid,@YX_Class,@YX_ProductName,@YX_openstart,@YX_Prosxid,@YX_proskin,@YX_PinPai,@YX_Spic,@YX_Bpic,@YX_ProCon,@YX_ProXXCon,@YX_YnNum,@YX_KcNum,@YX_Proyxq,@YX_sf,@YX_cs,@YX_yb,@YX_bx,@YX_hp,@YX_ShopClassid,@YX_zt,@YX_yhdyf,@YX_py,@YX_kd,@YX_EMS,@YX_ProPrice,@YX_gmcount,@YX_projjfd,@YX_jyfs,@YX_progmfs,@yx_comity,@yx_num,@YX_ProDw,@YX_ProDZ,@YX_ProWeight,@YX_BMa,0,0,1,@YX_AddTime)");
            cmd.Parameters.AddWithValue("@YX_Userid", YXUserid);
            cmd.Parameters.AddWithValue("@YX_Class", YXClass);
            cmd.Parameters.AddWithValue("@YX_ProductName", YXProductName ?? "");
            cmd.Parameters.AddWithValue("@YX_openstart", YXOpenstart);
            cmd.Parameters.AddWithValue("@YX_Prosxid", YXProsxid ?? "");
            cmd.Parameters.AddWithValue("@YX_proskin", YXproskin);
            cmd.Parameters.AddWithValue("@YX_PinPai", YXPinPai ?? "");
            cmd.Parameters.AddWithValue("@YX_Spic", YXSpic ?? "");
            cmd.Parameters.AddWithValue("@YX_Bpic", YXBpic ?? "");
            cmd.Parameters.AddWithValue("@YX_ProCon", YXProCon ?? "");
            cmd.Parameters.AddWithValue("@YX_ProXXCon", YXProXXCon ?? "");
            cmd.Parameters.AddWithValue("@YX_YnNum", YXYnNum);
            cmd.Parameters.AddWithValue("@YX_KcNum", YXYnNum);
            cmd.Parameters.AddWithValue("@YX_Proyxq", YXProyxq);
            cmd.Parameters.AddWithValue("@YX_sf", YXProsf);
            cmd.Parameters.AddWithValue("@YX_cs", YXProcs);
            cmd.Parameters.AddWithValue("@YX_yb", YXProyb);
            cmd.Parameters.AddWithValue("@YX_bx", YXProbx);
            cmd.Parameters.AddWithValue("@YX_hp", YXProhp);
            cmd.Parameters.AddWithValue("@YX_ShopClassid", YXProSHopclass);
            cmd.Parameters.AddWithValue("@YX_zt", YXsj);
            cmd.Parameters.AddWithValue("@YX_yhdyf", YXProyfdyf);
            cmd.Parameters.AddWithValue("@YX_py", YXPropy);
            cmd.Parameters.AddWithValue("@YX_kd", YXProkd);
            cmd.Parameters.AddWithValue("@YX_EMS", YXEMS);
            cmd.Parameters.AddWithValue("@YX_ProPrice", YXProPrice);
            cmd.Parameters.AddWithValue("@YX_gmcount", YXProgmcount);
            cmd.Parameters.AddWithValue("@YX_projjfd", YXProjjpd);
            cmd.Parameters.AddWithValue("@YX_jyfs", YXProjyfs);
            cmd.Parameters.AddWithValue("@YX_progmfs", YXProgmfs);
            cmd.Parameters.AddWithValue("@yx_comity", comitys ?? "");
            cmd.Parameters.AddWithValue("@yx_num", yx_num);
            cmd.Parameters.AddWithValue("@YX_ProDw", YXProDw ?? "");
            cmd.Parameters.AddWithValue("@YX_ProDZ", YXProDZ ?? "");
            cmd.Parameters.AddWithValue("@YX_ProWeight", YXProWeight);
            cmd.Parameters.AddWithValue("@YX_BMa", YBMa ?? "");
            cmd.Parameters.AddWithValue("@YX_AddTime", DateTime.Now);
            Exec(cmd);
        }

        /// <summary>
        /// 修改会员自己的出售商品；未上传新图片时保留原图
        /// </summary>
        public void Edit_Pro(int id)
        {
            SqlCommand cmd = new SqlCommand("update YX_Product set YX_Class=@YX_Class,YX_ProductName=@YX_ProductName,YX_Prosxid=@YX_Prosxid,YX_proskin=@YX_proskin,YX_PinPai=@YX_PinPai,"
                + (string.IsNullOrEmpty(YXSpic) ? "" : "YX_Spic=@YX_Spic,")
                + "YX_ProCon=@YX_ProCon,YX_YnNum=@YX_YnNum,YX_KcNum=@YX_KcNum,YX_Proyxq=@YX_Proyxq,YX_sf=@YX_sf,YX_cs=@YX_cs,YX_yb=@YX_yb,YX_bx=@YX_bx,YX_hp=@YX_hp,YX_ShopClassid=@YX_ShopClassid,YX_zt=@YX_zt,YX_yhdyf=@YX_yhdyf,YX_py=@YX_py,YX_kd=@YX_kd,YX_ProPrice=@YX_ProPrice,YX_gmcount=@YX_gmcount,YX_projjfd=@YX_projjfd,YX_jyfs=@YX_jyfs,YX_progmfs=@YX_progmfs"
                + " where YX_ID=@id and YX_Userid=@YX_Userid");
            cmd.Parameters.AddWithValue("@YX_Class", YXClass);
            cmd.Parameters.AddWithValue("@YX_ProductName", YXProductName ?? "");
            cmd.Parameters.AddWithValue("@YX_Prosxid", YXProsxid ?? "");
            cmd.Parameters.AddWithValue("@YX_proskin", YXproskin);
            cmd.Parameters.AddWithValue("@YX_PinPai", YXPinPai ?? "");
            if (!string.IsNullOrEmpty(YXSpic))
            {
                cmd.Parameters.AddWithValue("@YX_Spic", YXSpic);
            }
            cmd.Parameters.AddWithValue("@YX_ProCon", YXProCon ?? "");
            cmd.Parameters.AddWithValue("@YX_YnNum", YXYnNum);
            cmd.Parameters.AddWithValue("@YX_KcNum", YXKcNum);
            cmd.Parameters.AddWithValue("@YX_Proyxq", YXProyxq);
            cmd.Parameters.AddWithValue("@YX_sf", YXProsf);
            cmd.Parameters.AddWithValue("@YX_cs", YXProcs);
            cmd.Parameters.AddWithValue("@YX_yb", YXProyb);
            cmd.Parameters.AddWithValue("@YX_bx", YXProbx);
            cmd.Parameters.AddWithValue("@YX_hp", YXProhp);
            cmd.Parameters.AddWithValue("@YX_ShopClassid", YXProSHopclass);
            cmd.Parameters.AddWithValue("@YX_zt", YXsj);
            cmd.Parameters.AddWithValue("@YX_yhdyf", YXProyfdyf);
            cmd.Parameters.AddWithValue("@YX_py", YXPropy);
            cmd.Parameters.AddWithValue("@YX_kd", YXProkd);
            cmd.Parameters.AddWithValue("@YX_ProPrice", YXProPrice);
            cmd.Parameters.AddWithValue("@YX_gmcount", YXProgmcount);
            cmd.Parameters.AddWithValue("@YX_projjfd", YXProjjpd);
            cmd.Parameters.AddWithValue("@YX_jyfs", YXProjyfs);
            cmd.Parameters.AddWithValue("@YX_progmfs", YXProgmfs);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@YX_Userid", YXUserid);
            Exec(cmd);
        }

        /// <summary>
        /// 发布求购信息
        /// </summary>
        public void Add_BuyProduct()
        {
            SqlCommand cmd = new SqlCommand("insert into YX_BuyProduct (YX_Userid,YX_Class,YX_ProductName,YX_openstart,YX_Prosxid,YX_proskin,YX_PinPai,YX_Spic,YX_ProCon,YX_KcNum,YX_Proyxq,YX_sf,YX_cs,YX_yb,YX_zt,YX_ProPrice,YX_ViewNum,YX_AddTime)"
                + " values (@YX_Userid,@YX_Class,@YX_ProductName,@YX_openstart,@YX_Prosxid,@YX_proskin,@YX_PinPai,@YX_Spic,@YX_ProCon,@YX_KcNum,@YX_Proyxq,@YX_sf,@YX_cs,@YX_yb,@YX_zt,@YX_ProPrice,0,@YX_AddTime)");
            cmd.Parameters.AddWithValue("@YX_Userid", YXUserid);
            cmd.Parameters.AddWithValue("@YX_Class", YXClass);
            cmd.Parameters.AddWithValue("@YX_ProductName", YXProductName ?? "");
            cmd.Parameters.AddWithValue("@YX_openstart", YXOpenstart);
            cmd.Parameters.AddWithValue("@YX_Prosxid", YXProsxid ?? "");
            cmd.Parameters.AddWithValue("@YX_proskin", YXproskin);
            cmd.Parameters.AddWithValue("@YX_PinPai", YXPinPai ?? "");
            cmd.Parameters.AddWithValue("@YX_Spic", YXSpic ?? "");
            cmd.Parameters.AddWithValue("@YX_ProCon", YXProCon ?? "");
            cmd.Parameters.AddWithValue("@YX_KcNum", YXKcNum);
            cmd.Parameters.AddWithValue("@YX_Proyxq", YXProyxq);
            cmd.Parameters.AddWithValue("@YX_sf", YXProsf);
            cmd.Parameters.AddWithValue("@YX_cs", YXProcs);
            cmd.Parameters.AddWithValue("@YX_yb", YXProyb);
            cmd.Parameters.AddWithValue("@YX_zt", YXsj);
            cmd.Parameters.AddWithValue("@YX_ProPrice", YXProPrice);
            cmd.Parameters.AddWithValue("@YX_AddTime", DateTime.Now);
            Exec(cmd);
        }

        /// <summary>
        /// 修改会员自己的求购信息；未上传新图片时保留原图
        /// </summary>
        public void Edit_BuyPro(int id)
        {
            SqlCommand cmd = new SqlCommand("update YX_BuyProduct set YX_Class=@YX_Class,YX_ProductName=@YX_ProductName,YX_openstart=@YX_openstart,YX_Prosxid=@YX_Prosxid,YX_proskin=@YX_proskin,YX_PinPai=@YX_PinPai,"
                + (string.IsNullOrEmpty(YXSpic) ? "" : "YX_Spic=@YX_Spic,")
                + "YX_ProCon=@YX_ProCon,YX_KcNum=@YX_KcNum,YX_Proyxq=@YX_Proyxq,YX_sf=@YX_sf,YX_cs=@YX_cs,YX_yb=@YX_yb,YX_zt=@YX_zt,YX_ProPrice=@YX_ProPrice"
                + " where YX_ID=@id and YX_Userid=@YX_Userid");
            cmd.Parameters.AddWithValue("@YX_Class", YXClass);
            cmd.Parameters.AddWithValue("@YX_ProductName", YXProductName ?? "");
            cmd.Parameters.AddWithValue("@YX_openstart", YXOpenstart);
            cmd.Parameters.AddWithValue("@YX_Prosxid", YXProsxid ?? "");
            cmd.Parameters.AddWithValue("@YX_proskin", YXproskin);
            cmd.Parameters.AddWithValue("@YX_PinPai", YXPinPai ?? "");
            if (!string.IsNullOrEmpty(YXSpic))
            {
                cmd.Parameters.AddWithValue("@YX_Spic", YXSpic);
            }
            cmd.Parameters.AddWithValue("@YX_ProCon", YXProCon ?? "");
            cmd.Parameters.AddWithValue("@YX_KcNum", YXKcNum);
            cmd.Parameters.AddWithValue("@YX_Proyxq", YXProyxq);
            cmd.Parameters.AddWithValue("@YX_sf", YXProsf);
            cmd.Parameters.AddWithValue("@YX_cs", YXProcs);
            cmd.Parameters.AddWithValue("@YX_yb", YXProyb);
            cmd.Parameters.AddWithValue("@YX_zt", YXsj);
            cmd.Parameters.AddWithValue("@YX_ProPrice", YXProPrice);
            cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@YX_Userid", YXUserid);
            Exec(cmd);
        }

        /// <summary>
        /// 删除一条记录(table 为调用者给定的表名)
        /// </summary>
        public void YX_Del(string table, string id)
        {
            SqlCommand cmd = new SqlCommand("delete from " + table + " where YX_ID=@id");
            cmd.Parameters.AddWithValue("@id", Convert.ToInt32(id));
            Exec(cmd);
        }

        /// <summary>
        /// 距结束还剩的秒数(发布时间加有效天数减现在)；小于0表示已结束
        /// </summary>
        public int Getprosj(string addtime, int days)
        {
            DateTime end = Convert.ToDateTime(addtime).AddDays(days);
            return (int)end.Subtract(DateTime.Now).TotalSeconds;
        }

        /// <summary>
        /// 对过期的拍卖进行降价处理：上架中的拍卖商品到期仍无人出价时，
        /// 起拍价降一个加价幅度并从现在起重新计算有效期；价格不足一个幅度的不再降。
        /// </summary>
        public void updatepaipai()
        {
            DataTable dt = new DataTable();
            SqlCommand cmd = new SqlCommand("select YX_ID,YX_AddTime,YX_Proyxq,YX_ProPrice,YX_projjfd from YX_Product where YX_progmfs=1 and YX_zt=0 and YX_projjfd>0 and YX_ProPrice>YX_projjfd and not exists (select yx_proid from YX_paipai where YX_paipai.yx_proid=YX_Product.YX_ID)", con);
            bool opened = OpenIfClosed();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(dt);
                DateTime now = DateTime.Now;
                foreach (DataRow row in dt.Rows)
                {
                    if (row["YX_AddTime"] == DBNull.Value)
                    {
                        continue;
                    }
                    DateTime end = Convert.ToDateTime(row["YX_AddTime"]).AddDays(Int(row["YX_Proyxq"]));
                    if (end >= now)
                    {
                        continue;
                    }
                    SqlCommand up = new SqlCommand("update YX_Product set YX_ProPrice=@price,YX_AddTime=@now where YX_ID=@id", con);
                    up.Parameters.AddWithValue("@price", Dbl(row["YX_ProPrice"]) - Dbl(row["YX_projjfd"]));
                    up.Parameters.AddWithValue("@now", now);
                    up.Parameters.AddWithValue("@id", Int(row["YX_ID"]));
                    up.ExecuteNonQuery();
                    up.Dispose();
                }
            }
            finally
            {
                cmd.Dispose();
                if (opened)
                {
                    con.Close();
                }
            }
        }
    }
}
