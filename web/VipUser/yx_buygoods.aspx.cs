/*
 * Runs the page where a logged-in member posts a wanted ("buy") listing, in two steps. First the
 * member picks a category: Page_Load lists categories remembered in the "use" cookie, ss renders
 * the top-level category list, and nextID_Click takes the deepest level chosen, records it in the
 * cookie and swaps the selection panel for the entry form. Button1_Click then checks the member's
 * posting quota, reads the form, uploads an optional photo and saves the listing through
 * SolsaLio_Product. After saving, it calls SetHtml, which fills the public fields from the stored
 * record, builds the detail page from a template and writes it as a static HTML file. All queries
 * share the single Exc_sql helper and its connection, which several methods open and close along
 * the way.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using CHP.Pages;
using DrabeTra;
using Standny.WebControls;
using System.Text;
using System.Diagnostics;

/// <summary>
/// The public fields are written by SetHtml while it builds the detail page and keep the values of
/// the last row it processed; strxx and strsx are appended to rather than reset.
/// </summary>
public class VipUser_yx_buygoods : System.Web.UI.Page
{

    
     /// <summary>
     /// Shared database helper; its con property is handed straight to SqlDataAdapter, so Open and
     /// Close calls on the helper bracket much of the work below.
     /// </summary>
     DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    private CHP.Pages.ArticleCMS Cms_Article = new CHP.Pages.ArticleCMS();
    private DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    /// <summary>
    /// Used by SetHtml to reload a stored listing; Button1_Click creates its own local
    /// SolsaLio_Product for the insert instead of using this one.
    /// </summary>
    private DrabeTra.SolsaLio_Product pro = new DrabeTra.SolsaLio_Product();
    private Stopwatch stw = new Stopwatch();
    public string id;
    public string proname1;
    public string productname;
    public string procon;
    public string YX_Spic;
    public string prospric;
    public string classname;
    public int classid;
    public string Prokc;
    public int YXProyb; 
    public string strsf;
    public string strcs;
    public string strbx;
    public string strpinpai;
    public string pinpai;
    public string strsx;
    public string strsxid;
    public string YX_sj;
    public int YXviewnum;
   
    public string strxx;
    public string sysj;
    public int userid;
    public int YX_Proyxq;
    public int skinid;
    public string proskin;public int yx_zt;
    public int kcnum;
    public int yx_sf;
    public int yx_cs;

    protected HtmlHead Head1;
    protected VipUser_Top_vip top_vip1;
    protected HtmlSelect DropDownList2;
    protected HtmlSelect Select1;
    protected HtmlSelect Select2;
    protected Label Error;
    protected DropDownList ddl;
    protected Button nextID;
    protected Button Button2;
    protected Panel selectype;
    protected Panel fs;
    protected Label classroot;
    protected HiddenField yx_classid;
    protected HiddenField action;
    protected HyperLink HyperLink1;
    protected Panel sx;
    protected Panel pp;
    protected FileUpload photo;
    protected VipUser_YX_proskin YX_proskin1;
    protected TextBox dwNum;
    protected Button Button1;
    protected Panel insertpro;
    protected HyperLink HyperLink2;
    protected Panel panel3;
    protected HtmlForm form1;
    protected VipUser_Foot_vip foot_vip;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Fills the list only on the first request; on postbacks the items come back from view
        // state.
        if (!IsPostBack)
        {
            #region 上传产品类别
            ddl.Items.Clear();
            ddl.Items.Add("曾经用过的类别");
            // The "use" cookie keeps a comma-separated list of category ids that nextID_Click
            // writes under the key "classid"; Values[0] reads that first subkey.
            if (Request.Cookies["use"] != null)
            {
                string s = Request.Cookies["use"].Values[0].ToString();
                string ss = s;
                string[] arrys = ss.Split(',');
                foreach (string name in arrys)
                {
                    // One query per remembered id; ids with no matching row are skipped. For
                    // example, a cookie of "12,40" where class 40 no longer exists gives the
                    // placeholder item plus one category.
                    string u = "select YX_ClassName from YX_productClass where YX_ID=@id ";
                    SqlDataAdapter da = new SqlDataAdapter(u, Exc_sql.con);
                    da.SelectCommand.Parameters.AddWithValue("@id", name);
                    DataSet ds = new DataSet();
                    da.Fill(ds, "tbl");
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        ListItem il = new ListItem();
                        il.Text = ds.Tables[0].Rows[0]["YX_ClassName"].ToString();
                        il.Value = name.ToString();
                        ddl.Items.Add(il);
                    }

                }
            }
            // Shows the category selection step; insertpro stays hidden until nextID_Click.
            selectype.Visible = true;
            #endregion
        }
    }

    /// <summary>
    /// Returns raw HTML for a 14-row list box of the top-level categories (yx_parentid 0), ordered
    /// by YX_RootID then YX_OrderID. The option whose id matches the YX_ID request value is
    /// preselected, and changing the choice calls the client-side load function to fill
    /// DropDownList2.
    /// </summary>
    public string ss()
    {
        Exc_sql.Open();
        string strsql = "select * from YX_productClass where yx_parentid=0 order by YX_RootID,YX_OrderID ";
        SqlDataAdapter da = new SqlDataAdapter(strsql, Exc_sql.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "Html");
        DataTable dt = ds.Tables["Html"];
        string str = "";
        int classid = 0;
        if (Request["YX_ID"] == null)
        {
            classid = 0;
        }
        else
        {
            // Convert.ToInt16 throws OverflowException for ids above 32767 and FormatException for
            // non-numeric text.
            classid = Convert.ToInt16(Request["YX_ID"]);
        }

        str = "<select style='width:180px;' size=14 id=classroot name=classroot onchange=load(this.options[this.selectedIndex].value,'DropDownList2',1)>";

        for (int j = 0; j < dt.Rows.Count; j++)
        {
            DataRow dr = dt.Rows[j];
            string areasp = null;
            if (classid == Convert.ToInt16(dr["YX_ID"]))
            {
                str = str + "<option value=" + dr["YX_ID"] + " selected=selected>";
            }
            else
            {
                str = str + "<option value=" + dr["YX_ID"] + ">";
            }

            if (Convert.ToInt16(dr["YX_ParentID"]) == 0)
            {
                // Root rows get a leading space and a trailing arrow to show that they open into
                // subcategories.
                str = str + "&nbsp;" + dr["YX_ClassName"].ToString() + "-->";
            }
            else
            {
                // Nested rows are indented by two non-breaking spaces per depth level, so a
                // YX_DePath of 2 gives four spaces before the branch mark.
                int n = Convert.ToInt16(dr["YX_DePath"]);
                for (int i = 0; i < n; i++)
                {
                    areasp += "&nbsp;&nbsp;";
                }
                str = str + areasp + "├" + dr["YX_ClassName"].ToString();
            }
            str = str + "</option>";
        }
        Exc_sql.Close();
        str = str + "</select>";
        return str;
    }




    /// <summary>
    /// Handles the "next" button: it validates that a root category was posted, picks the deepest
    /// category level the member filled in, shows the brand and attribute panels if that category
    /// has any, and records the id in the "use" cookie.
    /// </summary>
    protected void nextID_Click(object sender, EventArgs e)
    {

        int i = 0;
        // A missing classroot value is not caught here, but Convert.ToInt32 of a null string
        // returns 0, so the check in the else branch shows the same message.
        if (Request["classroot"] == "")
        {
            Error.Text="请选择商品分类";
        }
        else
        {
            if (Convert.ToInt32(Request["classroot"]) == 0)
            {
                Error.Text = "请选择商品分类"; 
            }
            else
            {  HyperLink1.NavigateUrl = "yx_buygoods.aspx";
                i = Convert.ToInt32(Request["classroot"]);
                // The deepest level wins in the order select2, select1, DropDownList2, classroot.
                // For example, classroot=3 and DropDownList2=15 with both selects empty gives
                // i=15.
                if (Request["select2"] != "" && Request["select2"] != null)
                {
                    i = Convert.ToInt32(Request["select2"]);
                }
                else
                    if (Request["select1"] != "" && Request["select1"] != null)
                {
                    i = Convert.ToInt32(Request["select1"]);
                }
                else
                        if (Request["DropDownList2"] != "" && Request["DropDownList2"] != null)
                {
                    i = Convert.ToInt32(Request["DropDownList2"]);
                }
                else
                {
                    i = Convert.ToInt32(Request["classroot"]);
                }
                // Each panel is shown only when its lookup finds brands or attribute groups for
                // the chosen category.
                if (product_ppdis(i))
                {
                    pp.Visible = true;
                }
                if (product_sxdis(i))
                {
                    sx.Visible = true;
                }
                // Button1_Click later reads the category back from the posted field named
                // yx_classid.
                yx_classid.Value = i.ToString();
                // Shows the chosen category as a breadcrumb, such as A>>B>>C.
                classroot.Text = display_root(i);
                selectype.Visible = false;
                insertpro.Visible = true;
            }
        }

        

        #region 记录用户

        // Runs after either branch above, with i as the chosen id or 0 when no category was
        // accepted.
        if (Request.Cookies["use"] != null)
        {
            string s = Request.Cookies["use"].Values[0].ToString();
            string ss = s;
            string[] arrys = ss.Split(',');
            foreach (string name in arrys)
            {
                // If the id is already listed, the method returns and the cookie is left as it
                // was.
                if (name.ToString() == i.ToString())
                {
                    return;
                }
            }
            string ss1 = Request.Cookies["use"].Values[0].ToString() + "," + i.ToString();
            // Clears every cookie already queued on this response before the "use" cookie is
            // rebuilt with the extended list.
            Response.Cookies.Clear();
            Response.Cookies["use"].Values.Add("classid", ss1.ToString());
            // The one-day expiry is renewed each time a new id is appended.
            Response.Cookies["use"].Expires = DateTime.Now.AddDays(1D);
        }
        else
        {
            Response.Cookies["use"].Values.Add("classid", i.ToString());
            Response.Cookies["use"].Expires = DateTime.Now.AddDays(1D);
        }
        #endregion
    }



    /// <summary>
    /// Builds the breadcrumb for a category from its YX_parentpath (a comma-separated list of
    /// ancestor ids) and YX_depath. For example, a path of "1,5" with name C gives
    /// "A&gt;&gt;B&gt;&gt;C", where A and B are the names of rows 1 and 5. A depth of 0 returns
    /// just the category's own name, and an unknown id returns an empty string.
    /// </summary>
    private string display_root(int classid)//谁生成当前的导航

    {

        string sql = "select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id=" + classid + "";//定义sql语句

        SqlDataReader dr = Exc_sql.Re_dr(sql);//读取当前产品分类下父分类

        string result = "";//定义返回结果

        string root = "";//定义返回类别排布

        string path = "";//路径

        int depath = 0;

        string s = "";//临时变量
       
        if (dr.Read())
        {
            // The column indexes follow the select list: 1 is the class name, 2 is the parent path
            // and 3 is the depth.
            path = dr[2].ToString();

            result = result + dr[1].ToString();

            depath = Convert.ToInt32(dr[3]);
        }
        dr.Close();

        if (depath > 0)
        {

            string[] ss = path.Split(',');

            for (int i = 0; i < ss.Length; i++)
            {
                Exc_sql.Open();
                sql = "select yx_id,yx_classname from YX_productclass where yx_id=" + ss[i] + "";

                dr = Exc_sql.Re_dr(sql);
                if (dr.Read())
                {

                    // Each ancestor that is found adds its name and ">>"; ids with no row are
                    // skipped, so gaps disappear from the breadcrumb.
                    root = root + dr[1].ToString() + ">>";

                }
                dr.Close();
            }
        }
        result = root + result;
        return result;


    }
    /// <summary>
    /// Returns HTML inputs for the attribute groups of the chosen category. The category comes from
    /// the yx_classid hidden field, but only when classroot was posted; otherwise it is 0.
    /// </summary>
    public string product_sx()
    {
        int classid = 0;
        string sxid = "";
        string sql = "";
        if (Request["classroot"] != null) { classid = Convert.ToInt32(yx_classid.Value); }
        Exc_sql.Open();
        // If the category has yx_paientcsid set, the attribute groups of that class id are used
        // instead of its own.
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";//这步先把属性自定义id查出
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if (dr.Read()) { sxid = dr[0].ToString(); }
        dr.Close();
        // The nested query picks the top-level attribute rows (yx_parentid 0) of the class that
        // have at least one child row. The middle query returns the parent ids of those children,
        // and the outer query reloads those parent rows.
        if (sxid == null || sxid == "") { sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))"; }
        else { sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + sxid + " and yx_parentid=0 ))"; }
        SqlDataAdapter da = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "yx_prosx");
        DataTable dt = ds.Tables[0];
        DataRow dr1;
        string str = "";
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            dr1 = dt.Rows[i];
            str = str + dr1["yx_name"].ToString() + ":";
            sql = "select * from yx_prosx where yx_parentid=" + dr1["yx_id"] + "";
            SqlDataReader dr2 = Exc_sql.Re_dr(sql);
            // Groups whose yx_check is not 1 become a single drop-down with a "0" placeholder;
            // groups with yx_check 1 become checkboxes.
            if (Convert.ToInt32(dr1["yx_check"]) != 1)
            {
                str = str + "<select name=prosx><option value='0'>请选择</option>";
                while (dr2.Read())
                {
                    str = str + "<option value=" + dr2["yx_id"] + ">" + dr2["yx_name"].ToString() + "</option>";
                }
                str = str + "</select><br>";
                dr2.Close();
            }
            else
            {
                while (dr2.Read())
                {
                    // Every group uses the field name prosx, so the browser posts all chosen
                    // values under one name and Request.Form returns them comma-joined, such as
                    // "0,7,9". SetHtml splits that list later.
                    str = str + "<input type=checkbox name=prosx value=" + dr2["yx_id"] + ">" + dr2["yx_name"].ToString();
                }
                str = str + "<br>";
                dr2.Close();
            }
        }
        return str;
    }
    /// <summary>
    /// Returns a drop-down of brands for the deepest category posted. Later assignments override
    /// earlier ones, so Select2 beats Select1, which beats DropDownList2, which beats classroot.
    /// </summary>
    public string product_pp()
    {
        string classid = "";
        if (Request["classroot"] != null) { classid = Request["classroot"]; }
        if (Request["DropDownList2"] != null) { classid = Request["DropDownList2"]; }
         if (Request["Select1"] != null) { classid = Request["Select1"]; }
          if (Request["Select2"] != null) { classid = Request["Select2"]; }
         
        // Matches any brand whose yx_classid text contains the id as a substring; single quotes
        // are doubled before the value is put into the literal.
        string sql = "select yx_id,yx_pinpainame from yx_pinpai where yx_classid like '%" + classid.Replace("'", "''") + "%'";
        string str = "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        str = str + "<select name=propp><option value='0'>请选择</option>";
        while (dr.Read())
        {
            str = str + "<option value=" + dr["yx_id"].ToString() + ">" + dr["yx_pinpainame"].ToString() + "</option>";

        }
        str = str + "</select>";

        dr.Close();

        return str;

    }
    /// <summary>
    /// Reports whether any brand lists the class id. Wrapping both the column and the pattern in
    /// commas matches whole list elements, so class 5 matches "3,5" but not "15".
    /// </summary>
    public bool product_ppdis(int classid)
    {
        string sql = "select count(yx_id) from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";
        
        int n = Exc_sql.YX_Execint(sql);
        if (n == 0) { return false; }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns true when the category either points to another class's attributes through
    /// yx_paientcsid or has attribute groups of its own. The query is the same one product_sx uses
    /// to render them.
    /// </summary>
    public bool product_sxdis(int classid)
    {
        string sql = "";
        string sxid = "";
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";//这步先把属性自定义id查出
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if (dr.Read()) { sxid = dr[0].ToString(); }
        dr.Close();
        if (sxid != "" && sxid != null)
        {
            //这步判断是否选择了相应分类的属性
            return true;
        }
        else
        {
            sql = "select * from yx_prosx where yx_id in (select distinct(yx_parentid) from yx_prosx where yx_parentid in (select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
            // A result of 0 from the helper is taken to mean that no attribute group exists.
            int n = Exc_sql.YX_Execint(sql);//这步看是否有相应属性
            if (n == 0) { return false; }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Saves a new buy listing for the logged-in member. It first enforces the posting quota tied
    /// to the member's store level, then gathers the form fields with defaults, stores the listing,
    /// and renders its static page. Finally it points HyperLink2 at either the static file or the
    /// dynamic viewer.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int userid = top_vip1.user_id;
        string sql = "select yx_userrank from YX_UserInfo where yx_userid=" + userid + "";
        int shopids = 0;
        int num =0;
        int num1 = 0;

        string shopname = "注册会员";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if (dr.Read()) 
        {
            // Only members with rank 2 get a shop level from yx_shop. For everyone else shopids
            // stays 0, and the quota and name lookups below use the YX_Store row with id 0.
            int uru = Convert.ToInt32(dr["yx_userrank"]);
            dr.Close();
            if (uru == 2)//如果为商城会员
            {
                sql = "select yx_shopdj from yx_shop where yx_shopuserid="+userid.ToString(); 
                 shopids = Exc_sql.YX_Execint(sql);
            }

        }else { dr.Close(); }
            sql = "select yx_num from YX_Store where yx_id=" + shopids + "";
            num = Exc_sql.YX_Execint(sql);
            sql = "select yx_name from YX_Store where yx_id=" + shopids + "";

            // The store level's name replaces the default greeting name in the quota message.
            shopname = Exc_sql.YX_GetObj(sql).ToString();
            sql = "select count(yx_id) as num from YX_Product where yx_userid=" + userid + "";
            num1 = Exc_sql.YX_Execint(sql);

            // The quota is enforced only when yx_shopopen in the first site-info row is 0.
            sql = "select top 1 yx_shopopen from yx_webinfo";
            int sws = Exc_sql.YX_Execint(sql);
            if (sws==0)
            {
            // For example, a level allowing 10 listings with 10 already posted shows the message
            // and calls Response.End, which stops the request before anything is saved.
            if (num1 >= num)
            {
                DrabeTra_fc.Show_Msg(shopname + "您好！你的发布量已经达标(当前发布量是" + num + ")，想发布更多可以到增值服务升级！谢谢", "YX_Entrust.aspx");
                Response.End();

            }
            }
            int classid = 0;
            int skinid = 0;
            string pinpai = "";
            string proname = "";
            string sxid = "";
            string photourl = "";
            string procon = "";
            int KcNum = 0;
            int Proyxq = 0;
            int prov = 0;
            int city = 0;
            int Type = 0;
            int sj = 1;
            double dwPrice_bin = 0.00;
            // Each Show_Msg in these checks is followed by no return, so processing continues with
            // the default value (0 or an empty string) for that field.
            if (Request["yx_classid"] == null)
            {
                DrabeTra_fc.Show_Msg("请选择商品分类");
            }
            else
            {
                classid = Convert.ToInt32(Request["yx_classid"]);


            }
            if (Request.Form["stitle"] == null)
            {
                DrabeTra_fc.Show_Msg("请填写求购商品的名称");

            }
            else
            {

                proname = Request.Form["stitle"].ToString();
            }

            if (Request.Form["prosx"] != null) { sxid = Request.Form["prosx"].ToString(); }
            if (Request.Form["propp"] != null) { pinpai = Request.Form["propp"].ToString(); }

            if (Request.Form["content"] != null)
            {
                procon = Request.Form["content"].ToString();
            }
            else
            {

                DrabeTra_fc.Show_Msg("请填写商品说明");
            }
            // A missing SkinStyle field converts to 0, which later selects the default skin.
            skinid = Convert.ToInt32(Request.Form["SkinStyle"]);
            if (Request.Form["dwNum"] != null)
            {
                if (!DrabeTra_fc.RteNum(Request.Form["dwNum"].ToString()))
                {
                    DrabeTra_fc.Show_Msg("商品数量必须为数字");
                }
                else
                {
                    // RteNum must accept the text before it is converted, so a non-numeric
                    // quantity leaves KcNum at 0.
                    KcNum = Convert.ToInt32(Request.Form["dwNum"]);
                }
            }
            else
            {
                DrabeTra_fc.Show_Msg("请填写商品数量");

            }


            // The validity period is counted in days; SetHtml adds it to the start time to get the
            // end time.
            Proyxq = Convert.ToInt32(Request.Form["dwValidDuration"]);
             if (Request.Form["prov"] != null) { prov = Convert.ToInt32(Request.Form["prov"]); }
             if (Request.Form["city"] != null) { city = Convert.ToInt32(Request.Form["city"]); }
            // Stored as YXProyb and shown by SetHtml as new for 0 or 1, second-hand for 2, and
            // display item for any other value.
            Type = Convert.ToInt32(Request.Form["cNewType"]);
            if (Request.Form["dwPrice_bin"] != null && Request.Form["dwPrice_bin"] != "")
            {
                dwPrice_bin = Convert.ToDouble(Request.Form["dwPrice_bin"]);
            }
            // A photo is optional; the upload object is given the target folder, web path, allowed
            // extensions and a FileLength of 500, and the generated file name is stored as the
            // picture path.
            if (photo.FileName != null && photo.FileName != "")
            {
                UploadFilePic up = new UploadFilePic();
                up._dirUrl = "\\YX_UpFile\\Small\\";
                up._weburl = "YX_UpFile/Small/";
                up._PicType = "jpeg|jpg|bmp|gif";
                up.FileLength = 500;
                up.UploadPic(photo);

                photourl = up._NewFileName;
            }
            DrabeTra.SolsaLio_Product pro = new SolsaLio_Product();
            pro.Open();
            pro.YXUserid = userid;
            pro.YXClass = classid;
            pro.YXProductName = proname.ToString();
            // The yx_openstart value of the oldest product row decides whether the listing is
            // linked as a static page or through the dynamic viewer.
            int yx_open = Exc_sql.YX_Execint("select top 1 yx_openstart from YX_Product order by yx_id ASC");
            pro.YXOpenstart = yx_open;
            pro.YXProsxid = sxid;
            pro.YXproskin = skinid;
            pro.YXPinPai = pinpai;
            pro.YXSpic = photourl;
            pro.YXProCon = procon;
            pro.YXKcNum = KcNum;
            pro.YXProyxq = Proyxq;
            pro.YXProsf = prov;
            pro.YXProcs = city;
            pro.YXProyb = Type;
            pro.YXsj = sj;
            pro.YXProPrice = dwPrice_bin;
            // Writes the filled-in listing; the read-back below depends on this insert having
            // completed.
            pro.Add_BuyProduct();
            pro.Close();
            // Regenerates the page for this member's newest buy listing by yx_id, which is the one
            // just added when ids grow.
            SetHtml("select top 1 * from yx_buyproduct where yx_userid=" + top_vip1.user_id + " order by yx_id desc");
            panel3.Visible = true;
            insertpro.Visible = false;
            int yx_mid = Exc_sql.YX_Execint("select top 1 yx_id from yx_buyproduct where yx_userid=" + top_vip1.user_id + " order by yx_id desc");
            string showurl = "";
            // With yx_open 1 the link goes to the file SetHtml wrote, for example
            // ../shops/ShowProduct_42.html for id 42; otherwise it goes to ShowbuyProduct.aspx
            // with YX_MID=42.
            if (yx_open == 1)
            {
                showurl = "../shops/ShowProduct_" + yx_mid + ".html";
            }
            else
            {
                showurl = "../ShowbuyProduct.aspx?YX_MID=" + yx_mid + "";
            }
            HyperLink2.NavigateUrl = showurl;
            Exc_sql.Close();

    }



    /// <summary>
    /// For each buy listing the query returns, this marks it with yx_sstart=1 and reloads it
    /// through pro. It then builds the HTML fragments (times, area, condition, seller box,
    /// attributes, questions, skin), puts them into the ShowBuyProduct template and writes the
    /// result to a static file. It also adds one to the view count each time.
    /// </summary>
    private void SetHtml(string sql)
    {
        SqlDataAdapter da=new SqlDataAdapter (sql,Exc_sql.con);
        DataSet ds=new DataSet ();
        da.Fill(ds,"SetMod");
        DataTable dt = ds.Tables["SetMod"];
        stw.Start();
        string proinfo = "";
        string user = "";
        int shopTheme = 0; int user_id = 0;
        for (int i=0 ;i< dt.Rows.Count; i++)
        {
            DataRow dr=dt.Rows[i];
            sql = "update YX_buyProduct set yx_sstart=1 where yx_id=" + dr["yx_id"] + "";
            Exc_sql.YX_ExecSql(sql);
            // classid is taken from the row first so the category-name lookup below uses it; it is
            // reassigned from pro afterwards with the stored value.
            classid = Convert.ToInt32(dr["yx_class"].ToString());
            productname =   dr["yx_productname"].ToString();
            id =   dr["yx_id"].ToString();           
            string strcontent = "";
            StringBuilder Articlelist = new StringBuilder();
            strcontent = Cms.GetAllTag("ShowProduct");//获取Moban里面的内容
            strcontent = Cms.GetUserTag(strcontent);//获取全局变量
            strcontent = Cms.ReplaceHtmlTag(strcontent);//替换HTML标签
            strcontent = Cms.GetStaticTag(strcontent);//获取静态模式
            pro.updatepaipai();
            // SelectBuyPro fills pro's properties, which the lines below copy into the page
            // fields.
            pro.SelectBuyPro(Convert.ToInt32(id));
            yx_zt = pro.YXsj;
            YX_sj = pro.addsj;
            YX_Proyxq = pro.YXProyxq;
            DateTime dt2 = Convert.ToDateTime(YX_sj);
            // The end time is the stored start time plus the validity in days; a start time with
            // validity 7 ends exactly seven days later.
            DateTime dtx = dt2.AddDays(YX_Proyxq);
            DateTime now = DateTime.Now;
            TimeSpan ts = dtx.Subtract(now);
            strxx += " <LI><B>开始时间：</B> " + YX_sj + " </LI>";
            strxx += " <LI><B>结束时间：</B> " + dtx.ToString() + " </LI>";
            // The countdown value from Getprosj is passed to the showtime script, which writes
            // into the span with id time2.
            int sjt = pro.Getprosj(YX_sj, YX_Proyxq);
            StringBuilder proinfo_time = new StringBuilder();
            proinfo_time.Append("<script type='text/javascript' src='../Include/showtime.js' charset='gb2312'></script>\r\n<span id='time2'></span>\r\n<script>");
            proinfo_time.Append("\r\nshowtime('time2'," + sjt + ",1);</script>");
            sysj = proinfo_time.ToString();
            StringBuilder yxprice = new StringBuilder();
            yxprice.Append("<table width='100%'  border=0 cellpadding=0 cellspacing=0 id=price_list align=center>  <tr align=center>  <td height=24 class=price_list_head>买家</td>  <td class=price_list_head>&nbsp;</td>  <td class=price_list_head>出价</td>  \r\n    <td class=price_list_head>购买数量</td>  <td class=price_list_head>时间</td>  <td class=price_list_head>状 态</td>  </tr>");
            sql = "select YX_ClassName from YX_ProductClass where YX_ID=" + classid;
            SqlDataReader dr1 = Exc_sql.Re_dr(sql);
            if (dr1.Read())
            {
                classname = dr1[0].ToString();
            }
            dr1.Close();
            yx_sf = pro.YXProsf;
            yx_cs = pro.YXProcs;
            // Both the province and city codes go through the same province lookup, and the two
            // names are joined. Concatenating nulls gives an empty string, so a listing with
            // neither code still yields "".
            if (yx_sf != 0) { strsf = DrabeTra_CMS.province(yx_sf); }
            if (yx_cs != 0) { strcs = DrabeTra_CMS.province(yx_cs); }
            strsf = strsf + strcs;
            YXProyb = pro.YXProyb;
            if (YXProyb == 0)
            {
                strbx = "全新";
            }
            else
                if (YXProyb == 1)
                {
                    strbx = "全新";
                }
                else
                    if (YXProyb == 2)
                    {
                        strbx = "二手";
                    }
                    else
                    {
                        strbx = "陈列品";
                    }
            YXviewnum = pro.YXViewNum;
            proname1 = pro.YXProductName;
            procon = pro.YXProCon;
            YX_Spic = pro.YXSpic;
            // An empty picture path falls back to the placeholder image.
            if (YX_Spic == "")
            {
                YX_Spic = "../images/nopic.gif";
            }
            Prokc = pro.YXKcNum.ToString();
            userid = pro.YXUserid;
            classid = pro.YXClass;
            pinpai = pro.YXPinPai;
            strsxid = pro.YXProsxid;
            skinid = pro.YXproskin;
            sql = " select yx_userid,yx_user,yx_logintime,yx_sfzpic,yx_userrank,yx_userqq,YX_Nickname,YX_Regtime,YX_Authentication,yx_credit,yx_bcredit from yx_userinfo where yx_userid=" + userid + "";
            SqlDataReader dr11 = Exc_sql.Re_dr(sql);
            string qq = "";
            string userinfo = "";
            try
            {
                // The seller box HTML-encodes the nickname and URL-encodes the user name in links;
                // the credit values are shown with the matching level from Cms.credit.
                if (dr11.Read())
                {
                    if (dr11["yx_userqq"].ToString() != null && dr11["yx_userqq"].ToString() != "")
                    {
                        qq = Cms.dis_userQQ(Convert.ToInt32(dr11["yx_userqq"]));
                    }
                    user = dr11["yx_user"].ToString();
                    userinfo = "<DIV id=CommInfo><DIV id=UserInfoHead><B>卖家信息 </B></DIV><DIV id=UserInfo><DIV id=sellerShow>卖家昵称：<SPAN id=sellerName>&nbsp;" + "<A title=\"" + HttpUtility.HtmlEncode(dr11["YX_Nickname"].ToString()) + "\" href=../infouser.aspx?uin=" + Server.UrlEncode(dr11["yx_user"].ToString()) + " target=_blank>" + HttpUtility.HtmlEncode(dr11["YX_Nickname"].ToString()) + " </A></SPAN></DIV><DIV>咨询卖家： <SPAN align=left>" + qq + "</SPAN> </DIV><DIV>卖家信用： <SPAN align=left>" + dr11["yx_credit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(dr11["yx_credit"])) + "</SPAN> </DIV><DIV>买家信用： <SPAN align=left>" + dr11["yx_bcredit"] + "&nbsp;" + Cms.credit(Convert.ToInt32(dr11["yx_bcredit"])) + "</SPAN> </DIV>";
                    userinfo = userinfo + "<DIV>最近登录： " + dr11["yx_logintime"].ToString() + " </DIV><DIV>注册时间： " + dr11["YX_Regtime"].ToString() + " </DIV>";
                    if (dr11["yx_sfzpic"] != null && Convert.ToInt32(dr11["YX_Authentication"]) == 1)
                    {
                        // The verification badge is shown when YX_Authentication is 1; otherwise
                        // the box says the seller is not yet verified.
                        userinfo = userinfo + "<DIV>认证信息：<img alt='身份证认证' src=../images/idcard.gif></DIV>";
                    }
                    else
                    {
                        userinfo = userinfo + "<DIV>认证信息：暂未认证</DIV>";
                    }
                    userinfo = userinfo + "<DIV id=userInfoShop><A href=../showshop.aspx?uin=" + Server.UrlEncode(user) + "><img src=../images/info_btn_shop_big.gif></A></DIV></DIV></DIV>";

                }
            }
            catch (Exception ex)
            {
                // Any failure while building the seller box is rethrown with its message, after
                // the finally block has closed the reader.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                dr11.Close();
                dr11.Dispose();
            }
            // A brand of "0" is the "please choose" placeholder from product_pp, so it is treated
            // as no brand.
            if (pinpai != null && pinpai != "" && pinpai != "0")
            {
                sql = "select yx_pinpainame from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai) + "";
                strpinpai = Exc_sql.YX_GetObj(sql).ToString();
                strpinpai = "<DIV id=trMailType><SPAN class=font_gray>品　　牌：</SPAN> " + strpinpai + "</DIV>";
            }

            string pname = "";
            string jname = "";
            if (strsxid != null && strsxid != "")
            {
                // The stored attribute list is the comma-joined prosx values. Placeholders "0" and
                // non-numeric entries are skipped, and each remaining option id yields its group
                // name (from the parent row) and its own name. For example, "0,7,9" gives two
                // lines, for options 7 and 9.
                string[] sxz = strsxid.Split(',');
                for (int j = 0; j < sxz.Length; j++)
                {
                    if (sxz[j] != "0")
                    {
                        int sxvalue;
                        if (!int.TryParse(sxz[j], out sxvalue))
                        {
                            continue;
                        }
                        sql = "select yx_name from yx_prosx where yx_id=(select yx_parentid from yx_prosx where yx_id=" + sxvalue + ") ";
                        pname = Exc_sql.YX_GetObj(sql).ToString();
                        sql = "select yx_name from yx_prosx where yx_id=" + sxvalue + "";
                        jname = Exc_sql.YX_GetObj(sql).ToString();
                        strsx = strsx + "<LI class= title=" + pname + "><B>" + pname + "：</B>" + jname + " </LI>";
                    }
                }
            }
            // Loads at most five questions of type 1 for this listing. shopTheme stays 0 in this
            // method, so the owner view (all questions plus reply and delete buttons) applies only
            // when the loaded record's user id is 0. Every other listing shows only answered
            // questions.
            string vote = "select top 5 yx_id,yx_maiuser,yx_votecontent,yx_hfContent,yx_user,yx_votetiem,yx_voidhftime from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_proid=" + id + " and yx_voidtype=1 ";
            if (shopTheme == userid)
            {
                vote += " order by yx_voidhftime desc";
            }
            else
            {
                vote += " and yx_hfcontent<>'' order by yx_voidhftime desc";
            }
            SqlDataReader dr2 = Exc_sql.Re_dr(vote);
            StringBuilder votecontent = new StringBuilder();
            int num = 0;
            string tdbgcolor = "";
            try
            {
                while (dr2.Read())
                {
                    // Rows alternate between white and light grey: even positions, starting at 0,
                    // are white.
                    if (num % 2 == 0) { tdbgcolor = "#ffffff"; } else { tdbgcolor = "#F8F8F8"; }
                    votecontent.Append("<table width='100%' border=0 bgcolor=" + tdbgcolor + "><tr><td align=left><a href=../infouser.aspx?uin=" + dr2["yx_user"] + ">" + dr2["yx_user"] + "</a></td><td width=130>");
                    if (shopTheme == userid)
                    {
                        if (dr2["yx_hfContent"].ToString() == "")
                        {
                            votecontent.Append("<a href=../yx_provotere.aspx?proid=" + id + "&voteid=" + Convert.ToInt32(dr2["yx_id"]) + " ><img border=0 src=../images/comm_btn_reply.gif></a>&nbsp;<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dr2["yx_id"]) + " ><img src=../images/comm_btn_delete.gif border=0></a>");
                        }
                        else
                        {
                            votecontent.Append("<a href=../yx_provotere.aspx?Action=del&proid=" + id + "&voteid=" + Convert.ToInt32(dr2["yx_id"]) + " ><img src=images/comm_btn_delete.gif></a>");
                        }


                    }
                    votecontent.Append("</td></tr><tr><td align=left><img src=../images/comm_btn_question.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dr2["yx_votecontent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + dr2["yx_votetiem"] + "]</td></tr>");
                    votecontent.Append("<tr><td align=left><img src=../images/comm_btn_answer.gif align=center>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dr2["yx_hfContent"].ToString()) + "</td><td width=130 style='color:#959595'>[" + dr2["yx_voidhftime"] + "]</td></tr></table>");
                    num++;
                }
                // For a non-owner view, a shopTheme of 0 appends the prompt to log in before
                // leaving a message.
                if (!(shopTheme == userid))
                {
                    if (shopTheme == 0)
                    {
                        votecontent.Append("您要先<a href=../yx_viplogin.aspx>登录</a>才能给店主留言 :)");
                    }
                    else
                    {
                        votecontent.Append("<form action=ShowBuyProduct.aspx method=post><input type=hidden name=YX_MID value=" + id + "><input type=hidden name=yx_user value=" + userid + "><input type=hidden value=ly name=action><TABLE cellSpacing=0 cellPadding=0 align=center border=0><TBODY><TR>");
                        votecontent.Append("<TD align=left><IMG height=11 src=../images/logo_question.gif width=16>咨询或评论：\u00A0（字数在2~120之间） </TD>\r\n      <TD align=right></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD align=middle colSpan=2><DIV id=hide_msg></DIV>\r\n          <TEXTAREA id=leavemsgarea  name=leavemsgarea rows=7 cols=80></TEXTAREA></TD>\r\n    </TR>\r\n    <TR>\r\n      <TD height=24 colspan=2 align=center>\u00A0\u00A0\r\n          <INPUT type=submit value= 确　定  name=Submit>\r\n        \u00A0\u00A0\r\n      <INPUT type=reset value= 清　空  name=Submit></TD>\r\n    </TR>\r\n  </TBODY>\r\n</TABLE></Form>\r\n");
                    }
                }
            }
            catch
            {

            }
            finally
            {
                dr2.Close();
                dr2.Dispose();
            }
            // A skin id found in yx_proskin maps to procss/{yx_skincontent}.css; a missing row or
            // a skin id of 0 falls back to defaultskin.
            if (skinid != 0)
            {
                proskin = "procss/skin2.css";
                object o = Exc_sql.YX_GetObj("select yx_skincontent from yx_proskin where YX_id=" + skinid + "");
                if (o != null)
                {
                    proskin = "procss/" + o.ToString() + ".css";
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

            // Each generation of the page counts as one view.
            string sqlup = "update YX_BuyProduct set YX_ViewNum=YX_ViewNum+1 where YX_ID=" + Convert.ToInt32(id) + "";
            Exc_sql.YX_ExecSql(sqlup);

            strcontent = Cms.GetAllTag("ShowBuyProduct");//获取Moban里面的内容
            strcontent = Cms.GetUserTag(strcontent);//获取全局变量
            strcontent = Cms.ReplaceHtmlTag(strcontent);//替换HTML标签
            strcontent = Cms.GetStaticTag(strcontent);//获取静态模式
            Articlelist.Append(strcontent);
            // When both url and name are in the request, they are HTML-encoded into the marker
            // placeholders; otherwise the three placeholders are blanked so no raw tokens remain
            // in the page.
            if (Request["url"] != null && Request["url"] != "" && Request["name"] != null && Request["name"] != "")
            {
                Articlelist.Replace("{$Hope_pals$}", "&nbsp;&nbsp;标记名称：");
                Articlelist.Replace("{$Hope_pal$}", HttpUtility.HtmlEncode(Request["url"].ToString()));
                Articlelist.Replace("{$Hope_palname$}", HttpUtility.HtmlEncode(Request["name"].ToString()));
            }
            else
            {
                Articlelist.Replace("{$Hope_pals$}", "");
                Articlelist.Replace("{$Hope_pal$}", "");
                Articlelist.Replace("{$Hope_palname$}", "");
            }
            // The owner name and class id are read again from the stored listing rather than taken
            // from the fields set above.
            Articlelist.Replace("{$Hope_ShopUser$}", Exc_sql.YX_GetObj("select yx_user from yx_userinfo where yx_userid=(select yx_userid from yx_buyproduct where yx_id=" + id + ")").ToString());
            Articlelist.Replace("{$Hope_classid$}", Exc_sql.YX_GetObj("select YX_Class from yx_buyproduct where yx_id=" + id + "").ToString());
            Articlelist.Replace("{$Hope_proskin$}", proskin.ToString());
            Articlelist.Replace("{$Hope_Vote$}", votecontent.ToString());
            Articlelist.Replace("{$yx_sysj$}", sysj);
            Articlelist.Replace("{$yx_strxx$}", strxx);
            Articlelist.Replace("{$yx_strsx$}", strsx);
            Articlelist.Replace("{$strpinpai$}", strpinpai);
            Articlelist.Replace("{$YX_struserinfo$}", userinfo);
            Articlelist.Replace("{$YX_viewnum$}", YXviewnum.ToString());
            Articlelist.Replace("{$YX_area$}", strsf.ToString());
            Articlelist.Replace("{$Hope_Show_Prokc$}", Prokc);
            Articlelist.Replace("{$Hope_Show_ClassName$}", classname);
            Articlelist.Replace("{$Hope_Show_ClassID$}", classid.ToString());

            Articlelist.Replace("{$Hope_Show_ProSPic$}", YX_Spic);
            Articlelist.Replace("{$Hope_Show_ProName$}", HttpUtility.HtmlEncode(proname1));
            Articlelist.Replace("{$Hope_Show_Procon$}", procon);
            // C1Round rounds to two decimals, half up; for example, 1.006 gives 1.01.
            Articlelist.Replace("{$Hope_Show_ProPic$}", C1Round(Convert.ToDouble(prospric), 2).ToString());

            Articlelist.Replace("{$Hope_Skin$}", Cms.SitSkinName());
            sql = "select sum(YX_Sumcount) from YX_OrderForm where YX_Proid=" + Convert.ToInt32(id) + "";


            Articlelist.Replace("{$Hope_Skin$}", Cms_Article.SitSkinName());
            // The file lands under the site root as shops/ShowProduct_{id}.html, the same path
            // Button1_Click links to when yx_open is 1.
            string filename = Server.MapPath("~") + "\\shops\\ShowProduct_" + id + ".html";
            Cms.SetHtml(Articlelist, filename);

        }
        stw.Stop();
        // Closes the shared connection; Button1_Click closes it again after this returns.
        Exc_sql.Close();
    }
    /// <summary>
    /// Returns the stylesheet path of the skin flagged yx_default=1, or procss/skin1.css when no
    /// skin is flagged.
    /// </summary>
    public string defaultskin()
    {
        object o = Exc_sql.YX_GetObj("select yx_skincontent from yx_proskin where yx_default=1");
        string skincontent = "";
        if (o != null)
        {
            skincontent = "procss/" + o.ToString() + ".css";
        }
        else
        {
            skincontent = "procss/skin1.css";
        }
        return skincontent;
    }

    /// <summary>
    /// Returns the site title that SolsaLio_DB.System_Title provides.
    /// </summary>
    public string SetUrl()
    {
        SolsaLio_DB chdb = new SolsaLio_DB();
        string TempStr = chdb.System_Title();
        return TempStr;
    }
    /// <summary>
    /// Rounds half up by scaling, adding 0.5 and flooring. For example, 3.14159 with 2 digits gives
    /// floor(314.659)/100 = 3.14, and -2.5 with 0 digits gives floor(-2.0) = -2, so halves move
    /// toward positive infinity.
    /// </summary>
    private double C1Round(double value, int digit)
    {
        double pow = System.Math.Pow(10, (double)digit);
        double temp = value * pow;
        temp += 0.5;
        return System.Math.Floor(temp) / pow;
    }
}
