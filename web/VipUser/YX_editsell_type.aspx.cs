/*
 * Lets a seller edit one of their own products. On a first request with no action, bind loads the
 * product row owned by top_vip1.user_id, fills the form through the small selector helpers, and
 * settles the category from posted cascading selects or from the stored class. It also stores the
 * category, sell mode, picture path and the sf, city, yhdyf, pinpai and YXProsxid fields, which
 * the public rendering methods (ss, product_sx, product_pp, area, yh) read afterwards, so bind has
 * to run before them. With an action in the request the page shows the selectype panel instead,
 * and nextID_Click hides it and runs bind. Button1_Click reads the posted form, can replace the
 * small picture, and saves everything through SolsaLio_Product.Edit_Pro; all database work goes
 * through the shared Exc_sql helper.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.IO;

public class VipUser_YX_editsell_type : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected VipUser_Top_vip top_vip1;
    protected HtmlSelect DropDownList2;
    protected HtmlSelect Select1;
    protected HtmlSelect Select2;
    /// <summary>
    /// Holds the product id taken from the query string when the page opens in type-selection mode.
    /// </summary>
    protected HiddenField yx_id;
    protected Label Error;
    protected DropDownList ddl;
    protected HiddenField HiddenField1;
    protected Button nextID;
    protected Button Button2;
    protected Panel selectype;
    protected System.Web.UI.WebControls.Image Image1;
    protected Panel fs;
    protected Label classroot;
    /// <summary>
    /// Carries the resolved category id from bind to Button1_Click, which refuses to parse it when
    /// empty.
    /// </summary>
    protected HiddenField yx_classid;
    protected HiddenField action;
    /// <summary>
    /// Stores the sell mode plus one ("1" or "2"); Button1_Click subtracts one to get back the
    /// stored YX_progmfs value.
    /// </summary>
    protected HiddenField yx_gmfs;
    /// <summary>
    /// Keeps the current small-picture path so a save without a new upload can reuse it.
    /// </summary>
    protected HiddenField hidpic;
    protected HyperLink HyperLink1;
    protected Panel sx;
    protected Panel pp;
    protected TextBox sTitle;
    protected System.Web.UI.WebControls.Image Image2;
    protected FileUpload photo;
    protected TextBox content;
    protected VipUser_YX_proskin YX_proskin1;
    protected TextBox dwNum;
    protected DropDownList dwValidDuration;
    protected RadioButtonList cInvoiceType;
    protected RadioButtonList cNewType;
    protected RadioButtonList cRepairType;
    protected VipUser_shopclass Shopclass1;
    protected RadioButtonList pro_sjsj;
    protected RadioButtonList cSendType;
    protected RadioButtonList cTransportType;
    protected TextBox dwNormalMailPrice;
    protected TextBox dwExpressMailPrice;
    protected TextBox dwPrice_bin;
    /// <summary>
    /// Shows the product's yx_num, which Button1_Click uses as the lowest allowed quantity.
    /// </summary>
    protected Label Label1;
    protected Panel aprice;
    protected TextBox dwOpNum;
    protected Panel gmadmin;
    protected TextBox dwPrice_auc;
    protected TextBox dwPriceToAdd;
    protected Panel Auction;
    protected Button Button1;
    protected Panel insertpro;
    protected HyperLink HyperLink2;
    protected Panel panel3;
    protected HtmlForm form1;
    protected VipUser_Foot_vip foot_vip3;

    /// <summary>
    /// One SQL helper instance shared by every method here, so its Open and Close calls affect each
    /// later query in the same request.
    /// </summary>
    private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// Category id worked out by bind; product_sx, product_pp and the visibility checks all key off
    /// it.
    /// </summary>
    public int moreclassid = 0;
    /// <summary>
    /// Comma-separated attribute ids saved with the product, used by product_sx to pre-check or
    /// pre-select options.
    /// </summary>
    public string YXProsxid = "";
    public int pinpai = 0;

    /// <summary>
    /// sf, city and yhdyf are filled by bind and only read by area and yh, so those must be called
    /// after bind.
    /// </summary>
    public int sf = 0;
    public int city = 0;
    public int yhdyf = 0; 

    protected void Page_Load(object sender, EventArgs e)
    {
        string actionkey = "";
        // Request's indexer searches the query string, the form, cookies and server variables, so
        // an action may arrive from any of them.
        actionkey = Request["action"];

        if (!IsPostBack)
        {
            // With no action this is the normal edit view.
            if (actionkey == null || actionkey == "")
            {
                bind();
            }
            else {
                string clstype = "";
                if (Request.QueryString["cSellType"]!=null)
                {
                    clstype = Request.QueryString["cSellType"].ToString();
                }
                // In type-selection mode the product id and sell type only go into hidden fields;
                // nothing is loaded until nextID_Click.
                yx_id.Value = Request.QueryString["yx_proid"];
                HiddenField1.Value = clstype;

                selectype.Visible = true;   
                // Passes the referring URL to YX_Save.External_submitted before the panel is
                // shown.
                DrabeTra.YX_Save.External_submitted(Request.ServerVariables.Get("http_referer"));
            }
        }

    }


    /// <summary>
    /// Builds the root-category list box as raw HTML from rows with yx_parentid 0, ordered by
    /// YX_RootID then YX_OrderID.
    /// </summary>
    public string ss()
    {
        Exc_sql.Open();
        string sql = "select * from YX_productClass where yx_parentid=0 order by YX_RootID,YX_OrderID ";
        SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        sda.Fill(ds, "Html");
        DataTable dataTable = ds.Tables["Html"];//取出表格
        string content = "";
        // The onchange handler calls the client-side load function with the chosen id, the target
        // 'DropDownList2' and level 1, which drives the cascading selects whose posted values bind
        // later reads.
        content = "<select style='width:180px;' size=14 id=classroot name=classroot onchange=load(this.options[this.selectedIndex].value,'DropDownList2',1)>";

        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            DataRow dataRow = dataTable.Rows[i];
            string blank = null;

            content += "<option value=" + dataRow["YX_ID"] + ">"; //通过属性获取
            if (System.Convert.ToInt16(dataRow["YX_ParentID"]) == 0)
            {
                content += "&nbsp;" + dataRow["YX_ClassName"].ToString();
            }
            else
            {
                // For a nested row, indentation is two non-breaking spaces per level of YX_DePath,
                // e.g. depth 2 gives four before the tree mark.
                int j = System.Convert.ToInt16(dataRow["YX_DePath"]);
                for (int n = 0; n < j; n++)
                {
                    blank += "&nbsp;&nbsp;";
                }
                content += blank + "├" +
                    dataRow["YX_ClassName"].ToString();
            }
            content += "</option>";
        }
        Exc_sql.Close();
        content += "</select>";

        return content;
    }

    /// <summary>
    /// Returns the YX_classid request value as a 16-bit conversion, or 0 when the value is absent.
    /// </summary>
    public int showid()
    {
        int r = 0;
        if (Request["YX_classid"] == null)
        {
            r = 0;
        }
        else {
            r = System.Convert.ToInt16(Request["YX_classid"]);
        }
        return r;
    }

     /// <summary>
     /// Loads the seller's product into the form and derives the category and panel visibility; on
     /// any postback it has to run again because the controls are filled here, not in Page_Load.
     /// </summary>
     protected void bind()
    {

        int id = 0;

        // When yx_id is missing, id stays 0, the error label is set and the lookup below still
        // runs.
        if (Request["yx_id"] == null || Request["yx_id"] == "")
        {
            Error.Text = "没有此商品ＩＤ";
        }
        else {
            id = System.Convert.ToInt32(Request["yx_id"]);
        }
        insertpro.Visible = true;
        // Payment options must be added before cty sets cSendType.SelectedIndex, since indexes
        // past the list's item count throw ArgumentOutOfRangeException.
        Transactions();
        // Filtering on yx_userid limits the edit to the current user's product; if no row matches,
        // the fields stay empty and moreclassid stays 0.
        string sql = "select * from yx_product where yx_id=" + id + " and yx_userid=" +
        top_vip1.user_id + "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        int moreclassid2=0;
        if (dr.Read())
        {
            sTitle.Text = dr["yx_productname"].ToString();
           
            content.Text = dr["YX_proCon"].ToString();
            dwNum.Text = dr["YX_YnNum"].ToString();
            dwNormalMailPrice.Text = dr["YX_py"].ToString();
            dwExpressMailPrice.Text = dr["YX_kd"].ToString();

            // Each helper turns a stored code into a list index, e.g. YX_jyfs 4 selects cSendType
            // index 3.
            xinjiu(System.Convert.ToInt32(dr["YX_yb"]));
            yxq(System.Convert.ToInt32(dr["YX_proyxq"]));
            fp(System.Convert.ToInt32(dr["YX_hp"]));
            bx(System.Convert.ToInt32(dr["YX_bx"]));
            cty(System.Convert.ToInt32(dr["YX_jyfs"]));
            ctt(System.Convert.ToInt32(dr["YX_yhdyf"]));

            dwOpNum.Text = dr["YX_gmcount"].ToString();
            dwPrice_bin.Text = dr["YX_ProPrice"].ToString();

            // The fixed-price and auction price boxes both start from YX_ProPrice; which one is
            // saved depends on the sell mode.
            dwPrice_auc.Text = dr["YX_ProPrice"].ToString();
            dwPriceToAdd.Text = dr["YX_projjfd"].ToString();
            if (dr["yx_shopclassid"] != DBNull.Value && dr["yx_shopclassid"].ToString() != "")
            {
                Shopclass1.checkid = System.Convert.ToInt32(dr["yx_shopclassid"]);
            }
            hidpic.Value = dr["yx_spic"].ToString();
            Label1.Text = dr["yx_num"].ToString();
            yhdyf = System.Convert.ToInt32(dr["yx_yhdyf"]);
            Shopclass1.userid = top_vip1.user_id;

            if (dr["yx_sf"] != null && dr["yx_cs"] != "")
            {
                this.sf = System.Convert.ToInt32(dr["yx_sf"]);
            }

            if (dr["yx_cs"] != null && dr["yx_cs"] != "")
            {
                this.city = System.Convert.ToInt32(dr["yx_cs"]);
            }

            // A stored YX_progmfs of 0 opens the fixed-price panels and records "1"; any other
            // value opens the auction panel, locks the quantity and records "2".
            if (System.Convert.ToInt32(dr["YX_progmfs"]) == 0)
            {
                Image1.ImageUrl = "~/images/upload_btn_fixup.gif";
                aprice.Visible = true;
                yx_gmfs.Value = "1";
                gmadmin.Visible = true;
            }
            else
            {
                Image1.ImageUrl = "~/images/upload_btn_drift.gif";
                dwNum.ReadOnly = true;
                Auction.Visible = true;
                yx_gmfs.Value = "2";
            }
            if (!(dr["yx_spic"] == ""))
            {

                Image2.ImageUrl = "~/" + dr["yx_spic"].ToString();
            }

            moreclassid2 = System.Convert.ToInt32(dr["yx_class"]);
            // Category priority goes from the deepest posted select to the shallowest, then falls
            // back to the stored class, e.g. select1=42 with select2 empty gives 42.
            if (Request["select2"] != "" && Request["select2"] != null)
            {
                this.moreclassid = System.Convert.ToInt32(Request["select2"]);
            }
            else if (Request["select1"] != "" && Request["select1"] != null)
            {
                this.moreclassid = System.Convert.ToInt32(Request["select1"]);
            }
            else if (Request["DropDownList2"] != "" && Request["DropDownList2"] != null)
            {
                this.moreclassid = System.Convert.ToInt32(Request["DropDownList2"]);
            }
            else if (Request["classroot"] != "" && Request["classroot"] != null)
            {
                this.moreclassid = System.Convert.ToInt32(Request["classroot"]);
            }
            else
            {
                this.moreclassid = moreclassid2;
            }

            this.YXProsxid = dr["YX_Prosxid"].ToString();

            if (dr["yX_pinpai"] != null && dr["yX_pinpai"] != "")
            {
                pinpai = System.Convert.ToInt32(dr["yX_pinpai"]);
            }

            // Builds a link back to this page in selecttype mode, carrying the product, the
            // current category and the stored sell type.
            HyperLink1.NavigateUrl = "YX_editsell_type.aspx?Action=selecttype&yx_id=" + dr["yx_id"] + "&YX_classID=" + moreclassid + "&cSellType=" + dr["YX_progmfs"];
        }
        dr.Close();
        // The brand and attribute panels appear only when the chosen category has matching rows.
        if (this.product_ppdis(moreclassid))
        {
            pp.Visible = true;
        }

        if (this.product_sxdis(moreclassid))
        {
            sx.Visible = true;
        }
        // The breadcrumb and hidden class id use the resolved category, so a newly picked category
        // is saved with the form.
        classroot.Text = display_root(moreclassid);
        yx_classid.Value = Convert.ToString(moreclassid);

    }

    protected void nextID_Click(object sender, EventArgs e)
    {
        selectype.Visible = false;
        bind();
    }





    /// <summary>
    /// Builds a breadcrumb for a category from its comma-separated YX_parentpath, e.g. path "3,7"
    /// with depth 2 gives "name3&gt;&gt;name7&gt;&gt;own name".
    /// </summary>
    private string display_root(int classid) //显示父级分类
    {
        string sql = "select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id=" + classid + "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        string root = "";
        string root2 = "";
        string a = "";
        int depath = 0;
        string graghview = "";
        if (dr.Read())
        {
            a = dr[2].ToString();
            root += dr[1].ToString();
            depath = System.Convert.ToInt32(dr[3]);
        }
        dr.Close();
        // A root category (depth 0) shows only its own name, and its parent path is never split.
        if (depath > 0)
        {
            string[] b = a.Split(',');
            for (int k = 0; k < b.Length; k++)
            {
                Exc_sql.Open();
                sql = "select yx_id,yx_classname from YX_productclass where yx_id=" + b[k] + "";
                dr = Exc_sql.Re_dr(sql);
                // Ids in the path that match no row are skipped, so they leave no gap marker.
                if (dr.Read())
                {
                    root2 += (dr[1].ToString() + ">>");
                }
                dr.Close();

            }

        }
        root = root2 + root;
        return root;
    }



    /// <summary>
    /// Renders the attribute inputs for moreclassid as HTML, with checkboxes for groups whose
    /// yx_check is 1 and a drop-down otherwise.
    /// </summary>
    public string product_sx()//显示属性
    {
        int classid = moreclassid;
        string sql = "";
        string weijc = "";
        //下面这段是用来查找此类是否是指定属性-------------- -------
        Exc_sql.Open();
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if (dr.Read())
        {
            weijc = dr[0].ToString();
        }
        dr.Close(); 
        // A category with a yx_paientcsid value borrows that class's attribute set instead of its
        // own.
        if (weijc == null || weijc == "")
        {
            // Picks top-level groups of the class (yx_parentid 0), finds their children that have
            // children of their own, and returns those as the labelled attribute rows.
            sql = "select * from yx_prosx where yx_id in " +
"(select distinct(yx_parentid) from yx_prosx where yx_parentid in " +
"(select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
        }
        else
        {
            sql ="select * from yx_prosx where yx_id in " +
"(select distinct(yx_parentid) from yx_prosx where yx_parentid in " +
"(select yx_id from yx_prosx where yx_classid=" + weijc + " and yx_parentid=0 ))";
        }
        SqlDataAdapter sda = new SqlDataAdapter(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        sda.Fill(ds, "yx_prosx");
        DataTable dataTable = ds.Tables[0];

        DataRow dataRow;
        string content = "";
        string[] a = null;
        string chk;
        // An empty stored list becomes an empty array, so the splitting below never has to parse
        // an empty id.
        if (YXProsxid!="")
        a = YXProsxid.Split(',');
        else
        a=new string[0];

        for (int i = 0; i < dataTable.Rows.Count; i++)
        {
            dataRow = dataTable.Rows[i];
            content += dataRow["yx_name"].ToString() + ":";
            sql = "select * from yx_prosx where yx_parentid=" + dataRow["yx_id"]+ "";
            SqlDataReader dd = Exc_sql.Re_dr(sql);
            if (System.Convert.ToInt32(dataRow["yx_check"]) == 1)
            {
             
                while (dd.Read())
                {
                    chk = "";
                    // Marks an option when its id is in the stored list, e.g. stored "12,15"
                    // checks ids 12 and 15.
                    for (int k = 0; k < a.Length; k++)
                    {
                        if (System.Convert.ToInt32(a[k]) == System.Convert.ToInt32(dd["yx_id"]))
                        {
                            chk = "checked";
                        }
                    }
                    // Every checkbox and select shares the name prosx, so the posted form value is
                    // the comma-joined set of choices that Button1_Click saves and this method
                    // splits again.
                    content += "<input type=checkbox " + chk +
    " name=prosx value=" + dd["yx_id"] + ">" + dd["yx_name"].ToString();

                }
                content += "<br>";
                dd.Close();
            }
            else
            {

                // The "0" first option means nothing chosen, and it is posted into prosx like any
                // other choice.
                content += "<select name=prosx><option value='0'>请选择</option>";
                while (dd.Read())
                {
                    chk = "";
                    for (int k = 0; k < a.Length; k++)
                    {
                        if (System.Convert.ToInt32(a[k]) == System.Convert.ToInt32(dd["yx_id"]))
                        {
                            chk = "selected";
                        }
                    }
                    content += "<option " +chk+
                    " value=" + dd["yx_id"] + ">" + dd["yx_name"].ToString() + "</option>";
                }
                content += "</select><br>";
                dd.Close();
            }
        }
        return content;
    }

    /// <summary>
    /// Renders the brand drop-down for moreclassid, selecting the option whose id equals the stored
    /// pinpai.
    /// </summary>
    public string product_pp()
    {
        int classid = moreclassid;
        string sql = "";

        string weijc = "";

        // Wrapping both sides in commas makes the LIKE match whole ids only, e.g. list "3,15"
        // matches class 15 but not class 5.
        sql = "select yx_id,yx_pinpainame from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";
        string content = "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);

        content += "<select name=propp><option value='0'>请选择</option>";
        while (dr.Read())
        {
            weijc = "";
            if (pinpai == System.Convert.ToInt32(dr["yx_id"]))
            {
                weijc = "selected";
            }
            content += "<option " + weijc +
    " value=" + dr["yx_id"] + ">" + dr["yx_pinpainame"].ToString() + "</option>";

        }

        content += "</select>";
        dr.Close();
        return content;
    }

    /// <summary>
    /// True when at least one brand lists the category, using the same comma-wrapped match as
    /// product_pp.
    /// </summary>
    public bool product_ppdis(int classid)
    {
        string sql = "select count(yx_id) from yx_pinpai where ','+yx_classid+',' like '%," + classid + ",%'";
        int i = Exc_sql.YX_Execint(sql);
        if (i == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Runs the same attribute lookup as product_sx, including the yx_paientcsid redirect, and
    /// returns false only when YX_Execint gives 0.
    /// </summary>
    public bool product_sxdis(int classid)
    {
        string sql = "";
        string weijc = "";
        //下面这段是用来查找此类是否是指定属性-------------- -------
        Exc_sql.Open();
        sql = "select yx_paientcsid from YX_ProductClass where yx_id=" + classid + "";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        if (dr.Read())
        {
            weijc = dr[0].ToString();
        }
        dr.Close();         
        if (weijc == null || weijc == "")
        {
            sql = "select * from yx_prosx where yx_id in " +
"(select distinct(yx_parentid) from yx_prosx where yx_parentid in " +
"(select yx_id from yx_prosx where yx_classid=" + classid + " and yx_parentid=0 ))";
        }
        else
        {
            sql = "select * from yx_prosx where yx_id in " +
"(select distinct(yx_parentid) from yx_prosx where yx_parentid in " +
"(select yx_id from yx_prosx where yx_classid=" + weijc + " and yx_parentid=0 ))";
        }
        int i = Exc_sql.YX_Execint(sql);
        if (i == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Collects the posted form, checks the required fields with Show_Msg, and saves the edited
    /// product for the logged-in user.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int userid = top_vip1.user_id;
        int gmfs = 0;
        int classt = 0;
        int yx_id = 0;
        string prosx = "";
        string pp = "";
        string sptitle = "";
        string spic = "";
        string spcontent = "";
        int ttz = 0;
        int num = 0;
        int yxq = 0;
        int p = 0;
        int r = 0;
        int yb = 0;
        int bx = 0;
        int hp = 0;
        int sclass = 0;
        int sz = 0;
        int jyfs = 0;
        int ctz = 0;
        double yj = 0;
        double kj = 0;
        double ab = 0;
        int ac = 0;
        double priceauct = 0;
        double ae = 0;
        if (Request["yx_id"] != null && Request["yx_id"] != "")
            yx_id = System.Convert.ToInt32(Request["yx_id"]);
        // The category comes from the hidden field that bind filled, not from the cascading
        // selects.
        if (yx_classid.Value == null || yx_classid.Value == "")
        {
            DrabeTra_fc.Show_Msg("请选择商品分类");
        }
        else
        {
            classt = System.Convert.ToInt32(yx_classid.Value);
        }

        if (Request.Form["stitle"] == null)
        {
            DrabeTra_fc.Show_Msg("请填写商品名称");
        }
        else
        {
            sptitle = Request.Form["stitle"].ToString();

        }


        if (Request.Form["prosx"] != null)
        {
            prosx = Request.Form["prosx"].ToString();
        }


        if (Request.Form["propp"] != null)
        {
            pp = Request.Form["propp"].ToString();
        }
        if (Request.Form["content"] != null)
        {
            spcontent = Request.Form["content"].ToString();
        }
        else
        {
            DrabeTra_fc.Show_Msg("请填写商品说明");
        }
        // Posted fields converted with Convert.ToInt32 directly, such as SkinStyle, become 0 when
        // absent, because a null string converts to 0.
        ttz = System.Convert.ToInt32(Request.Form["SkinStyle"]);
        if (Request.Form["dwNum"] != null)
        {
            if (!DrabeTra_fc.RteNum(Request.Form["dwNum"].ToString()))
            {
                DrabeTra_fc.Show_Msg("商品数量必须为数字");

            }
            else if (System.Convert.ToInt32(Request.Form["dwNum"]) < System.Convert.ToInt32(Label1.Text.Trim().ToString()))
            {
                DrabeTra_fc.Show_Msg("商品数量小于团购数量");
            }
            else
            {
                num = System.Convert.ToInt32(Request.Form["dwNum"]);
            }

        }
        else
        {
            DrabeTra_fc.Show_Msg("请填写商品数量");
        }
        yxq = System.Convert.ToInt32(Request.Form["dwValidDuration"]);
        if (Request.Form["prov"] != null)
        {
            p = System.Convert.ToInt32(Request.Form["prov"]);
        }
        if (Request.Form["city"] != null)
        {
            r = System.Convert.ToInt32(Request.Form["city"]);
        }

        yb = System.Convert.ToInt32(Request.Form["cNewType"]);
        bx = System.Convert.ToInt32(Request.Form["cRepairType"]);
        hp = System.Convert.ToInt32(Request.Form["cInvoiceType"]);
        if (Request.Form["sShopClassid"] != null)
        {
            sclass = System.Convert.ToInt32(Request.Form["sShopClassid"]);
        }
        sz = System.Convert.ToInt32(Request.Form["pro_sjsj"]);
        ctz = System.Convert.ToInt32(Request.Form["cTransportType"]);
        if (Request.Form["dwNormalMailPrice"] != null)
        {
            yj = System.Convert.ToDouble(Request.Form["dwNormalMailPrice"]);
        }
        if (Request.Form["dwExpressMailPrice"] != null)
        {
            kj = System.Convert.ToDouble(Request.Form["dwExpressMailPrice"]);
        }
         if (Request.Form["dwPrice_bin"] != null)
        {
            ab = System.Convert.ToDouble(Request.Form["dwPrice_bin"]);
        }
        if (Request.Form["dwOpNum"] != null && Request.Form["dwOpNum"] != "")
        {
            ac = System.Convert.ToInt32(Request.Form["dwOpNum"]);
        }
        if (Request.Form["dwPrice_auc"] != null)
        {
            priceauct = System.Convert.ToDouble(Request.Form["dwPrice_auc"]);
        }
        if (Request.Form["dwPriceToAdd"] != null)
        {
            ae = System.Convert.ToDouble(Request.Form["dwPriceToAdd"]);
        }
        jyfs = System.Convert.ToInt32(Request.Form["cSendType"]);
        if (Request.Form["yx_gmfs"] != null)
        {
            // Turns the hidden value back into the stored sell mode: "1" gives 0 (fixed price) and
            // "2" gives 1 (auction).
            gmfs = System.Convert.ToInt32(Request.Form["yx_gmfs"]) - 1;
        }
        else {
            DrabeTra_fc.Show_Msg("参数错误");
        }
        // In auction mode the auction start price replaces the fixed price as the saved
        // YX_ProPrice.
        if (gmfs == 1)
        {
            ab = priceauct;
        }

        UploadFilePic upp;

        if (photo.FileName.Trim() != null && photo.FileName.Trim() != "")
        {
            upp = new UploadFilePic();
            upp._dirUrl = "\\YX_UpFile\\Small\\";
            upp._weburl = "YX_UpFile/Small/";
            upp._PicType = "jpeg|jpg|bmp|gif";
            // The upload is limited to the listed image types and a FileLength of 500, and the new
            // name is read from _NewFileName afterwards.
            upp.FileLength = 500;
            upp.UploadPic(photo);
            spic = upp._NewFileName;
            try
            {
                string webRoot = Server.MapPath("~");
                // The old picture path is read for this product and owner before the save, so the
                // file being replaced can be removed.
                SqlCommand picCmd = new SqlCommand("select yx_spic from yx_product where yx_id=@yx_id and yx_userid=@userid", Exc_sql.con);
                picCmd.Parameters.AddWithValue("@yx_id", yx_id);
                picCmd.Parameters.AddWithValue("@userid", userid);
                Exc_sql.Open();
                string storedPic = Convert.ToString(picCmd.ExecuteScalar());
                Exc_sql.Close();
                string oldPic = Path.GetFullPath(Path.Combine(webRoot, storedPic));
                // Deletes only when the resolved path lies inside YX_UpFile/Small, so a stored
                // path pointing elsewhere is left alone.
                if (storedPic != "" && IsInsideFolder(oldPic, Path.Combine(webRoot, "YX_UpFile/Small")))
                {
                    File.Delete(oldPic);
                }
            }
            catch
            {

            }
        }
        // With no new upload the previous path from the hidpic field is kept, so the picture is
        // not cleared.
        if (spic == "")
        {
            if (Request["hidpic"] != null && Request["hidpic"] != "")
            {
                spic = Request["hidpic"].ToString();
            }

        }

       SolsaLio_Product prn = new SolsaLio_Product();
       prn.Open();
       prn.YXUserid = userid;
       prn.YXClass = classt;
       prn.YXProductName = sptitle;
       prn.YXProsxid = prosx;
       prn.YXproskin = ttz;
       prn.YXPinPai = pp;

       prn.YXSpic = spic;

       prn.YXProCon = spcontent;

       prn.YXYnNum = num;
       // The quantity is written as both YXYnNum and YXKcNum.
       prn.YXKcNum = num;
       prn.YXProyxq = yxq;
       prn.YXProsf = p;
       prn.YXProcs = r;
       prn.YXProyb = yb;
       prn.YXProbx = bx;
       prn.YXProhp = hp;
       prn.YXProSHopclass = sclass;
       prn.YXsj = sz;
       prn.YXProyfdyf = ctz;

       prn.YXPropy = yj;
       prn.YXProkd = kj;
        prn.YXProPrice = ab;
         prn.YXProgmcount = ac;
         prn.YXProjjpd = ae;
         prn.YXProjyfs = jyfs;
        prn.YXProgmfs = gmfs;

        try
        {
            // Edit_Pro updates the row with this yx_id; a failure is rethrown as a new Exception
            // carrying only the message, so prn.Close and the success panel are skipped.
            prn.Edit_Pro(yx_id);
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        prn.Close();
        panel3.Visible = true;
        insertpro.Visible = false;

        HyperLink2.NavigateUrl = "../showproduct.aspx?yx_mid=" + yx_id;


    }


    /// <summary>
    /// Checks whether fullPath lies under folder, ignoring case.
    /// </summary>
    private static bool IsInsideFolder(string fullPath, string folder)
    {
        // Trailing separators are trimmed and exactly one is added back, so "...\Small" does not
        // also match "...\SmallOld\x.jpg".
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Maps the stored code to cNewType: 1 gives index 0, 2 gives 1, and any other value gives 2.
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
    /// A code of 7 selects the first duration entry; every other value selects the second.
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

    public void fp(int id)
    {
        if (id == 1)
        {
            this.cInvoiceType.SelectedIndex = 0;
        }
        else
        {
            this.cInvoiceType.SelectedIndex = 1;
        }

    }

    public void bx(int id)
    {
        if (id == 1)
        {
            this.cRepairType.SelectedIndex = 0;
        }
        else
        {
            this.cRepairType.SelectedIndex = 1;
        }
    }


    /// <summary>
    /// Codes 1 to 6 map to cSendType indexes 0 to 5; any other code leaves the current selection as
    /// it is.
    /// </summary>
    public void cty(int id)
    {
        if (id == 1)
        {
            this.cSendType.SelectedIndex = 0;
        }
        else if (id == 2)
        {
            this.cSendType.SelectedIndex = 1;
        }
        else if (id == 3)
        {
            this.cSendType.SelectedIndex = 2;
        }
        else if (id == 4)
        {
            this.cSendType.SelectedIndex = 3;
        }
        else if (id == 5)
        {
            this.cSendType.SelectedIndex = 4;
        }
        else if (id == 6)
        {
            this.cSendType.SelectedIndex = 5;
        }


    }

    public void ctt(int id)
    {
        if (id == 1)
        {
            this.cTransportType.SelectedIndex = 0;
        }
        else
        {
            this.cTransportType.SelectedIndex = 1;
        }


    }

    /// <summary>
    /// Writes an onload script that fills the province list from sf and then the city list for the
    /// chosen province with city, so bind must already have set both.
    /// </summary>
    public void area()
    {
        string areastr;
        areastr = "<script language=javascript>function window.onload(){province(" + sf + ");cityName(document.form1.prov.value," + city + ");}</script>";
        Response.Write(areastr);
    }

    /// <summary>
    /// Hides the element with id cdcf when yhdyf is 1; otherwise it writes an empty string.
    /// </summary>
    public void yh()
    {
        string str = "";
        if (yhdyf == 1)
        {
            str = "<script language=javascript>document.getElementById('cdcf').style.display='none';</script>";
        }
        Response.Write(str);
    }

    /// <summary>
    /// Adds payment choices to cSendType from the user's YX_Onlinepayment rows with YX_Hankok=1,
    /// using values "4", "5" and "6".
    /// </summary>
    public void Transactions()
    {

        int alipayExists = Exc_sql.YX_Execint("select count(*) from YX_Onlinepayment where YX_Hankok=1 and yx_userid=" + top_vip1.user_id + "");
        if (alipayExists > 0)
        {
            // Each matching row adds its own items, so several rows can add the same choice more
            // than once.
            SqlDataReader alipayMsg = Exc_sql.Re_dr("select * from YX_Onlinepayment where YX_Hankok=1 and yx_userid=" + top_vip1.user_id + "");
            while (alipayMsg.Read())
            {
                if (alipayMsg["YX_AdiUser"].ToString() != "")
                {
                    ListItem List = new ListItem("支付宝交易", "4");
                    cSendType.Items.Add(List);
                }

                if (alipayMsg["YX_HanKUser"].ToString() != "" && alipayMsg["YX_HankXX"].ToString() != "")
                {
                    ListItem List = new ListItem("网银支付", "5");
                    cSendType.Items.Add(List);
                }

                // Either the user-and-key pair or YX_CaiFuTongZH alone adds option "6", and that
                // option is marked selected.
                if (alipayMsg["YX_CaiFuTongUser"].ToString() != "" && alipayMsg["YX_CaiFuTongKey"].ToString() != "")
                {
                    ListItem List = new ListItem("财付通支付", "6");
                    List.Selected = true;
                    cSendType.Items.Add(List);
                }
                else if (alipayMsg["YX_CaiFuTongZH"].ToString() != "")
                {
                    ListItem List = new ListItem("财付通支付", "6");
                    List.Selected = true;
                    cSendType.Items.Add(List);
                }
            }
            alipayMsg.Close();
        }
    }


    /// <summary>
    /// 获取系统域名
    /// </summary>
    /// <returns></returns>
    public string SetUrl()
    {
        SolsaLio_DB db = new SolsaLio_DB();
        string www = db.System_Title();
        return www;
    }



    /// <summary>
    /// Typed access to the application object as the site's global_asax class.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)(this.Context.ApplicationInstance);
        }
    }

    /// <summary>
    /// Typed access to the current user's profile as DefaultProfile.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
}
