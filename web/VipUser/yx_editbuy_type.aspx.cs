/*
 * Loads one of the signed-in member's purchase-request records into an edit form, lets the member
 * pick a category, and saves the edited values. On the first request bind reads the record, fills
 * the controls and sets the public fields (category, attribute ids, brand, province, city).
 * product_sx, product_pp and area read those fields to build HTML, so their output depends on bind
 * having run earlier in the same request. A non-empty action value shows the category-selection
 * panel instead, and nextID_Click rebinds once a category is chosen. Button1_Click checks the
 * member's posting quota, reads the posted fields, optionally uploads an image and passes
 * everything to Edit_BuyPro.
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
public partial class VipUser_yx_editbuy_type : System.Web.UI.Page
{
   /// <summary>
   /// One helper instance runs every query on this page during the request.
   /// </summary>
   DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
   /// <summary>
   /// Set by bind from the request's category choice or the stored category; stays 0 when no record
   /// row is read and no category was posted.
   /// </summary>
   public int moreclassid = 0;//记录最后子分类ＩＤ
   /// <summary>
   /// Comma-separated attribute ids from the stored record; for example "3,7" makes product_sx
   /// pre-select or pre-check the options whose yx_id is 3 or 7.
   /// </summary>
   public string YXProsxid = "";//记录厂家属性    
   /// <summary>
   /// Stored brand id; product_pp marks the option with this id as selected.
   /// </summary>
   public int pinpai = 0;//存在商品的属性
   /// <summary>
   /// sf and city stay 0 unless bind reads non-empty values; area writes both into the client
   /// script.
   /// </summary>
   public int sf = 0;//省份ＩＤ
   public int city = 0;//城市ＩＤ
   /// <summary>
   /// Work happens only on the first request; postbacks skip bind here, so handlers that need the
   /// record call bind themselves.
   /// </summary>
   protected void Page_Load(object sender, EventArgs e)
   {
       string action = "";
       action = Request["action"];
       if (!IsPostBack)
       {
           if (action == null || action == "")//如果不选择分类发布
           {
               bind();
           }
           else//点击分类发布
           {
               // Copies yx_proid from the query string into the hidden yx_id control before the
               // category-selection panel is shown.
               yx_id.Value =Request.QueryString["yx_proid"];
               selectype.Visible = true;
               DrabeTra.YX_Save.External_submitted(Request.ServerVariables["http_referer"]);
           }
       }
   }
   /// <summary>
   /// Builds the HTML list box of categories whose yx_parentid is 0, ordered by YX_RootID and then
   /// YX_OrderID; each option's value is the category's YX_ID.
   /// </summary>
   public string ss()
   {
     Exc_sql.Open();
     string select = "select * from YX_productClass where yx_parentid=0 order by YX_RootID,YX_OrderID ";
     SqlDataAdapter sda = new SqlDataAdapter(select, Exc_sql.con);
     DataSet ds = new DataSet();
     sda.Fill(ds, "Html");
     DataTable dt = ds.Tables["Html"];
     string select1 = "";
     // Changing the selection calls the client-side load function with the chosen id, the target
     // 'DropDownList2' and level 1.
     select1 = "<select style='width:180px;' size=14 id=classroot name=classroot onchange=load(this.options[this.selectedIndex].value,'DropDownList2',1)>";
     for (int i = 0; i < dt.Rows.Count;i++ )
     {
         DataRow dr = dt.Rows[i];
         String temps = null;
         select1 = select1 + "<option value=" + dr["YX_ID"] + ">";
         if (Convert.ToInt16(dr["YX_ParentID"]) == 0)//如果是父类
         {
             select1 = select1 + "&nbsp;" + dr["YX_ClassName"].ToString();
         }
         else
         {
             int mo = Convert.ToInt16(dr["YX_DePath"]);
             for (int j = 0; j < mo; j++)
             {
                 temps = temps + "&nbsp;&nbsp;";
             }
             select1 = select1 + temps + "├" + dr["YX_ClassName"].ToString();
         }
         select1 = select1 + "</option>";

     }
     Exc_sql.Close();
     select1 = select1 + "</select>";
     return select1;
   }
   /// <summary>
   /// Returns YX_classid from the request, or 0 when it is absent; Convert.ToInt16 throws for
   /// non-numeric text or values above 32767.
   /// </summary>
   public int showid()//显示列表ＩＤ
   {
       int classid = 0;
       if (Request["YX_classid"] == null)
       {
           classid = 0;
       }
       else
       {
           classid =Convert.ToInt16(Request["YX_classid"]);
       }
       return classid;
   }
   //显示商品的相关信息
   protected void bind()
   {
       // When yx_id is missing, the error text is set but the method goes on with id 0.
       int yx_id = 0;
       if (Request["yx_id"] == null || Request["yx_id"] == "")
       {
           Error.Text = "没有此商品ＩＤ";
       }
       else
       {
           yx_id = Convert.ToInt32(Request["yx_id"]);
       }
       insertpro.Visible = true;
       // The user-id condition restricts the lookup to the current member's own records; otherwise
       // no row is read and the controls keep their defaults.
       string sql_where = "select * from yx_buyproduct where yx_id=" + yx_id + " and yx_userid=" + top_vip1.user_id+"";
       SqlDataReader sqldr = Exc_sql.Re_dr(sql_where);
       if (sqldr.Read())
       {
           sTitle.Text = sqldr["yx_productname"].ToString();
           content.Value = sqldr["YX_proCon"].ToString();
           dwNum.Text = sqldr["YX_kcnum"].ToString();
           xinjiu(Convert.ToInt32(sqldr["YX_yb"]));
           yxq(Convert.ToInt32(sqldr["YX_proyxq"]));
           dwPrice_bin.Value = sqldr["YX_ProPrice"].ToString();
           // DBNull is never null here, but its ToString() is empty, so a null column leaves sf at
           // 0.
           if (sqldr["yx_sf"] != null && sqldr["yx_sf"].ToString() != "")
           {
              sf= Convert.ToInt32(sqldr["yx_sf"]);
           }
           if (sqldr["yx_cs"] != null && sqldr["yx_cs"].ToString() != "")
           {
               city = Convert.ToInt32(sqldr["yx_cs"]);
           }
           if (sqldr["yx_spic"].ToString() != "")
           {
               // The stored picture path is relative, so "~/" roots it at the application.
               Image2.ImageUrl = "~/" + sqldr["yx_spic"].ToString();
           }
           int id = Convert.ToInt32(sqldr["yx_class"]);
           // Category precedence is select2, then select1, then DropDownList2, then the stored
           // class; for example select1=12 and DropDownList2=5 gives 12.
           if (Request["select2"] != "" && Request["select2"] != null)
           {
               moreclassid = Convert.ToInt32(Request["select2"]);
           }
           else if (Request["select1"] != "" && Request["select1"] != null)
           {
               moreclassid = Convert.ToInt32(Request["select1"]);
           }
           else if (Request["DropDownList2"] != "" && Request["DropDownList2"] != null)
           {
               moreclassid = Convert.ToInt32(Request["DropDownList2"]);
           }
           else
           {
               moreclassid = id;
           }
           YXProsxid = sqldr["YX_Prosxid"].ToString();
           if (sqldr["yX_pinpai"] != null && sqldr["yX_pinpai"].ToString() != "")
           {
               pinpai = Convert.ToInt32(sqldr["yX_pinpai"]);
           }
           // Request lookups ignore key case, so "Action" reaches Page_Load as a non-empty action
           // and reopens this page in category-selection mode, carrying the current category.
           HyperLink1.NavigateUrl = "YX_editbuy_type.aspx?Action=selecttype&yx_id=" + sqldr["yx_id"].ToString() + "&YX_classID=" + moreclassid + "";
       }
       // The reader is closed before the helper runs any further query.
       sqldr.Close();
       // The brand and attribute panels appear only when the chosen category has brands or
       // attribute groups. These checks run even when no record row was found.
       if (product_ppdis(moreclassid))
       {
           pp.Visible = true;       
       }
       if (product_sxdis(moreclassid))
       {
           sx.Visible = true;
       }
       classroot.Text = display_root(moreclassid);
       this.yx_classid.Value = Convert.ToString(moreclassid);
   }
   /// <summary>
   /// Hides the selection panel and rebinds; the posted select2/select1/DropDownList2 values then
   /// decide the category.
   /// </summary>
   protected void nextID_Click(object sender, EventArgs e)
   {
       selectype.Visible = false;
       bind();
   }
   /// <summary>
   /// Builds a breadcrumb for a category: the ancestor names from YX_parentpath, each followed by
   /// "&gt;&gt;", then the category's own name.
   /// </summary>
   private string display_root(int classid)
   {
       string select = "select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id=" + classid + "";
       SqlDataReader dr = Exc_sql.Re_dr(select);
       string result = "";
       string result1 = "";
       string path = "";
       int r_layer = 0;
       string path_result = "";
       if (dr.Read())
       {
           path = dr[2].ToString();
           result += dr[1].ToString();
           // Columns are read by position: 1 is the name, 2 the comma-separated ancestor path and
           // 3 the depth.
           r_layer = Convert.ToInt32(dr[3]);
       }
       dr.Close();
       if (r_layer > 0)
       {
           // For example, path "1,4" with names A and B and the category named C gives "A>>B>>C".
           // Depth 0 gives just the name, and an unknown category gives an empty string.
           string[] id2 = path.Split(',');
           for (int i = 0; i < id2.Length; i++)
           {
               Exc_sql.Open();
               select = "select yx_id,yx_classname from YX_productclass where yx_id=" + id2[i] + "";
               dr = Exc_sql.Re_dr(select);
               if (dr.Read())
               {
                   result1 = result1 + dr[1].ToString() + ">>";
               }
               dr.Close();
           }
          
       }
       result = result1 + result;
       return result;
   }
   //商品属性
   public string product_sx()
   {
       int classid = moreclassid;
       string select = "";
       string recpath = "";
       Exc_sql.Open();
       select = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
       SqlDataReader dr = Exc_sql.Re_dr(select);
       if (dr.Read())
       {
           recpath = dr[0].ToString();
       }
       dr.Close();
       // When the category has a yx_paientcsid value, that value replaces the category id in the
       // attribute lookup.
       if (recpath == null || recpath == "")
       {
           // The nested query keeps only the category's top-level attribute groups (yx_parentid=0)
           // that have at least one child attribute.
           select = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
       }
       else
       {
           select = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + recpath + " and yx_parentid=0 ))";
       }
       SqlDataAdapter sda = new SqlDataAdapter(select, Exc_sql.con);
       DataSet ds = new DataSet();
       sda.Fill(ds, "yx_prosx");
       DataTable dt = ds.Tables[0];
       string proresult = "";
       string[] recprosx = null;//分割大类属性
       // An empty YXProsxid yields an empty array, so nothing is pre-selected.
       if (YXProsxid != "")
       {
           recprosx = YXProsxid.Split(',');
       }
       else
       {
           recprosx = new string[0];
       }
       for (int i = 0; i < dt.Rows.Count; i++)
       {
           DataRow dr1 = dt.Rows[i];
           proresult = proresult + dr1["yx_name"].ToString() + ":";
           select = "select * from yx_prosx where yx_parentid=" + dr1["yx_id"] + "";
           SqlDataReader dr2 = Exc_sql.Re_dr(select);
           // yx_check 1 renders a single drop-down with a 0 "please choose" entry; any other value
           // renders one checkbox per child.
           if (Convert.ToInt32(dr1["yx_check"]) == 1)//单选项
           {
               proresult += "<select name=prosx><option value='0'>请选择</option>";
               while (dr2.Read())
               {
                   string pro_select = "";
                   for (int j = 0; j < recprosx.Length; j++)
                   {
                       if (Convert.ToInt32(recprosx[j]) == Convert.ToInt32(dr2["yx_id"]))
                       {
                           pro_select = "selected";
                       }
                   }
                   // Every input is named prosx, so the browser posts the chosen ids as one
                   // comma-joined value (for example "3,7"), which Button1_Click stores unchanged.
                   proresult = proresult + "<option " + pro_select + " value=" + dr2["yx_id"] + ">" + dr2["yx_name"].ToString() + "</option>";
               }
               proresult += "</select><br>";
               dr2.Close();
           }
           else
           {
               while (dr2.Read())
               {
                   string pro_checkbox = "";
                   for (int j = 0; j < recprosx.Length; j++)
                   {
                       if (Convert.ToInt32(recprosx[j]) == Convert.ToInt32(dr2["yx_id"]))
                       {
                           pro_checkbox = "checked";
                       }
                   }
                   proresult = proresult + "<input type=checkbox " + pro_checkbox + " name=prosx value=" + dr2["yx_id"] + ">" + dr2["yx_name"].ToString() + "";
               }
               proresult += "<br>";
               dr2.Close();
           }
       }
       return proresult;
   }
   //商品品牌
   public string product_pp()
   {
       int classid = moreclassid;
       string pro_ck = "";//记录选中的品牌
       // Wrapping both the stored list and the id in commas makes the match exact: a list "3,12"
       // becomes ",3,12," and matches ",12," but not ",1,".
       string select = "select yx_id,yx_pinpainame from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";
       string result = "";
       SqlDataReader dr = Exc_sql.Re_dr(select);
       result += "<select name=propp><option value='0'>请选择</option>";
       while (dr.Read())
       {
           pro_ck = "";
           if (pinpai == Convert.ToInt32(dr["yx_id"]))
           {
               pro_ck = "selected";
           }
           result = result + "<option " + pro_ck + " value=" + dr["yx_id"] + ">" + dr["yx_pinpainame"].ToString() + "</option>";
       }
       result += "</select>";
       dr.Close();
       return result;
   }
   //判断是否存品牌
   public bool product_ppdis(int classid)
   {
       string select = "select count(yx_id) from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";
       int num = Exc_sql.YX_Execint(select);
       if (num == 0)
       {
           return false;
       }
       else
       {
           return true;
       }
   }
   //判断属性
   public bool product_sxdis(int classid)
   {
       string select = "";
       string path = "";
       Exc_sql.Open();
       select = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
       SqlDataReader dr = Exc_sql.Re_dr(select);
       if (dr.Read())
       {
           path = dr[0].ToString();
       }
       dr.Close();
       if (path == null || path == "")
       {
           select = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
       }
       else
       {
           select = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + path + " and yx_parentid=0 ))";
       }
       int num = Exc_sql.YX_Execint(select);
       if (num == 0)
       {
           return false;
       }
       else
       {
           return true;
       }
   }
   //修改商品
   protected void Button1_Click(object sender, EventArgs e)
   {
       // Before saving, the member's quota is checked: yx_num from the user record, or from the
       // store level when yx_userrank is 2.
       int userid = top_vip1.user_id;
       //下线会员不能发商品
       string up_username = "select yx_userrank,yx_num from YX_UserInfo where yx_userid=" + userid + "";
       int namestorage = 0;
       int up_num = 0;
       int p_num = 0;
       string username = "注册会员";
       SqlDataReader dr_username = Exc_sql.Re_dr(up_username);
       if (dr_username.Read())
       {
           namestorage = Convert.ToInt32(dr_username["yx_userrank"]);
           up_num = Convert.ToInt32(dr_username["yx_num"]);
       }

       dr_username.Close();
       //判断店铺
       if (namestorage == 2)//如果是普通店铺
       {
           up_username = "select yx_num from YX_Store where yx_id=(select yx_shopdj from yx_shop where yx_shopuserid=" + userid + ")";
           up_num = Exc_sql.YX_Execint(up_username);
           up_username = "select yx_name from YX_Store where yx_id=(select yx_shopdj from yx_shop where yx_shopuserid=" + userid + ")";
           username = (Exc_sql.YX_GetObj(up_username)).ToString();
       }
       //检测发布的购买量
       up_username = "select count(yx_id) as num from YX_Product where yx_userid=" + userid + "";
       p_num = Exc_sql.YX_Execint(up_username);
       // For example, a quota of 10 with 10 products already counted triggers the message that
       // points to YX_Entrust.aspx.
       if (p_num >= up_num)
       {
           DrabeTra.DrabeTra_fc.Show_Msg("" + username + "您好！你的发布量已经达标(当前发布量是" + up_num + ")，想发布更多可以到增值服务升级！谢谢", "YX_Entrust.aspx");
       }

       int yx_id = 0;
       int classID = 0;
       int YB = 0;
       int Validpro_bin = 0;
       string prosxid = "";//记录输入的属性
       string pp1 = "";//记录选择的品牌
       string proname = "";//商品名称
       int Yx_sj = 0;//运输方式默认为0
       int pro_num = 0;//输入产品的数量
       int Proyxq = 0;
       int pro_sf = 0;//产品所属的省份
       int pro_cs = 0;//产品所属的城市
       double Price = 0.0;
       string pic_location = "";//上传图片的路径
       string procon = "";//商品说明
       if (Request["yx_id"] != null && Request["yx_id"] != "")
       {
           yx_id = Convert.ToInt32(Request["yx_id"]);
       }
       // yx_classid is the hidden field that bind fills with moreclassid.
       if (Request.Form["yx_classid"] == null)
       {
           DrabeTra.DrabeTra_fc.Show_Msg("请选择商品分类");
       }
       else
       {
           classID = Convert.ToInt32(Request.Form["yx_classid"]);
       }
       if (Request.Form["stitle"] == null)
       {
           DrabeTra.DrabeTra_fc.Show_Msg("请填写求购商品的名称");
       }
       else
       {
           proname = Request.Form["stitle"].ToString();
       }
       if (Request.Form["prosx"] != null)//商品属性
       {
           prosxid = Request.Form["prosx"].ToString();
       }
       if (Request.Form["propp"] != null)//商品品牌
       {
           pp1 = Request.Form["propp"].ToString();
       }
       if (Request.Form["content"] != null)//商品说明
       {
           procon = Request.Form["content"].ToString();
       }
       else
       {
           DrabeTra.DrabeTra_fc.Show_Msg("请填写商品说明");
       }
       // Convert.ToInt32 returns 0 for a missing (null) field and throws FormatException for
       // non-numeric text. The same holds for dwValidDuration, prov, city and cNewType below.
       Validpro_bin = Convert.ToInt32(Request.Form["SkinStyle"]);
       //产品数量
       if (Request.Form["dwNum"] != null)
       {
           // The quantity is converted only after RteNum accepts it as a number.
           if (DrabeTra.DrabeTra_fc.RteNum(Request.Form["dwNum"].ToString()) == false)
           {
               DrabeTra.DrabeTra_fc.Show_Msg("商品数量必须为数字");
           }
           else
           {
               pro_num = Convert.ToInt32(Request.Form["dwNum"]);
           }
       }
       else
       {
           DrabeTra.DrabeTra_fc.Show_Msg("请填写商品数量");
       }
       Proyxq = Convert.ToInt32(Request.Form["dwValidDuration"]);
       if (Request.Form["prov"] != null)
       {
           pro_sf = Convert.ToInt32(Request.Form["prov"]);
       }
       if (Request.Form["city"] != null)
       {
           pro_cs = Convert.ToInt32(Request.Form["city"]);
       }
       YB = Convert.ToInt32(Request.Form["cNewType"]);
       if (Request.Form["dwPrice_bin"] != null)
       {
           Price = Convert.ToDouble(Request.Form["dwPrice_bin"]);
       }
       //上传图片
       if (photo.FileName != null && photo.FileName != "")
       {
           UploadFilePic up1 = new UploadFilePic();
           up1._dirUrl = @"\YX_UpFile\Small\";
           up1._weburl = "YX_UpFile/Small/";
           up1._PicType = "jpeg|jpg|bmp|gif";
           up1.FileLength = 500;
           up1.UploadPic(photo);
           pic_location = up1._NewFileName;
       }
       DrabeTra.SolsaLio_Product pro = new DrabeTra.SolsaLio_Product();
       pro.Open();
       pro.YXUserid = userid;
       pro.YXClass = classID;
       pro.YXProductName = proname;
       // yx_openstart is copied from the YX_Product row with the lowest yx_id.
       int tyx = Exc_sql.YX_Execint("select top 1 yx_openstart from YX_Product order by yx_id ASC");
       pro.YXOpenstart = tyx;
       pro.YXProsxid = prosxid;
       pro.YXproskin = Validpro_bin;
       pro.YXPinPai = pp1;
       pro.YXSpic = pic_location;
       pro.YXProCon = procon;
       pro.YXKcNum = pro_num;
       pro.YXProyxq = Proyxq;
       pro.YXProsf = pro_sf;
       pro.YXProcs = pro_cs;
       pro.YXProyb = YB;
       pro.YXsj = Yx_sj;
       pro.YXProPrice = Price;
       // All the values are set between Open and Close, and Edit_BuyPro then writes them to record
       // yx_id.
       pro.Edit_BuyPro(yx_id);
       pro.Close();
       // Swaps the form for the confirmation panel and links to the public view of the edited
       // record.
       panel3.Visible = true;
       this.insertpro.Visible = false;
       HyperLink2.NavigateUrl = "../showbuyproduct.aspx?yx_mid=" + yx_id + "";
   }
   /// <summary>
   /// Maps the stored value onto cNewType: 1 selects index 0, 2 selects index 1, and any other
   /// value selects index 2.
   /// </summary>
   public void xinjiu(int id)
    {
        if (id == 1)
        {
            this.cNewType.SelectedIndex = 0;
        }
        else if (id == 2)
        {
            this.cNewType.SelectedIndex = 1;
        }
        else
        {
            this.cNewType.SelectedIndex = 2;
        }
    }
    /// <summary>
    /// Maps the stored value onto dwValidDuration: 7 selects index 0, and any other value selects
    /// index 1.
    /// </summary>
    public void yxq(int id)
    {
        if (id == 7)
        {
            this.dwValidDuration.SelectedIndex = 0;
        }
        else
        {
            this.dwValidDuration.SelectedIndex = 1;
        }
    }
    /// <summary>
    /// Writes a script that, on window load, fills the province list with sf selected and then the
    /// city list for the chosen province with city selected.
    /// </summary>
    public void area()
    {
        string recprov;
        recprov = "<script language=javascript>function window.onload(){province(" + sf + ");cityName(document.form1.prov.value," + city + ");}</script>";

        Response.Write(recprov);
    }
    /// <summary>
    /// Returns the value that SolsaLio_DB.System_Title gives.
    /// </summary>
    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB set = new DrabeTra.SolsaLio_DB();
        string sss = set.System_Title();
        return sss;
    }
}
