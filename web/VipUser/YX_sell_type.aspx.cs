/*
 * Lets a logged-in member publish a product in two steps, then writes a static HTML page for it.
 * On the first load, Page_Load fills a drop-down from the "use" cookie of recently chosen
 * categories and stores the sale type from the query string. The category postback (nextID_Click)
 * works out the deepest category chosen, shows the matching form parts and records the category in
 * the cookie. The publish postback (Button1_Click) checks the member's quota, reads the posted
 * fields, saves the product through SolsaLio_Product and calls SetHtml. SetHtml reloads the newest
 * product of that member, builds HTML fragments in the page's private fields and substitutes them
 * into the "ShowProduct" template before writing the file. Several public methods (ss, product_sx,
 * product_pp, Transactions) return HTML fragments as strings, and most methods share the single
 * Exc_sql connection, opening and closing it themselves.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Data.SqlClient;
using System.Data;
using System.Net.Mail;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Diagnostics;
public partial class VipUser_YX_sell_type : System.Web.UI.Page
{
    /// <summary>
    /// Used only once, at the end of SetHtml, for a second skin-name substitution.
    /// </summary>
    CHP.Pages.ArticleCMS Cms_Article = new CHP.Pages.ArticleCMS();
    /// <summary>
    /// Template engine for SetHtml: it loads and expands the "ShowProduct" template, formats
    /// contact and credit values, and writes the finished file.
    /// </summary>
    DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    /// <summary>
    /// Loaded afresh for each product row by SelectPro in SetHtml; its properties feed almost every
    /// fragment of the generated page.
    /// </summary>
    DrabeTra.SolsaLio_Product pro = new DrabeTra.SolsaLio_Product();
    /// <summary>
    /// Started before the row loop in SetHtml and stopped after it.
    /// </summary>
    Stopwatch stw = new Stopwatch(); 
    /// <summary>
    /// Shared database helper: its con is handed straight to the data adapters below, and several
    /// methods open and close it themselves.
    /// </summary>
    YX_sql Exc_sql = new YX_sql();
    /// <summary>
    /// The private fields from here down carry values between the steps of SetHtml: they are
    /// assigned while the product is read and then substituted into the template.
    /// </summary>
    private string proname1;

    /// <summary>
    /// Group-buy target quantity of the loaded product; the "still missing" count near the end of
    /// SetHtml is computed from it.
    /// </summary>
    int yx_num = 0;
    string productnamem;
    string Paths;
    private string id;
    private string productname;
    private string probm;
    private string prodw;
    private string prowht;
    private string procon;
    private string YX_Bpic;
    private string YX_Spic;
    private string prospric;
    private string proxxcon;
    private string prodzpric;
    private string Dzstr;
    private string classname;
    private string Prokc;

    private string strgmfs;
    private string stryfdyf;
    private string strgmfspic;
    private string strsf;
    private string strcs;
    private string strbx;



    private string strpinpai;
    private string pinpai;
    private string strsx;
    private string strsxid;
    private string YX_sj;
    /// <summary>
    /// Appended to with += rather than reset; SetHtml is only called with a "top 1" query, so a
    /// single product's lines collect here.
    /// </summary>
    private string strxx;
    private string sysj;
    private string xxqk;
    private string proskin;
    private string yx_zffs;
    private string comity;
    private string num;
    private string yx_userqq;

    /// <summary>
    /// Set by SetHtml from the product row; nextID_Click and product_sx declare locals of the same
    /// name that hide it.
    /// </summary>
    private int classid;
    
    /// <summary>
    /// Compared with the seller id in SetHtml: equal means the owner view of messages, and 0 means
    /// the visitor is not logged in.
    /// </summary>
    private int yx_reuserid;
    private int YXProyb;
    private int YX_Progmfs;
    private int YX_Proyfdyf;
    private int yx_sf;
    private int yx_cs;
    private int YXviewnum;
    private int userid;
    private int YX_Probx;
    private int YX_Prohp;
    private int YX_cSendType;

    private int YX_Proyxq;
    private int skinid;
    private int yx_zt;
    private int CH_ID;

    private double YX_Propy;
    private double YX_Prokd;

    private int kcnum;
    private int endnum;

    private string Hope_gmfs;
    private string Hope_xxjl;


    /// <summary>
    /// Runs checknum before anything else on every request, postbacks included, so the 100-product
    /// limit is enforced before any button handler can run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        checknum();
        if (!IsPostBack)
        {
            //产品类别选择框数据取出
            ddl.Items.Clear();
            // Placeholder first item; the entries after it come from the cookie.
            ddl.Items.Add("曾经用过的类别");
            if (Request.Cookies["use"] != null)
            {
                // The cookie value is a comma-separated list of category ids, written by
                // nextID_Click under the key "classid", e.g. "5,9,12".
                string a = Request.Cookies["use"].Values[0].ToString();
                string[] b = a.Split(',');
                foreach (string c in b)
                {
                    // Single quotes in the cookie value are doubled before it goes into the query;
                    // ids that match no category return no row and are skipped.
                    string sql = "select YX_ClassName from YX_productClass where YX_ID='" + c.Replace("'", "''") + "' ";
                    SqlDataAdapter ada = new SqlDataAdapter(sql, Exc_sql.con);
                    DataSet ds1 = new DataSet();
                    ada.Fill(ds1, "tbl");
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        ListItem itm = new ListItem();
                        itm.Text = ds1.Tables[0].Rows[0]["YX_ClassName"].ToString();
                        // The item keeps the raw id from the cookie as its value, so picking it
                        // yields the same id that was stored.
                        itm.Value = c.ToString();
                        ddl.Items.Add(itm);
                    }
                }
            }
            //商品类别end.

            //商品发布类型
            string type = Request.QueryString["cSellType"].ToString();
            // The sale type must be in the query string; it is kept in a hidden field so
            // nextID_Click can still read it after the postback, where 1 means fixed price and any
            // other number means auction.
            HiddenField1.Value = type;
            // Shows the category-selection step; nextID_Click hides it again once a category is
            // accepted.
            selectype.Visible = true;
            
        }
    }
    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB Db = new DrabeTra.SolsaLio_DB();
        // Returns whatever System_Title gives, for use as a string in the page.
        string StrUrl = Db.System_Title();
        return StrUrl;
    }
    /// <summary>
    /// Builds the root-category list box as raw HTML; the row selected through the YX_ID request
    /// value comes out pre-selected.
    /// </summary>
    public string ss()
    {
        Exc_sql.Open();
       
        // Only root categories (yx_parentid=0) are read, ordered by root and then by their order
        // number.
        string strs = "select * from YX_productClass where yx_parentid=0 order by YX_RootID,YX_OrderID ";
        SqlDataAdapter mct = new SqlDataAdapter(strs, Exc_sql.con);
        DataSet ds = new DataSet();
        mct.Fill(ds, "Html");
        DataTable dt = ds.Tables["Html"];

        string str = "";
        int yx_classid = 0;
        // With no YX_ID value the selected id is 0, so no option is pre-selected unless a category
        // has id 0; Convert.ToInt16 throws an OverflowException for ids above 32767.
        if (Request["YX_ID"] == null)
        {
            yx_classid = 0;
        }
        else
        {
            yx_classid = Convert.ToInt16(Request["YX_ID"]);
        }

        // size=14 makes it a list box; changing it calls the client function load with the chosen
        // id and the target DropDownList2, which loads the next level.
        str = "<select style='width:180px;' size=14 id=classroot name=classroot onchange=load(this.options[this.selectedIndex].value,'DropDownList2',1)>";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            string str2 = null;
            if (yx_classid == Convert.ToInt16(dr["YX_ID"]))
            {
                str = str + "<option value=" + dr["YX_ID"] + " selected=selected>";
            }
            else
            {
                str = str + "<option value=" + dr["YX_ID"] + ">";
            }
            
            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                // Root entries get a trailing "-->" after the name to show that sub-levels follow.
                str = str + "&nbsp;" + dr["YX_ClassName"].ToString() + "-->";

            }
            else
            {
                int x = Convert.ToInt16(dr["YX_DePath"]);
                for (int j = 0; j < x; j++)
                {
                    str2 += "&nbsp;&nbsp;";
                }
                str = str + str2 + "├" + dr["YX_ClassName"].ToString();
            }
            str = str + "</option>";
        }
        // The adapter has already filled the table, so the connection can be closed before the
        // rest of the markup is appended.
        Exc_sql.Close();
        str = str + "</select>";
        return str;
        
        
    }
    /// <summary>
    /// Second step of publishing: it checks that a category was picked, shows the fixed-price or
    /// auction fields, finds the deepest chosen level and records it in the "use" cookie.
    /// </summary>
    protected void nextID_Click(object sender, EventArgs e)
    {
        //判断商品属性.

        int classid = 0;
        // An empty classroot is rejected here; a missing one reaches Convert.ToInt32(null), which
        // returns 0, so both a missing value and "0" give the same error text.
        if (Request["classroot"] == "")
        {
            Error.Text = "请选择商品分类";
        }
        else if (Convert.ToInt32(Request["classroot"]) == 0)
        {
            Error.Text = "请选择商品分类";
        }
        else
        {
            // Reads the sale type kept by Page_Load: 1 shows the fixed-price block and sets
            // yx_gmfs to "1"; any other value makes the quantity read-only, shows the auction
            // block and sets yx_gmfs to "2". Button1_Click later subtracts 1, so 0 or 1 is stored.
            int i = Convert.ToInt32(HiddenField1.Value);
            if (i == 1)//一口价
            {
                Image1.ImageUrl = "~/images/upload_btn_fixup.gif";
                aprice.Visible = true;
                yx_gmfs.Value = "1";
            }
            else
            {
                Image1.ImageUrl = "~/images/upload_btn_drift.gif";
                dwNum.ReadOnly = true;
                Auction.Visible = true;
                yx_gmfs.Value = "2";
            }
            // The back link rebuilds the first-step URL with the same sale type.
            HyperLink1.NavigateUrl = "YX_sell_type.aspx?cSellType=" + i;
            classid = Convert.ToInt32(Request["classroot"]);
            // The most specific level wins: select2, then select1, then DropDownList2, then
            // classroot. Example: classroot=3, DropDownList2=17 and select1 and select2 empty
            // gives classid 17.
            if (Request["select2"] != "" && Request["select2"] != null)
            {
                classid = Convert.ToInt32(Request["select2"]);
            }
            else if (Request["select1"] != "" && Request["select1"] != null)
            {
                classid = Convert.ToInt32(Request["select1"]);
            }
            else if (Request["DropDownList2"] != "" && Request["DropDownList2"] != null)
            {
                classid = Convert.ToInt32(Request["DropDownList2"]);
            }
            else
            {
                classid = Convert.ToInt32(Request["classroot"]);
            }


            // The brand block is shown only when at least one brand lists this category (see
            // product_ppdis).
            if (product_ppdis(classid))//判断品牌显示
            {
                pp.Visible = true;
            }

            // The attribute block is shown only when product_sxdis finds attributes for this
            // category.
            if (product_sxdis(classid))//判断产品属性
            {
                sx.Visible = true;
            }
            // This hidden value carries the chosen category to Button1_Click and to product_sx on
            // the next postback.
            yx_classid.Value = classid.ToString();
            // Breadcrumb text of the category and its ancestors, built by display_root.
            classroot.Text = display_root(classid);
            selectype.Visible = false;
            insertpro.Visible = true;
            //产品类型统计
            Shopclass1.userid = top_vip1.user_id;
        }
        // A category already in the cookie returns at once, leaving the cookie and its expiry
        // unchanged. Example: cookie "5,9" with classid 9 returns, while classid 12 turns it into
        // "5,9,12".
        if (Request.Cookies["use"] != null)
        {
            string a = Request.Cookies["use"].Values[0].ToString();
            string[] b = a.Split(',');
            foreach (string s in b)
            {
                if (s.ToString() == classid.ToString())
                {
                    return;
                }
            }

            string liststr = Request.Cookies["use"].Values[0].ToString() + "," + classid.ToString();
            // Clears every cookie queued on this response before "use" is added again with the
            // longer list.
            Response.Cookies.Clear();
            Response.Cookies["use"].Values.Add("classid", liststr.ToString());
            // The list lives for one day from the latest addition.
            Response.Cookies["use"].Expires = DateTime.Now.AddDays(1);
        }
        else
        {
            // With no cookie yet, the list starts with just this id.
            Response.Cookies["use"].Values.Add("classid", classid.ToString());
            Response.Cookies["use"].Expires = DateTime.Now.AddDays(1);
        }

    }
    /// <summary>
    /// Builds the breadcrumb "ancestor&gt;&gt;ancestor&gt;&gt;name" for a category. It reads the
    /// name, the comma-separated parent path and the depth, then looks up each id in the path.
    /// Example: path "1,4" with names A and B for category C gives "A&gt;&gt;B&gt;&gt;C"; an
    /// unknown id gives an empty string.
    /// </summary>
    private string display_root(int classid)
    {
        string sql = "select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id=" + classid + "";
        SqlDataReader sdr = Exc_sql.Re_dr(sql);
        string str = "";
        string str1 = "";
        string r = ""; int k = 0;
        string s = "";
        if (sdr.Read())
        {
            // Column positions follow the select list: 1 is the name, 2 the parent path and 3 the
            // depth.
            r = sdr[2].ToString();
            str += sdr[1].ToString();
            k = System.Convert.ToInt32(sdr[3]);
        }
        sdr.Close();
        // Depth 0 is a root category, so its own name is the whole breadcrumb.
        if (k > 0)
        {
            string[] arr1 = r.Split(',');
            for (int i = 0; i < arr1.Length; i++)
            {
                Exc_sql.Open();
                sql = "select yx_id,yx_classname from YX_productclass where yx_id=" + arr1[i] + "";
                sdr = Exc_sql.Re_dr(sql);
                if (sdr.Read())
                {
                    // Ids in the path that match no row add nothing, so the remaining names still
                    // join up.
                    str1 = str1 + sdr[1].ToString() + ">>";
                }
                sdr.Close();
            }
        }
        str = str1 + str;
        return str;
    }
    /// <summary>
    /// Renders the attribute inputs for the category held in the hidden yx_classid field; that
    /// field is read only when classroot was posted, otherwise category 0 is used.
    /// </summary>
    public string product_sx()
    {
        int classid = 0;
        string parientcsid = "";
        string sql = "";
        if (Request["classroot"] != null)
        {
            classid = Convert.ToInt32(yx_classid.Value);
        }

        Exc_sql.Open();
        // When the category names another category in yx_paientcsid, that category's attributes
        // are listed instead of its own.
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader sdr1 = Exc_sql.Re_dr(sql);
        if (sdr1.Read())
        {
            parientcsid = sdr1[0].ToString();
        }
        sdr1.Close();

        if (parientcsid == "" || parientcsid == null)
        {
            // The nested query returns the top-level attribute rows (yx_parentid=0) of the
            // category that have at least one child row; those children are the selectable values.
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
        }
        else
        {
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + parientcsid + " and yx_parentid=0 ))";
        }
        
        SqlDataAdapter mct = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        mct.Fill(ds, "yx_prosx");
        DataTable dt = ds.Tables[0];
        string sxstr = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            DataRow dr = dt.Rows[i];
            // Each attribute gets its name and a colon, followed by either a select or checkboxes.
            sxstr = sxstr + dr["yx_name"].ToString()+":";
            sql = "select * from yx_prosx where yx_parentid=" + dr["yx_id"] + "";
            // The reader for this attribute's values is opened before the branch and closed at the
            // end of both branches.
            SqlDataReader sdr = Exc_sql.Re_dr(sql);
            // yx_check=1 gives a single-choice select whose "请选择" (please choose) option has value
            // 0; any other value gives checkboxes.
            if (Convert.ToInt32(dr["yx_check"])==1)
            {
 	            sxstr += "<select name=prosx><option value='0'>请选择</option>";
                while (sdr.Read())
                {
	                sxstr += "<option value="+sdr["yx_id"]+">"+sdr["yx_name"].ToString()+"</option>";
                }
                sxstr +="</select><br>";
                sdr.Close();
            }
            else
            {
	            while (sdr.Read())
	            {
	                // Every select and checkbox is named prosx, so the browser posts all chosen
	                // ids as one comma-joined value; Button1_Click stores it and SetHtml splits it
	                // again, skipping "0".
	                sxstr += "<input type=checkbox name=prosx value=" + sdr["yx_id"] + ">" + sdr["yx_name"].ToString()+"";
	            }
                sxstr +="<br>";
                sdr.Close();
            }
        }
        return sxstr;
    }
    /// <summary>
    /// Renders the brand select for the current category. Later request fields override earlier
    /// ones, so Select2 wins over Select1, DropDownList2 and classroot. Unlike nextID_Click, a
    /// field that is present but empty still replaces the value.
    /// </summary>
    public string product_pp()
    {
        string classid = "";
        if (Request["classroot"] != null)
        {
            classid = Request["classroot"];
        }
        if (Request["DropDownList2"] != null)
        {
            classid = Request["DropDownList2"];
        }
        if (Request["Select1"] != null)
        {
            classid = Request["Select1"];
        }
        if (Request["Select2"] != null)
        {
            classid = Request["Select2"];
        }
        // Matches the id as a substring anywhere in the brand's stored category list, with quotes
        // doubled before concatenation.
        string sql = "select yx_id,yx_pinpainame from yx_pinpai where yx_classid like '%" + classid.Replace("'", "''") + "%'";
        string ppstr = "";
        SqlDataReader sdr = Exc_sql.Re_dr(sql);
        // Option value 0 means no brand; SetHtml skips a brand id of "0".
        ppstr += "<select name=propp><option value='0'>请选择</option>";
        while (sdr.Read())
        {
            ppstr += "<option value=" + sdr["yx_id"].ToString() + ">" + sdr["yx_pinpainame"].ToString() + "</option>";
        }
        ppstr += "</select>";
        sdr.Close();
        return ppstr;
    }
    /// <summary>
    /// Reports whether any brand lists this category. Commas are added on both sides of the stored
    /// list so that only a whole element matches: with yx_classid "3,11", category 11 tests
    /// ",3,11," against "%,11,%" and matches, while category 1 does not.
    /// </summary>
    public bool product_ppdis(int classid)
    {
        string sql = "select count(yx_id) from yx_pinpai where ','+yx_classid+',' like '%,"+classid+",%'";
        int bool1 = Exc_sql.YX_Execint(sql);
        if (bool1==0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }
    /// <summary>
    /// Reports whether the category has attributes to show: true at once when it names another
    /// category to take attributes from, otherwise the result of running the same attribute query
    /// as product_sx through YX_Execint, treated as zero or non-zero.
    /// </summary>
    public bool product_sxdis(int classid)
    {
        string sql = "";
        string parientcsid ="";
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader sdr1 = Exc_sql.Re_dr(sql);
        if (sdr1.Read())
        {
            parientcsid = sdr1[0].ToString();
        }
        sdr1.Close();
        if (parientcsid != "" && parientcsid!=null)
        {
            return true;
        }
        sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
        int bool1 = Exc_sql.YX_Execint(sql);
        if (bool1 == 0)
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Final step of publishing: it checks the member's quota, reads and converts the posted
    /// fields, saves the product, generates its static page and shows a panel linking to it.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int yx_userid = top_vip1.user_id;

        #region 判断商品发布的数量
        // Rank 2 members look up their shop level; everyone else keeps level 0 and the default
        // name "注册会员" (registered member).
        string sql = "select yx_userrank from YX_UserInfo where yx_userid=" + yx_userid + "";
        int rank = 0;
        int yx_shopdj = 0;
        int yx_fbnum = 0;
        string username = "注册会员";
        SqlDataReader sdr = Exc_sql.Re_dr(sql);
        if (sdr.Read())
        {
            rank = Convert.ToInt32(sdr["yx_userrank"]);
            sdr.Close();
            if (rank == 2)
            {
                sql = "select yx_shopdj from yx_shop where yx_shopuserid=" + yx_userid + "";
                yx_shopdj = Exc_sql.YX_Execint(sql);
            }
        }
        else
        {
            sdr.Close();
        }
        // The quota comes from the YX_Store row whose id is the shop level, including level 0 for
        // members without a shop.
        sql = "select yx_num from YX_Store where yx_id=" + yx_shopdj + "";
        yx_fbnum = Exc_sql.YX_Execint(sql);
        // For a shop owner, the greeting uses the store-level name instead of the default.
        if (yx_shopdj != 0)
        {
            sql = "select yx_name from YX_Store where yx_id=" + yx_shopdj + "";
            username = Exc_sql.YX_GetObj(sql).ToString();

        }
        sql = "select count(yx_id) as num from YX_Product where yx_userid=" + yx_userid + "";
        int userpronum = Exc_sql.YX_Execint(sql);
        // yx_shopopen from the first yx_webinfo row switches the quota: it is enforced only when
        // the value is 0.
        sql = "select top 1 yx_shopopen from yx_webinfo";

        int tempshop = Exc_sql.YX_Execint(sql);
        if (tempshop == 0)
        {
            // Example: a quota of 20 and 20 existing products gives the message and Response.End,
            // so the request stops and nothing is saved.
            if (userpronum >= yx_fbnum)
            {

                DrabeTra.DrabeTra_fc.Show_Msg(username + "您好！你的发布量已经达标(当前发布量是" + yx_fbnum + ")，想发布更多可以到增值服务升级！谢谢", "YX_Entrust.aspx");
                Response.End();
            }
        }
        #endregion

        //商品的定义.
        int yx_gmfs = 0,
            classid = 0;
        string productname = "",
            strsx = "",
            strpp = "", YX_Spic = "", procon = "";


        int yx_skin = 0,
            num = 0,
            tgnum = 0,
            yx_yxq = 0,
            yx_sf = 0,
            yx_cs = 0,
            yx_yb = 0,
            yx_bx = 0,
            yx_hp = 0,
            shopclass = 0,
            sj = 0,
            yx_fyjff = 0;
        double yx_py = 0,
            yx_kd = 0,
            EMS = 0,
            fprice = 0,
            YX_Proyj = 0,
            YX_jjpd = 0;
        int MeiRenLimitBuy = 0;

        int YX_cSendType = 0;


        if (Request["yx_classid"] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择商品分类");
        }

        else
        {
            // Posted from the hidden field that nextID_Click filled with the chosen category.
            classid = Convert.ToInt32(Request["yx_classid"]);
        }
        // Ticking CheckBox1 makes this a group buy; the group quantity must not exceed the product
        // quantity posted in dwNum.
        if (CheckBox1.Checked == true)
        {
            if (Request["num"] == null || Request["num"] == "")
            {
                DrabeTra.DrabeTra_fc.Show_Msg("请输入团购数量");
            }
            else
            {
                tgnum = Convert.ToInt32(Request["num"]);
                // Convert.ToInt32 on a missing dwNum gives 0, so any positive group quantity
                // counts as too large then.
                if (tgnum > Convert.ToInt32(Request.Form["dwNum"]))
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("团购数量超出商品数量");
                }
            }
        }

        if (Request.Form["stitle"] == null)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请填写商品名称");
        }
        else
        {
            productname = Request.Form["stitle"].ToString();
        }
        if (Request.Form["prosx"] != null)
        {
            // The comma-joined list of attribute ids from the inputs built by product_sx.
            strsx = Request.Form["prosx"].ToString();
        }
        if (Request.Form["propp"] != null)
        {
            strpp = Request.Form["propp"].ToString();
        }
        if (Request.Form["content"] != null)
        {
            procon = Request.Form["content"].ToString();
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请填写商品说明");
        }


        //yx_proskin
        yx_skin = Convert.ToInt32(Request.Form["SkinStyle"]);
        if (Request.Form["dwNum"] != null)
        {
            if (DrabeTra.DrabeTra_fc.RteNum(Request.Form["dwNum"].ToString()) == false)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("商品数量必须为数字");
            }
            else
            {
                // The quantity is converted only after RteNum has accepted the text as a number.
                num = Convert.ToInt32(Request.Form["dwNum"]);
            }
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请填写商品数量");
        }
        // Fields converted without a null check become 0 when missing and raise a FormatException
        // when they hold text that is not a number.
        yx_yxq = Convert.ToInt32(Request.Form["dwValidDuration"]);
        if (Request.Form["prov"] != null)
        {
            yx_sf = Convert.ToInt32(Request.Form["prov"]);
        }
        if (Request.Form["city"] != null)
        {
            yx_cs = Convert.ToInt32(Request.Form["city"]);
        }
        yx_yb = Convert.ToInt32(Request.Form["cNewType"]);
        yx_bx = Convert.ToInt32(Request.Form["cRepairType"]);
        yx_hp = Convert.ToInt32(Request.Form["cInvoiceType"]);

        if (Request.Form["sShopClassid"] != null)
        {
            shopclass = Convert.ToInt32(Request.Form["sShopClassid"]);
        }
        sj = Convert.ToInt32(Request.Form["pro_sjsj"]);

        yx_fyjff = Convert.ToInt32(Request.Form["cTransportType"]);
        if (Request.Form["dwNormalMailPrice"] != null)
        {
            yx_py = Convert.ToDouble(Request.Form["dwNormalMailPrice"]);
        }
        if (Request.Form["dwExpressMailPrice"] != null)
        {
            yx_kd = Convert.ToDouble(Request.Form["dwExpressMailPrice"]);
        }
        if (Request.Form["dwEMSMailPrice"] != null)
        {
            EMS = Convert.ToDouble(Request.Form["dwEMSMailPrice"]);
        }
        // The fixed price is read only when present and non-empty, so an auction form without it
        // keeps 0 here.
        if (Request.Form["dwPrice_bin"] != null && Request.Form["dwPrice_bin"] != "")
        {
            fprice = Convert.ToDouble(Request.Form["dwPrice_bin"]);
        }
        if (Request.Form["dwOpNum"] != null)
        {
            MeiRenLimitBuy = Convert.ToInt32(Request.Form["dwOpNum"]);
        }
        if (Request.Form["dwPrice_auc"] != null && Request.Form["dwPrice_auc"] != "")
        {
            YX_Proyj = Convert.ToDouble(Request.Form["dwPrice_auc"]);
        }
        if (Request.Form["dwPriceToAdd"] != null && Request.Form["dwPriceToAdd"] != "")
        {
            YX_jjpd = Convert.ToDouble(Request.Form["dwPriceToAdd"]);
        }
        // The payment choice from the radio buttons built by Transactions; SetHtml later maps 1, 2
        // and 3 to offline methods and every other value to online payment.
        YX_cSendType = Convert.ToInt32(Request.Form["cSendType"]);

        if (Request.Form["yx_gmfs"] != null)
        {
            // The hidden value 1 or 2 from nextID_Click becomes 0 (fixed price) or 1 (auction),
            // the coding SetHtml tests in YXProgmfs.
            yx_gmfs = Convert.ToInt32(Request.Form["yx_gmfs"]) - 1;
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误");

        }
        // For an auction, the stored price is the starting bid, replacing any fixed price.
        if (yx_gmfs == 1)
        {
            fprice = YX_Proyj;
        }

        //商品图片上传
        if (photo.FileName != null && photo.FileName != "")
        {
            // The small picture is saved under YX_UpFile\Small, only with the listed extensions
            // and with FileLength set to 500; the new file name generated by the uploader is what
            // gets stored.
            UploadFilePic up = new UploadFilePic();
            up._dirUrl = "\\YX_UpFile\\Small\\";
            up._weburl = "YX_UpFile/Small/";
            up._PicType = "jpeg|jpg|bmp|gif";
            up.FileLength = 500;
            up.UploadPic(photo);
            YX_Spic = up._NewFileName;
        }



        string comity = "";
        // The exact text "团购" (group buy) marks a group-buy product; SetHtml compares against this
        // same string.
        if (CheckBox1.Checked == true)
        {
            comity = "团购";
        }
        DrabeTra.SolsaLio_Product hp = new DrabeTra.SolsaLio_Product();
        // The product object is opened before the properties are set and closed right after
        // Add_Praduct writes the row.
        hp.Open();
        hp.YXUserid = yx_userid;
        hp.YXClass = classid;
        hp.YXProductName = productname;
        // yx_openstart is copied from the oldest product row; it also decides below whether the
        // link points to the static page or the dynamic one.
        int yx_openstart = Exc_sql.YX_Execint("select top 1 yx_openstart from YX_Product order by yx_id ASC");
        hp.YXOpenstart = yx_openstart;
        hp.YXProsxid = strsx;
        hp.YXproskin = yx_skin;
        hp.YXPinPai = strpp;
        hp.YXSpic = YX_Spic;
        hp.YXProCon = procon;
        hp.YXYnNum = num;
        hp.YXProyxq = yx_yxq;
        hp.YXProsf = yx_sf;
        hp.YXProcs = yx_cs;
        hp.YXProyb = yx_yb;
        hp.YXProbx = yx_bx;
        hp.YXProhp = yx_hp;
        hp.YXProSHopclass = shopclass;
        hp.YXsj = sj;
        hp.YXProyfdyf = yx_fyjff;
        hp.YXPropy = yx_py;
        hp.YXProkd = yx_kd;
        hp.YXEMS = EMS;
        hp.YXProPrice = fprice;
        hp.YXProgmcount = MeiRenLimitBuy;
        hp.YXProjjpd = YX_jjpd;
        hp.YXProjyfs = YX_cSendType;
        hp.YXProgmfs = yx_gmfs;
        hp.comitys = comity;
        hp.yx_num = tgnum;

        hp.Add_Praduct();
        hp.Close();



        // Generates the static page for this member's product with the highest yx_id, which is
        // expected to be the row just added.
        SetHtml("select top 1 * from yx_product where yx_userid=" + top_vip1.user_id + " order by yx_id desc");

        // Swaps the form for the result panel.
        panel3.Visible = true;
        insertpro.Visible = false;


        // The same "newest product" query supplies the id for the link.
        int proid = Exc_sql.YX_Execint("select top 1 yx_id from yx_product where yx_userid=" + top_vip1.user_id + " order by yx_id desc");
        string StrShow = "";
        // With yx_openstart 1 the link goes to the file SetHtml has just written; otherwise it
        // goes to the dynamic product page with the id in the query string.
        if (yx_openstart == 1)
        {
            StrShow = "../shops/ShowProduct_" + proid + ".html";
        }
        else
        {
            StrShow = "../ShowProduct.aspx?YX_MID=" + proid + "";
        }

        HyperLink2.NavigateUrl = StrShow.ToString();
        Exc_sql.Close();

    }

    /// <summary>
    /// Builds the payment-method radio buttons, all named cSendType, whose value Button1_Click
    /// stores. Online methods (6, 4, 5) are offered only when the member has an enabled
    /// YX_Onlinepayment row; the offline methods 1, 2 and 3 are always offered.
    /// </summary>
    public string Transactions()
    {
        //支付系统

        int yx_bool = Exc_sql.YX_Execint("select count(*) from YX_Onlinepayment where YX_Hankok=1 and yx_userid=" + top_vip1.user_id + "");
        string yx_zffs = "";
        if (yx_bool > 0)
        {
            string yx_zfsql = "select * from YX_Onlinepayment where YX_Hankok=1 and yx_userid=" + top_vip1.user_id + "";
            SqlDataReader yx_zfsqldr = Exc_sql.Re_dr(yx_zfsql);
            while (yx_zfsqldr.Read())
            {
                // Value 6 is added and checked when either the user name and key pair or the
                // account field is filled.
                if (yx_zfsqldr["YX_CaiFuTongUser"].ToString() != "" && yx_zfsqldr["YX_CaiFuTongKey"].ToString() != "")
                {
                    yx_zffs += "<input type=radio value = 6  name=cSendType checked ><font style=color:#FF0000>财付通支付（推荐）</font><br>";
                }
                else if (yx_zfsqldr["YX_CaiFuTongZH"].ToString() != "")
                {
                    yx_zffs += "<input type=radio value = 6  name=cSendType checked><font style=color:#FF0000>财付通支付（推荐）</font></br>";
                }
                if (yx_zfsqldr["YX_AdiUser"].ToString() != "")
                {

                    // Value 4 is added when the YX_AdiUser field is filled.
                    yx_zffs += "<input type=radio value = 4  name=cSendType >支付宝支付<br>";

                }
                if (yx_zfsqldr["YX_HanKUser"].ToString() != "" && yx_zfsqldr["YX_HankXX"].ToString() != "")
                {
                    // Value 5 needs both the YX_HanKUser and YX_HankXX fields.
                    yx_zffs += "<input type=radio value = 5  name=cSendType >网银支付<br>";
                }
            }
            // The offline options are appended after the loop, once, with none of them checked in
            // this branch.
            yx_zffs += "<input type=radio value = 1 name=cSendType >款到发货&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;（支持银行转帐、邮局汇款等）<br /><input type=radio value = 2  name=cSendType>货到付款&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; （支持物流公司代收货款）<br />";

            yx_zffs += "<input type=radio value = 3 name=cSendType>见商品详情描述<br />";
            yx_zfsqldr.Close();
        }
        else
        {

            // Without an enabled online-payment row, the first offline option is checked so that a
            // value is always posted.
            yx_zffs = "<input type=radio value = 1 name=cSendType checked>款到发货&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;（支持银行转帐、邮局汇款等）<br />";

            yx_zffs += "<input type=radio value = 2  name=cSendType>货到付款&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp; （支持物流公司代收货款）<br />";

            yx_zffs += "<input type=radio value = 3 name=cSendType>见商品详情描述<br />";

        }
        return yx_zffs;

    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        DrabeTra.DrabeTra_fc.Show_Msg("ds");
    }

    /// <summary>
    /// 静态化生成
    /// </summary>
    /// <param name="sql"></param>
    private void SetHtml(string sql)
    {

        // Loads the rows named by the caller's query; Button1_Click passes a "top 1" query, so the
        // loop runs once for the new product.
        SqlDataAdapter mct = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        mct.Fill(ds, "SetMod");
        DataTable dt = ds.Tables["SetMod"];
        // Measures the whole loop; it is stopped after the loop ends.
        stw.Start();
        for (int j = 0; j < dt.Rows.Count; j++)
        {
            DataRow dr = dt.Rows[j]; //更新静态化状态
            // Marks the product as statically generated before its page is built.
            sql = "update YX_Product set yx_sstart=1 where yx_id=" + dr["yx_id"] + "";
            Exc_sql.YX_ExecSql(sql);


            // Seeds the class, name and id fields from the row; the class is overwritten from the
            // loaded product if the try block below gets that far.
            classid = Convert.ToInt32(dr["yx_class"].ToString());
            productname = dr["yx_productname"].ToString();
            id = dr["yx_id"].ToString();


            string templatePath = "";//模板显示
            StringBuilder write_Html = new StringBuilder();//实例化字符串    
            templatePath = Cms.GetAllTag("ShowProduct");//调用单个静态化页面显示  
            templatePath =Cms.GetUserTag(templatePath);//动态标签处理
            templatePath = Cms.ReplaceHtmlTag(templatePath);//静态标签处理
            templatePath = Cms.GetStaticTag(templatePath);//调用静态标签





            //5种购买方式
            pro.updatepaipai();//对过期的拍卖进行降价处理
            // Loads every product property into pro; all later fragments read from it.
            pro.SelectPro(Convert.ToInt32(id));
            // YXsj 0 means the product is on sale; any other value replaces the countdown with
            // "暂未上架" (not yet on sale).
            yx_zt = pro.YXsj;
            comity = pro.comitys;
            yx_num = pro.yx_num;

            YX_sj = pro.addsj;
            YX_Proyxq = pro.YXProyxq;
            //计算添加和结束时间差
            DateTime Strtime = Convert.ToDateTime(YX_sj);
            // The end time is the add time plus the validity in days. Example: added on the 1st
            // with a validity of 7 gives the 8th at the same hour.
            DateTime Endtime = Strtime.AddDays(YX_Proyxq);
            DateTime Nowtime = DateTime.Now;
            TimeSpan TimePro = Endtime.Subtract(Nowtime);
            //拼装销售信息
            strxx = strxx + " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx = strxx + " <LI><B>结束时间：</B> " + Endtime.ToString() + " </LI>";
            // Only the sign of num is tested below: positive means the sale period is still
            // running, and the auction branch treats a negative value as finished.
            int num = pro.Getprosj(YX_sj, YX_Proyxq);
            StringBuilder Showtim = new StringBuilder();
            // The countdown is rendered in the browser by showtime from an external script, which
            // is handed num and the span id time2.
            Showtim.Append("<script type='text/javascript' src='../Include/showtime.js' charset='gb2312'></script>\r\n<span id='time2'></span>\r\n<script>");
            Showtim.Append("\r\nshowtime('time2'," + num + ",1);</script>");

            sysj = Showtim.ToString();

            if (yx_zt != 0)
            {
                sysj = "暂未上架";
            }

            //Query销售情况
            StringBuilder Salesstr = new StringBuilder();
            Salesstr.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center>  <tr align=center>  <td height=24 class=price_list_head>买家</td>  <td class=price_list_head>&nbsp;</td>  <td class=price_list_head>出价</td>  \r\n    <td class=price_list_head>购买数量</td>  <td class=price_list_head>时间</td>  <td class=price_list_head>状 态</td>  </tr>");
            // Any exception in this block is caught and ignored; the fields assigned before it
            // keep their values and the template is still filled.
            try
            {
                YX_Progmfs = pro.YXProgmfs;
                // Fixed price (0) and group buy share this branch. The first argument of
                // showBuyType picks the kind (1 fixed price, 2 group buy, 3 auction) and the
                // second picks the state shown.
                if (YX_Progmfs == 0)//一口价
                {
                    strgmfs = "一口价";
                    if (yx_zt == 0 && comity != "团购")
                    {
                        // A running period with stock left gives state 1, a running period with no
                        // stock gives 3, and an ended period gives 2.
                        if (num > 0 && pro.YXKcNum > 0)//1 秒杀
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,1);</script>";
                        }
                        else if (num > 0 && pro.YXKcNum <= 0)//3 广告
                        {

                            strgmfspic = "<script language=javascript>showBuyType(1,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,3);</script>";
                        }
                        else //2 上架
                        {
                            strgmfspic = "<script language=javascript>showBuyType(1,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(1,2);</script>";
                        }
                    }
                    else if (yx_zt == 0 && comity == "团购")
                    {
                        // Group buy: stock above 0 but below the target gives (2,2), stock at or
                        // above the target gives (2,1), and no stock gives (2,3). Example: with a
                        // target of 10, stock 4 gives (2,2) and stock 10 gives (2,1).
                        if (num > 0 && (pro.YXKcNum > 0 && pro.YXKcNum < pro.yx_num))//团购中
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                        else if (num > 0 && pro.YXKcNum > 0)//团购成功
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,1);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,1);</script>";
                        }
                        else if (num > 0 && pro.YXKcNum <= 0)//团购取消
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,3);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,3);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(2,2);\t</script>";
                            Hope_gmfs = "<script>showBuyType2(2,2);</script>";
                        }
                    }
                    prospric = pro.YXProPrice.ToString();
                    // The sold count and the stock come straight from the product.
                    xxqk = "<DIV><SPAN class=font_gray>销售情况：</SPAN> 售出<SPAN class='number b fontOrange'> "+pro.YXXSNum+" </SPAN>&nbsp;件；还剩&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>"+pro.YXKcNum+"   件</DIV>";
                    // The five newest orders for this product, joined to the buyer's name.
                    sql = "select top 5 yx_reuserid,yx_orderdis,yx_sumprice,yx_sumcount,yx_orderdate,yx_user,yx_userqq from yx_orderform inner join yx_userinfo on yx_orderform.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + id + " order by yx_orderdate desc";
                    SqlDataReader sdr = Exc_sql.Re_dr(sql);
                    yx_userqq = "";
                    while (sdr.Read())
                    {
                        // A non-zero yx_orderdis shows the buyer's contact formatted by
                        // dis_userQQ; 0 shows "(已隐藏)" (hidden).
                        if (Convert.ToInt32(sdr["yx_orderdis"]) != 0)
                        {
                            yx_userqq = Cms.dis_userQQ(Convert.ToInt32(sdr["yx_userqq"]));
                        }
                        else
                        {
                            yx_userqq = "(已隐藏)";
                        }
                        Salesstr.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>" + sdr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + yx_userqq + "</td>  <td class=price_list_main>" + sdr["yx_sumprice"] + " </td><td class=price_list_main>" + sdr["yx_sumcount"] + "件 </td>  <td class=price_list_main>" + sdr["yx_orderdate"] + "</td>  <td class=price_list_main>成功 </td>  </tr>  ");
                    }
                    Salesstr.Append("</table>");
                    sdr.Close();
                    sdr.Dispose();
                    Hope_xxjl = Salesstr.ToString();
                }
                else//拍卖价
                {
                    strgmfs = "拍卖价";
                    // Auction states: (3,1) while running with stock, (3,3) once the time or the
                    // stock is over, and (3,2) when not on sale.
                    if (yx_zt == 0)
                    {
                        if (num > 0 && pro.YXKcNum > 0)
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,1);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,1);</script>";
                        }
                        else
                        {
                            strgmfspic = "<script language=javascript>showBuyType(3,3);</script>";
                            Hope_gmfs = "<script>showBuyType2(3,3);</script>";
                        }
                    }
                    else
                    {
                        strgmfspic = "<script language=javascript>showBuyType(3,2);</script>";
                        Hope_gmfs = "<script>showBuyType2(3,2);</script>";
                    }
                    xxqk = "<DIV id=qsjg><SPAN class=font_gray>初始价格：</SPAN><SPAN class='number b fontOrange'> " + pro.YXProPrice + "</SPAN>&nbsp;元；加价幅度&nbsp;<SPAN class='number b fontOrange' id=auction_num></SPAN>" + pro.YXProjjpd + "  元</DIV>";

                    // The five newest bids, most recent first, so the first row read is the
                    // current leader.
                    sql = "select top 5 yx_reuserid,yx_reusercj,yx_adddate,yx_user,yx_userqq from yx_paipai inner join yx_userinfo on yx_paipai.yx_reuserid=yx_userinfo.yx_userid where yx_proid=" + id + " order by yx_adddate desc";
                    SqlDataReader sdr = Exc_sql.Re_dr(sql);
                    yx_userqq = "";
                    string zt = "";
                    for (int I = 1; sdr.Read(); I++)
                    {
                        yx_userqq = Cms.dis_userQQ(Convert.ToInt32(sdr["yx_userqq"]));
                        // The first bid is shown as the winner when the period has ended (num
                        // below 0), as leading while it runs; every other bid is shown as out.
                        if (I == 1 && num < 0)
                        {
                            zt = "成功购卖<img src=../images/okhank.gif>";
                        }
                        else
                        {
                            if (I == 1)
                            {
                                zt = "领先<img src=../images/okhank.gif>";
                            }
                            else
                            {
                                zt = "出局";
                            }
                        }
                        Salesstr.Append("<tr align=center class=LineBg0>  <td height=30 class=price_list_main width='20%'>" + sdr["yx_user"] + "</td><td align=left class=price_list_main style=color:#808080>" + yx_userqq + "</td>  <td class=price_list_main>" + sdr["yx_reusercj"] + " </td><td class=price_list_main>1件 </td><td class=price_list_main>" + sdr["yx_adddate"] + "</td>  <td class=price_list_main> " + zt + "</td>  </tr>  ");
                    }
                    Salesstr.Append("</table>");
                    sdr.Close();
                    sdr.Dispose();
                    Exc_sql.Close();
                    Hope_xxjl = Salesstr.ToString();


                    // The highest bid becomes the shown price; an empty result string falls back
                    // to the starting price.
                    Object zgj = Exc_sql.YX_GetObj("select max(yx_reusercj) from yx_paipai where yx_proid=" + id + "");
                    if (zgj.ToString() != null && zgj.ToString() != "")
                    {
                        prospric = zgj.ToString();
                    }
                    else
                    {
                        prospric = pro.YXProPrice.ToString();
                    }
                }

                //计算价格
                YX_Proyfdyf = pro.YXProyfdyf;
                // Freight type 1 shows no freight line; any other value shows the surface and
                // express costs (the EMS cost is not shown here).
                if (YX_Proyfdyf == 1)
                {
                    stryfdyf = "";
                }
                else
                {
                    YX_Propy = pro.YXPropy;
                    YX_Prokd = pro.YXProkd;
                    stryfdyf = "<DIV id=trMailType><SPAN class=font_gray>运\u3000\u3000费：</SPAN> " + YX_Propy + " 元(平邮) 或 " + YX_Prokd + " 元(快递)</DIV>";

                }


                yx_sf = pro.YXProsf;
                yx_cs = pro.YXProcs;

                // Province and city ids are each turned into a name by the same province lookup,
                // and the two names are joined.
                if (yx_sf != 0)
                {
                    strsf = DrabeTra.DrabeTra_CMS.province(yx_sf);
                }
                if (yx_cs != 0)
                {
                    strcs = DrabeTra.DrabeTra_CMS.province(yx_cs);
                }
                strsf = strsf + strcs;
                YXProyb = pro.YXProyb;


                // Types 0 and 1 both read "全新" (new), 2 reads "二手" (second-hand), and any other
                // value reads "陈列品" (display item).
                if (YXProyb == 0)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else if (YXProyb == 2)
                {
                    strbx = "二手";
                }
                else
                {
                    strbx = "陈列品";
                }
                YX_Probx = pro.YXProbx;
                YX_Prohp = pro.YXProhp;
                YX_cSendType = pro.YXProjyfs;
                probm = pro.YBMa;


                if (YX_Probx == 1)
                {
                    strxx += "<LI><B>保\u3000\u3000修：</B> 有保修 </LI>";
                }
                else
                {
                    strxx += "<LI><B>保\u3000\u3000修：</B> 无保修 </LI>";
                }

                if (YX_Prohp == 1)
                {
                    strxx += " <LI><B>发\u3000\u3000票：</B> 有发票 </LI>";
                }
                else
                {
                    strxx += " <LI><B>发\u3000\u3000票：</B> 无发票 </LI>";
                }
                // The default banner says online payment is not supported; only payment types
                // other than 1, 2 and 3 replace it with the supported banner.
                yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=../images/nozfb.gif></td><td>该商品不支持支付宝，请注意交易风险！</td></table>";
                if (YX_cSendType == 1)
                {
                    strxx += " <LI><B>付款方式：</B> 款到发货</LI>";
                }
                else if (YX_cSendType == 2)
                {
                    strxx += " <LI><B>付款方式：</B> 货到付款</LI>";
                }
                else if (YX_cSendType == 3)
                {
                    strxx += " <LI><B>付款方式：</B> 见商品详情描述 </LI>";
                }
                else
                {
                    strxx += " <LI><B>付款方式：</B> 支付宝支付 </LI>";
                    yx_zffs = "<table width='100%' style='border: 1px dashed #DDCF8F;background-color: #FFFFed;'><tr><td><img src=../images/zfb.gif></td><td>此商品支持支付宝，网上汇款免手续费。收货满意后卖家才能拿钱，货款都安全！</td></table>";
                }

                YXviewnum = pro.YXViewNum;
                proname1 = pro.YXProductName;
                prodw = pro.YXProDw;
                prowht = pro.YXProWeight.ToString();
                procon = pro.YXProCon;
                proxxcon = pro.YXProXXCon;
                Dzstr = pro.YXProDZ;
                classid = pro.YXClass;
                YX_Bpic = pro.YXBpic;
                YX_Spic = pro.YXSpic;
                // An empty small-picture path falls back to the shared placeholder image.
                if (YX_Spic == "")
                {
                    YX_Spic = "../images/nopic.gif";
                }
                Prokc = pro.YXKcNum.ToString();
                userid = pro.YXUserid;
                pinpai = pro.YXPinPai;
                strsxid = pro.YXProsxid;
                skinid = pro.YXproskin;


            }
            catch (Exception e)
            {
            }
            finally //不论有无异常都会执行
            {
            }

            //获取类别名称
            sql = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid;
            SqlDataReader sdr3 = Exc_sql.Re_dr(sql);
            if (sdr3.Read())
            {
                classname = sdr3[0].ToString();
            }
            sdr3.Close();

            //获取卖家信息
            sql = "select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            SqlDataReader sdr1 = Exc_sql.Re_dr(sql);
            string yx_userinfo = "";
            string sellerqq = "";
            string username = "";
            try
            {
                if (sdr1.Read())
                {
                    if (sdr1["yx_userqq"].ToString() != null && sdr1["yx_userqq"].ToString() != "")
                    {
                        sellerqq = Cms.dis_userQQ(Convert.ToInt32(sdr1["yx_userqq"]));

                    }
                    username = sdr1["yx_user"].ToString();
                    yx_userinfo = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;<A title=\"" + HttpUtility.HtmlEncode(sdr1["YX_Nickname"].ToString()) + "\" href=../infouser.aspx?uin=" + Server.UrlEncode(sdr1["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(sdr1["YX_Nickname"].ToString()) + " </A></SPAN></DIV><DIV>咨询卖家： <SPAN align=left>" + sellerqq + "</SPAN> </DIV><DIV>卖家信用： <SPAN align=left>" + sdr1["yx_credit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(sdr1["yx_credit"])) + "</SPAN> </DIV><DIV>买家信用： <SPAN align=left>" + sdr1["yx_bcredit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(sdr1["yx_bcredit"])) + "</SPAN> </DIV>";
                    yx_userinfo = yx_userinfo + "<DIV>最近登录： " + sdr1["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + sdr1["YX_Regtime"].ToString() + " </DIV>";
                    // The ID-card icon appears only when YX_Authentication is 1; otherwise the
                    // card says "暂未认证" (not yet verified).
                    if (sdr1["yx_sfzpic"] != null && Convert.ToInt32(sdr1["YX_Authentication"]) == 1)
                    {
                        yx_userinfo += "<DIV>认证信息：<img alt='身份证认证' src=../images/idcard.gif></DIV>";
                    }
                    else
                    {
                        yx_userinfo += "<DIV>认证信息：暂未认证</DIV>";
                    }
                    yx_userinfo = yx_userinfo + "<DIV id=userInfoShop><A href=../showshop.aspx?uin=" + Server.UrlEncode(username) + "><img src=../images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";
                }
            }
            catch (Exception ex)
            {
                // Unlike the earlier try block, a failure here is thrown again with the original
                // as its inner exception; the finally block still closes the reader.
                throw new Exception(ex.Message, ex);
            }
            finally //不论有无异常都会执行
            {
                sdr1.Close();
                sdr1.Dispose();

            }


            // Brand id "0" is the "please choose" value from product_pp, so no brand line is
            // produced for it.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                sql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = Exc_sql.YX_GetObj(sql).ToString();
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品\u3000\u3000牌：</SPAN> " + strpinpai + "</DIV>";
            }


            string strsxfid = "";
            string strsxfname = "";


            if (strsxid != null && strsxid != "")
            {
                // The stored list of attribute value ids, e.g. "0,15,22": "0" and non-numeric
                // parts are skipped, and 15 and 22 each add a line of the form parent name: value
                // name.
                string[] arr1 = strsxid.Split(',');
                for (int k = 0; k < arr1.Length; k++)
                {
                    int sxid;
                    if (arr1[k] != "0" && int.TryParse(arr1[k], out sxid))
                    {
                        // The parent row of the value supplies the attribute name used as the
                        // label.
                        sql = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxid + ") ";

                        strsxfid = Exc_sql.YX_GetObj(sql).ToString();
                        sql = "select yx_name from yx_prosx where yx_id=" + sxid + "";
                        strsxfname = Exc_sql.YX_GetObj(sql).ToString();
                        strsx = strsx + "<LI class= title=" + strsxfid + "><B>" + strsxfid + "：</B>"
                                       + strsxfname + " </LI>";
                    }
                }
            }

            //对商品发布的留言取出
            string strvote = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + id + " and yx_voidtype=1 ";
            // The owner sees the five latest messages, answered or not; everyone else sees only
            // messages that already have a reply.
            if (yx_reuserid == userid)
            {
                strvote += " order by yx_voidhftime desc";
            }
            else
            {
                strvote += " and yx_hfcontent<>'' order by yx_voidhftime desc";
            }
            SqlDataReader sdrvote = Exc_sql.Re_dr(strvote);
            StringBuilder Hopevote = new StringBuilder();
            int s = 0;
            string color = "";
            try
            {
                while (sdrvote.Read())
                {
                    // Rows alternate between white and light grey, starting with white.
                    if (s % 2 == 0)
                    {
                        color = "#ffffff";

                    }
                    else
                    {
                        color = "#F8F8F8";

                    }
                    Hopevote.Append("<table width='100%' border=0 bgcolor=" + color + "><tr><td align=left><a href=../infouser.aspx?uin=" + sdrvote["yx_user"] + ">" + sdrvote["yx_user"] + "</a></td><td width=130>");
                    // The owner gets reply and delete links; the reply link is offered only while
                    // the message has no answer.
                    if (yx_reuserid == userid)
                    {
                        if (sdrvote["yx_hfContent"].ToString() == "")
                        {

                            Hopevote.Append("<a href=../yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(sdrvote["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(sdrvote["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");

                        }
                        else
                        {
                            Hopevote.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(sdrvote["yx_id"]) + " ><img src=images/comm_btn_delete.gif></a>");

                        }

                    }
                    // Question and answer texts are HTML-encoded before they are inserted.
                    Hopevote.Append("</td></tr>" +
                                    "<tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sdrvote["yx_votecontent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + sdrvote["yx_votetiem"] + "]</td></tr>");
                    Hopevote.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(sdrvote["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + sdrvote["yx_voidhftime"] + "]</td></tr></table>");
                    s++;
                }
                // Below the messages, a visitor who is not logged in (0) gets a login prompt, and
                // a logged-in visitor who is not the seller gets a form posting to
                // ShowProduct.aspx with the product and seller ids.
                if (yx_reuserid != userid)
                {
                    if (yx_reuserid == 0)
                    {
                        Hopevote.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        Hopevote.Append("<form action=ShowProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");

                        Hopevote.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：\u00A0（字数在2~120之间） </TD>\r\n" +
                                         "      <TD align=right></TD>\r\n" +
                                         "    </TR>\r\n" +
                                         "    <TR>\r\n" +
                                         "      <TD align=middle colSpan=2><DIV id=hide_msg></DIV>\r\n" +

                                         "          <TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD>\r\n" +
                                         "    </TR>\r\n" +
                                         "    <TR>\r\n" +
                                         "      <TD height=24 colspan=2 align=center>\u00A0\u00A0\r\n" +
                                         "          <INPUT type=submit value= 确\u3000定  name=Submit>\r\n" +
                                         "        \u00A0\u00A0\r\n" +
                                         "      <INPUT type=reset value= 清\u3000空  name=Submit></TD>\r\n" +
                                         "    </TR>\r\n" +
                                         "  </TBODY>\r\n" +
                                         "</TABLE></Form>\r\n");

                    }

                }
            }
            catch
            {
            }
            finally
            {
                sdrvote.Close();
                sdrvote.Dispose();
            }

            // A skin id with a yx_proskin row gives procss/<content>.css; an unknown id or skin 0
            // falls back to defaultskin.
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                Object skc = Exc_sql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                if (skc != null)
                {
                    proskin = "procss/" + skc.ToString() + ".css";
                }
                else
                {
                    proskin = defaultskin();
                }
            }
            else
            {
                proskin = defaultskin();
            }


            // Every generation adds one to the product's view counter.
            sql = "update YX_Product set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id);
            Exc_sql.YX_ExecSql(sql);


            // The template is read and expanded in a fixed order: the page template, then user
            // tags, then HTML tags, then static tags.
            templatePath = Cms.GetAllTag("ShowProduct");//调用单个静态化页面显示  
            templatePath = Cms.GetUserTag(templatePath);//动态标签处理
            templatePath = Cms.ReplaceHtmlTag(templatePath);//静态标签处理
            templatePath = Cms.GetStaticTag(templatePath);//调用静态标签


            // From here on each {$...$} placeholder is replaced with the fragments built above;
            // StringBuilder.Replace replaces every occurrence.
            write_Html.Append(templatePath);//入库品化字符串

            //商品收藏传送参数给模板
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                write_Html.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                write_Html.Replace("{$Hope_pal$}", HttpUtility.HtmlEncode(Request["url"].ToString()));
                write_Html.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"].ToString()));
            }
            else
            {
                write_Html.Replace("{$Hope_pals$}", "");
                write_Html.Replace("{$Hope_pal$}", "");
                write_Html.Replace("{$Hope_palname$}", "");
            }



            // The seller's user name and the class are read again from the database by product id.
            write_Html.Replace("{$Hope_ShopUser$}", Exc_sql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_product where yx_id=" + id + ")").ToString());
            write_Html.Replace("{$Hope_classid$}", Exc_sql.YX_GetObj("select YX_Class from yx_product where yx_id=" + id + "").ToString());
            write_Html.Replace("{$Hope_yx_zffs$}", yx_zffs.ToString());

            write_Html.Replace("{$Hope_proskin$}", proskin.ToString());
            write_Html.Replace("{$Hope_Vote$}", Hopevote.ToString());
            write_Html.Replace("{$Hope_xxjl$}", Hope_xxjl);
            write_Html.Replace("{$Hope_gmfs$}", Hope_gmfs);

            write_Html.Replace("{$yx_sysj$}", sysj);
            write_Html.Replace("{$yx_strxx$}", strxx);
            write_Html.Replace("{$yx_strsx$}", strsx);
            write_Html.Replace("{$strpinpai$}", strpinpai);
            write_Html.Replace("{$YX_struserinfo$}", yx_userinfo);
            write_Html.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            write_Html.Replace("{$YX_bx$}", strbx.ToString());
            write_Html.Replace("{$YX_area$}", strsf.ToString());
            write_Html.Replace("{$YX_xxqk$}", "" + xxqk + "");
            write_Html.Replace("{$YX_strgmfspic$}", strgmfspic);

            write_Html.Replace("{$YX_Proyfdyf$}", stryfdyf);
            write_Html.Replace("{$YX_Progmfs$}", strgmfs);
            write_Html.Replace("{$Hope_Show_Prokc$}", Prokc);
            write_Html.Replace("{$Hope_Show_ProID$}", id);
            write_Html.Replace("{$Hope_Show_ClassName$}", classname);
            write_Html.Replace("{$Hope_Show_ClassID$}", classid.ToString());
            write_Html.Replace("{$Hope_Show_ProSPic$}", YX_Spic);

            // The product name is HTML-encoded, while the descriptions are inserted as stored.
            write_Html.Replace("{$Hope_Show_ProName$}", HttpUtility.HtmlEncode(proname1));
            write_Html.Replace("{$Hope_Show_ProBianMa$}", probm);
            write_Html.Replace("{$Hope_Show_ProDw$}", prodw);
            write_Html.Replace("{$Hope_Show_ProWht$}", prowht);
            write_Html.Replace("{$Hope_Show_Procon$}", procon);
            write_Html.Replace("{$Hope_Show_ProXXcon$}", proxxcon);
            // The price string is converted to a number and rounded half-up to two decimals by
            // C1Round, e.g. 12.345 becomes 12.35.
            write_Html.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());

            write_Html.Replace("{$Hope_Skin$}", Cms.SitSkinName());


            //统计商品数量
            string sqlcount = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";
            // For a group buy the page shows how many more units are needed: the target minus the
            // total ordered. Example: a target of 10 with 7 ordered shows 3; with no orders the
            // sum comes back empty and the full target is shown.
            Object objcount = Exc_sql.YX_GetObj(sqlcount);
            if (objcount.ToString() != "")
            {
                objcount = yx_num - Convert.ToInt32(objcount);
            }
            else
            {
                objcount = yx_num;

            }
            string str1 = "";

            if (comity == "团购")
            {
                str1 = "<div id=dnum name=dnum>还差<font color=red>" + objcount + "</font>件就可以团购了</div>";
            }
            else
            {
                str1 = "";
            }
            write_Html.Replace("{$yx_tgsl$}", str1.ToString());
            write_Html.Replace("{$Hope_Skin$}", Cms_Article.SitSkinName());//加入模板头部样式


            //创建文件
            Paths = Server.MapPath("~") + "\\shops\\ShowProduct_" + id + ".html";
            Cms.SetHtml(write_Html, Paths);

        }//大结束
        // Stops the timer and closes the shared connection once every row has been written.
        stw.Stop();
        Exc_sql.Close();
    }
    //对静态化查询的方法
    public string defaultskin()
    {
        // The skin marked yx_default=1 is used; with no such row the page falls back to
        // procss/skin1.css.
        Object skin = Exc_sql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string proskin = "";
        if (skin != null)
        {
            proskin = "procss/" + skin.ToString() + ".css";
        }
        else
        {
            proskin = "procss/skin1.css";
        }
        return proskin;
    }

    private double C1Round(double value, int digit)
    {
        // Rounds half up by scaling, adding 0.5 and flooring. Example: value 2.675 with digit 2
        // gives 267.5, then 268, then 2.68; negative values round toward positive infinity at the
        // half, e.g. -2.345 gives -2.34.
        double pow = Math.Pow(10.0, (double)digit);
        double dValue = value * pow;
        dValue += 0.5;
        return Math.Floor(dValue) / pow;
    }




    public void checknum()
    {
        string sql;
        // Counts every product of the current member, using its own YX_sql instance rather than
        // the shared one.
        sql = "select count(*) as num from YX_Product where yx_userid=" + top_vip1.user_id + "";
        int haosta = 0;
        YX_sql e = new YX_sql();
        haosta = e.YX_Execint(sql);
        // Only more than 100 products stops the page: with exactly 100 the check passes, and at
        // 101 the message is shown and Response.End ends the request before any handler runs.
        if (haosta > 100)
        {
            DrabeTra.DrabeTra_CMS.Show_Msg("你访问的网站使用的是下载版，限制会员发布商品数量为100个，请联系网站方到星原软件官方购卖正式版本", "http://www.shopsoft.example");
            Response.End();
        }
        // Reached only when the limit was not hit, since Response.End stops the request before
        // this line.
        e.Close();
    }
}
