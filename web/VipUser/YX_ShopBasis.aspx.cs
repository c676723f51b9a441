using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using DrabeTra;
public partial class VipUser_YX_ShopBasis : System.Web.UI.Page
{
    string Action = HttpContext.Current.Request["action"];
    public string notice = "";
    public string shoptitle = "";
    public string uuname = CHP.ProductPages.ProductCMS.Decrypt(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_username"]);
    public string uuid = HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"];
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DrabeTra.YX_Save.shopkd(top_vip1.user_id);
            switch (Action)
            {
                case "1":
                    Panel1.Visible = true;
                    bind();
                    break;
                case "2":
                    Panel2.Visible = true;
                    bind();
                    break;
                case "3":
                    Panel3.Visible = true;
                    bind();
                    break;
                case "4":
                    DrabeTra.YX_sql d1 = new DrabeTra.YX_sql();
                    int shopusetemplate = d1.YX_Execint("select YX_SHOPTemplate from YX_Shop where YX_ShopUserId=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]) + "");
                  
                    Panel4.Visible = true;
                    bind();
                   binddropcss(shopusetemplate);
                    this.Image1.ImageUrl = "../YX_Image/ShopTemplate/preview" + shopusetemplate + ".gif";
                  
                    break;
                case "6":
                    Panel6.Visible = true;
                    bindclass();
                    break;
                case "EditProClass":
                    EditProClass();
                    break;
                case "5":
                    Panel5.Visible = true;
                    Label1.Text = GetLinknum().ToString();
                    bindclass2();
                    break;
                case "7":
                    Panel7.Visible = true;
                    bindclass7();
                    break;
                case "8":
                    Panel8.Visible = true;
                    bindclass8();
                    break;
                default:
                    break;
            }
        }
    }
    private void bind()
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        string sql = "select YX_ClassName,YX_ID from YX_ProductClass where YX_ParentID=0";
        SqlDataAdapter da = new SqlDataAdapter(sql, d.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "proclas");
        DataTable dt = ds.Tables[0];
        if (dt.Rows.Count > 0)
        {
            DropDownList1.DataSource = ds.Tables[0];
            DropDownList1.DataTextField = "YX_ClassName";
            DropDownList1.DataValueField = "YX_ID";
            DropDownList1.DataBind();

        }
        else
        {
            ListItem li = new ListItem("请选择分类", "0");
            DropDownList1.Items.Add(li);

        }


       

        string pinpai = "";
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        sql = "select YX_ShopID,YX_ShopName,YX_ADdisplay,YX_ShopClass,YX_ShopProject,YX_ShopContent,YX_SHOPLogo,YX_NoTice,YX_ADTitle,YX_ADTel,YX_ADText,YX_BanerContent,YX_shoppinpai from YX_Shop where YX_SHOPUserID=" + userid;
        SqlDataReader dr = d.Re_dr(sql);

        if (dr.Read())
        {
            TextBox1.Text = dr[1].ToString();
            if (DropDownList1.Items.FindByValue(dr["YX_ShopClass"].ToString()) == null)
            {
                DropDownList1.Items.Add(new ListItem("请选择分类", dr["YX_ShopClass"].ToString()));
            }
            DropDownList1.SelectedValue = dr["YX_ShopClass"].ToString();
            if (Convert.ToInt32(dr["YX_ADdisplay"]) == 0)
            {
                bannerradio1.Checked = false;
                bannerradio2.Checked = true;
            }
            else
            {
                bannerradio1.Checked = true;
                bannerradio2.Checked = false;
            }
            if (dr["YX_shoppinpai"].ToString() != "" && dr["YX_shoppinpai"] != null)
            {
                pinpai = dr["YX_shoppinpai"].ToString();
            }

            Xiangmu.Text = dr["YX_ShopProject"].ToString();
            img1.Height = 100;
            img1.Width = 100;
            img1.ImageUrl = "../" + dr["YX_SHOPLogo"].ToString();
            content1.Value = dr["YX_NoTice"].ToString();
            zpwz.Value = dr["YX_ADTitle"].ToString();
            lxfs.Value = dr["YX_ADTel"].ToString();
            xcy.Value = dr["YX_ADText"].ToString();
            content2.Value = dr["YX_BanerContent"].ToString();
            content.Value=dr["YX_shopcontent"].ToString();
            
            if (dr["YX_ADTitle"].ToString() == "")
            {
                zpwz.Value = CHP.ProductPages.ProductCMS.Decrypt(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_username"]) + "的店铺";
            }
            dr.Close(); dr.Dispose();

            //绑定品牌的dropdown
            sql = "select yx_id from yx_pinpai where yx_id=" + Convert.ToInt32(pinpai == "" ? "0" : pinpai) + "";
            int pgcount = d.YX_Execint(sql);
            if (pgcount != 0)
            {
                DropDownList3.SelectedValue = pinpai.ToString();
                pinpaibind(0);
            }
            else
            {
                pinpaibind(1);
            }
            
        }
        else
        {
            dr.Close(); dr.Dispose();
            pinpaibind(0);


            TextBox1.Text = CHP.ProductPages.ProductCMS.Decrypt(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_username"]) + "的店铺";
            ListItem li = new ListItem("请选择分类", "0");
            li.Selected = true;
            DropDownList1.Items.Add(li);


        }
    }

   
    protected void Button1_Click(object sender, EventArgs e)
    {
        
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();

        string shopname = TextBox1.Text;
        string path = "";
        string shopclassname = DropDownList1.SelectedValue;
        string shopproject = Xiangmu.Text;
        string shopcontent = Request["content"];
        string shoppinpai = DropDownList3.SelectedValue; //品牌
        if (shoppinpai == "")
        {
            shoppinpai = "0";
        }

        if (file.FileName == "" || file.FileName == null)
        {
            try
            {
                d.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "UpdateShopbase";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = d.con;
                cmd.Parameters.Add(new SqlParameter("@YX_ShopName", SqlDbType.VarChar, 500));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopClass", SqlDbType.Int));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopProject", SqlDbType.VarChar, 500));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopContent", SqlDbType.VarChar, 3000));
                cmd.Parameters.Add(new SqlParameter("@YX_SHOPUserID", SqlDbType.Int));
                cmd.Parameters.Add(new SqlParameter("@YX_SHOPPinPai", SqlDbType.Int));

                cmd.Parameters[0].Value = shopname;
                cmd.Parameters[1].Value = Convert.ToInt32(shopclassname);
                cmd.Parameters[2].Value = shopproject;
                cmd.Parameters[3].Value = shopcontent;
                cmd.Parameters[4].Value = userid;
                cmd.Parameters[5].Value = Convert.ToInt32(shoppinpai);
                cmd.ExecuteNonQuery();
                DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?action=1");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                d.Close();
                d.Dispose();
            }

        }
        else
        {

            //图片上传
            UploadFilePic upfile = new UploadFilePic();
            upfile._dirUrl = "\\YX_UpFile\\User_Logo\\";
            upfile._weburl = "YX_UpFile/User_Logo/";
            upfile._PicType = "jpeg|jpg|bmp|gif";
            upfile.FileLength = 500;
            upfile.UploadPic(file);
            path = upfile._NewFileName;

            try
            {
                d.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.CommandText = "Pro_UpdateShopbase_pic";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = d.con;
                cmd.Parameters.Add(new SqlParameter("@YX_ShopName", SqlDbType.VarChar, 50));
                cmd.Parameters.Add(new SqlParameter("@YX_Shoppic", SqlDbType.VarChar, 50));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopClass", SqlDbType.Int));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopProject", SqlDbType.VarChar, 60));
                cmd.Parameters.Add(new SqlParameter("@YX_ShopContent", SqlDbType.VarChar, 3000));
                cmd.Parameters.Add(new SqlParameter("@YX_SHOPUserID", SqlDbType.Int));
                cmd.Parameters.Add(new SqlParameter("@YX_SHOPPinPai", SqlDbType.Int));
                cmd.Parameters[0].Value = shopname;
                cmd.Parameters[1].Value = path;
                cmd.Parameters[2].Value = Convert.ToInt32(shopclassname);
                cmd.Parameters[3].Value = shopproject;
                cmd.Parameters[4].Value = shopcontent;
                cmd.Parameters[5].Value = userid;
                cmd.Parameters[6].Value = Convert.ToInt32(shoppinpai);
                cmd.ExecuteNonQuery();
                DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=1");

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                d.Close();
                d.Dispose();
            }
        }
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        string sql = "update YX_Shop set YX_Notice=@YX_Notice where YX_ShopUserId=" + userid;
        SqlCommand cmd = new SqlCommand(sql, d.con);
        cmd.Parameters.Add(new SqlParameter("@YX_Notice", SqlDbType.VarChar, 3000));

        cmd.Parameters[0].Value = Request["content1"];
        try
        {
            d.Open();
            cmd.ExecuteNonQuery();

            DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=2");
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            d.Close();
            d.Dispose();
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        d.Open();
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        string sql = "update YX_Shop set YX_Addisplay=@YX_Addisplay,YX_ADType=@YX_ADType,YX_ADTitle=@YX_ADTitle,YX_ADTel=@YX_ADTel,YX_BanerContent=@YX_BanerContent,YX_ADText=@YX_ADText where YX_ShopUserId=" + userid;
        SqlCommand cmd = new SqlCommand(sql, d.con);
        cmd.Parameters.Add(new SqlParameter("@YX_ADdisplay", SqlDbType.Int));
        cmd.Parameters.Add(new SqlParameter("@YX_ADType", SqlDbType.Int));
        cmd.Parameters.Add(new SqlParameter("@YX_ADTitle", SqlDbType.VarChar, 40));
        cmd.Parameters.Add(new SqlParameter("@YX_ADTel", SqlDbType.VarChar, 60));
        cmd.Parameters.Add(new SqlParameter("@YX_BanerContent", SqlDbType.VarChar, 1000));
        cmd.Parameters.Add(new SqlParameter("@YX_ADText", SqlDbType.VarChar, 60));
        cmd.Parameters["@YX_Addisplay"].Value = Convert.ToInt32(Request["banner_display_radio"]);
        cmd.Parameters["@YX_ADType"].Value = Convert.ToInt32(Request["banermode"]);
        cmd.Parameters["@YX_ADTitle"].Value = Request["zpwz"];
        cmd.Parameters["@YX_ADTel"].Value = Request["lxfs"];
        cmd.Parameters["@YX_BanerContent"].Value = Request["content2"];
        cmd.Parameters["@YX_ADText"].Value = Request["xcy"];
        try
        {
            cmd.ExecuteNonQuery();
         
           DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=3");
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
        finally
        {
            d.Close();
            d.Dispose();
            cmd.Parameters.Clear();
        }
    }
    private void binddropcss(int shoptemplateid)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        string query = "select * from YX_ShopTemplate";
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = new SqlCommand(query, d.con);
        DataSet ds = new DataSet();
        da.Fill(ds);
        DropDownList2.DataSource = ds.Tables[0];
        DropDownList2.DataTextField = "YX_ShopTemplateName";
        DropDownList2.DataValueField = "YX_ID";
        DropDownList2.DataBind();
        DropDownList2.SelectedValue = shoptemplateid.ToString();
        DropDownList2.Attributes.Add("onchange", "changelocationz(this.options[this.selectedIndex].value)");           
    }
    public string fg()
    {

        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        SqlDataReader dr = d.Re_dr("select * from YX_ShopTemplate");
        StringBuilder querystr = new StringBuilder();
        querystr.Append("<script language = 'JavaScript'>");
        querystr.Append("var onecountz;onecountz=0;subcatz = new Array();");
        int count = 0;
        string res;
        while (dr.Read())
        {

            querystr.Append("subcatz[" + count + "] = new Array(" + (dr["yx_id"] + "," + dr["yx_id"]) + ",'" + dr["YX_shoptemppic"] + "');");
            count = count + 1;
        }
        dr.Close(); d.Close();
        querystr.Append("onecountz=" + count + ";");
        querystr.Append("function changelocationz(locationidz){");
        querystr.Append("var preview = document.getElementById('style_preview');");
        querystr.Append("var locationidz=locationidz;");
        querystr.Append("var iz;"); //声明变量
        querystr.Append("for(iz=0;iz < onecountz; iz++){");
        querystr.Append("if (subcatz[iz][1] == locationidz){");
        res = "subcatz[iz][2]";
        querystr.Append("preview.innerHTML='<img width=132 src=../'+" + res + "+'>';");
        querystr.Append("}}}");
        querystr.Append("</script>");
        return querystr.ToString();
    }
    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        bindclass();
    }
    protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        WebPager2.CurrentPageIndex = e.NewPageIndex;
        bindclass2();
    }
    private void bindclass()
    {
        string criteria = " YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]) + "";
        Pager.Paging(DataList1, WebPager1, "YX_ShopClass", "YX_SHOPClassid", 1, "YX_SHOPClassid", criteria, 10, WebPager1.CurrentPageIndex, "");
    }
    private void bindclass2()
    {
        string criteria = " YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]) + "";
        Pager.Paging(DataList2, WebPager2, "YX_link", "YX_userid", 1, "YX_id", criteria, 10, WebPager2.CurrentPageIndex, "");
    }
    private void EditProClass()
    { }
    protected void DataList1_EditCommand(object source, DataListCommandEventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        int id = (int)DataList1.DataKeys[e.Item.ItemIndex];

        TextBox shopname = (TextBox)e.Item.FindControl("shopname");
        TextBox txb = (TextBox)e.Item.FindControl("shoporder");
        DrabeTra.DrabeTra_fc.Check_num(txb.Text);
        d.Open();
        string strsql = "Update YX_ShopClass set YX_Shopname=@YX_Shopname,YX_Shoporder=@YX_Shoporder where YX_SHOPClassID=" + id + " and YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        SqlCommand cmd = new SqlCommand(strsql, d.con);
        cmd.Parameters.Add(new SqlParameter("@YX_Shopname", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Shoporder", SqlDbType.Int));

        cmd.Parameters[0].Value = (object)shopname.Text;
        cmd.Parameters[1].Value = (object)DrabeTra_fc.Checknumber(txb.Text);
        cmd.ExecuteNonQuery();
        d.Close(); d.Dispose();
        DrabeTra_fc.Show_Msg("执行成功","YX_ShopBasis.aspx?Action=6");
    }
    protected void DataList3_EditCommand(object source, DataListCommandEventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        Label getid = (Label)e.Item.FindControl("hiddenid");
        int id = Convert.ToInt32(getid.Text);
        DropDownList shopclass = new DropDownList();//商品内店铺分类
        shopclass = (DropDownList)e.Item.FindControl("DropDownList4");
        d.Open();
        string strsql = "Update YX_Product set YX_ShopClassid=@YX_ShopClassid where YX_ID=" + id + " and YX_UserID=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        SqlCommand cmd = new SqlCommand(strsql, d.con);
        cmd.Parameters.Add(new SqlParameter("@YX_ShopClassid", SqlDbType.Int));
        cmd.Parameters[0].Value = (object)Convert.ToInt32(shopclass.SelectedValue);
        cmd.ExecuteNonQuery();
        d.Close(); d.Dispose();
        DrabeTra_fc.Show_Msg("执行成功","YX_ShopBasis.aspx?Action=7");
    }
    protected void DataList3_DeleteCommand(object source, DataListCommandEventArgs e)
    { }
    protected void DataList1_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        int id = (int)DataList1.DataKeys[e.Item.ItemIndex];
        string strsql = "delete from YX_ShopClass where YX_SHOPClassID=" + id + " and YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        d.Executesql(strsql);
        d.Close(); d.Dispose();
        DrabeTra_fc.Show_Msg("执行成功","YX_ShopBasis.aspx?Action=6");
    }
    protected void DataList2_DeleteCommand(object source, DataListCommandEventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        int id = (int)DataList2.DataKeys[e.Item.ItemIndex];
        string strsql = "delete from YX_Link where YX_ID=" + id + " and YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        d.Executesql(strsql);
        d.Close(); d.Dispose();
        DrabeTra_fc.Show_Msg("执行成功","YX_ShopBasis.aspx?Action=5");
    }
    protected void Button4_Click(object sender, EventArgs e)
    {

        if (shopusername.Text.CompareTo(top_vip1._username) == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("不能添加自己");
            return;
        }
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        string safeName = shopusername.Text.Replace("'", "''");
        string sql = "";
        sql = "select count(*) from YX_Shop where YX_ShopUserID=(select YX_UserID from YX_UserInfo where YX_User='" + safeName + "')";
        int pgcount = d.YX_Execint(sql);
        if (pgcount != 0)
        {
            int i = Convert.ToInt32(d.YX_GetObj("Select count(*) from YX_Link where YX_Userid= " + top_vip1.user_id));
            if (i > 30)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("你的友情链接已经超出最大个数");
                Response.End();
            }
            int linkuserid = Convert.ToInt32(d.YX_GetObj("select YX_UserID from YX_UserInfo where YX_User='" + safeName + "'"));
            string webname = DrabeTra.SolsaLio_ExcUser.User_column("YX_Shop", linkuserid, "YX_Shopname", "YX_ShopUserID").ToString();
            string logo = DrabeTra.SolsaLio_ExcUser.User_column("YX_Shop", top_vip1.user_id, "YX_Shoplogo", "YX_ShopUserID").ToString();
            d.Open();
           sql = "insert into YX_Link (YX_Webname,YX_Type,YX_Url,YX_logo,YX_ver,YX_userid,YX_SetUsername,YX_linkUserID) values(@YX_Webname,@YX_Type,@YX_Url,@YX_logo,@YX_ver,@YX_userid,@YX_SetUsername,@YX_LinkuserID)";
            SqlCommand cmd = new SqlCommand(sql, d.con);
            cmd.Parameters.Add(new SqlParameter("@YX_Webname", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_Type", SqlDbType.Int));
            cmd.Parameters.Add(new SqlParameter("@YX_Url", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_logo", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_ver", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_userid", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_SetUsername", SqlDbType.VarChar, 50));
            cmd.Parameters.Add(new SqlParameter("@YX_LinkuserID", SqlDbType.Int));
            cmd.Parameters[0].Value = webname;
            cmd.Parameters[1].Value = 1;
            cmd.Parameters[2].Value = "";
            cmd.Parameters[3].Value = logo;
            cmd.Parameters[4].Value = 1;
            cmd.Parameters[5].Value = top_vip1.user_id;
            cmd.Parameters[6].Value = shopusername.Text;
            cmd.Parameters[7].Value = linkuserid;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                d.Close();
                d.Dispose();
            }
            DrabeTra.DrabeTra_fc.Show_Msg("执行成功", "YX_ShopBasis.aspx?Action=5");
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("该用户不存在");
        }


    }
    private int GetLinknum()
    {
        int count = 0;
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        string checksql = "select Count(*) from YX_link where YX_UserId=" + top_vip1.user_id + "";
        Object temp = d.YX_GetObj(checksql);
        if (temp != null)
        {
            count = (int)temp;
        }
        return count;
    }
    protected void Button5_Click(object sender, EventArgs e)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
     
        if (TextBox2.Text == "" || TextBox3.Text == "")//判断输入是否为空
        {
            DrabeTra.DrabeTra_fc.Show_Msg2("有字段为空请重新输入");
        }
        else
        {


            SqlCommand cmd1 = new SqlCommand();
            cmd1.Connection = d.con;
            string sql = "Insert into YX_SHOPClass(YX_SHOPName,YX_shoporder,YX_userid)values(@yx_shopname,@yx_shoporder,@yx_userid)";
            cmd1.CommandText = sql;
            cmd1.Parameters.Add(new SqlParameter("@yx_shopname", SqlDbType.VarChar, 50));
            cmd1.Parameters.Add(new SqlParameter("@yx_shoporder", SqlDbType.VarChar, 50));
            cmd1.Parameters.Add(new SqlParameter("@yx_userid", SqlDbType.Int));

            cmd1.Parameters[0].Value = TextBox2.Text;
            cmd1.Parameters[1].Value = TextBox3.Text;
            cmd1.Parameters[2].Value = top_vip1.user_id;
            string strsql = "select count(*) from YX_SHOPClass where YX_UserID='" + top_vip1.user_id + "'";
            Object obj = d.YX_GetObj(strsql);
            if (obj != null)
            {
                if (Convert.ToInt32(obj) < 80)
                {
                    try
                    {

                        d.Open();
                        cmd1.ExecuteNonQuery();
                        DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=6");

                    }
                    catch (Exception ex)
                    {
                        throw new Exception(ex.Message);
                    }
                    finally
                    {
                        d.Close();
                        d.Dispose();
                    }
                }
                else
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("当前记录已达到上限", "YX_ShopBasis.aspx?Action=6"); Response.End();
                }
            }
            else
            {
                try
                {
                    d.Open();
                    cmd1.ExecuteNonQuery();
                    DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=6");
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    d.Close();
                    d.Dispose();
                }
            }
        }

    }
    protected void Button6_Click(object sender, EventArgs e)
    {
        string Use_CH = Request["YX_CH"];
        StringBuilder ids = new StringBuilder();
        if (Use_CH != null)
        {
            foreach (string part in Use_CH.Split(','))
            {
                int linkid;
                if (int.TryParse(part.Trim(), out linkid))
                {
                    if (ids.Length > 0) ids.Append(",");
                    ids.Append(linkid);
                }
            }
        }
        if (ids.Length == 0) ids.Append("0");
        string delSql = "Delete From YX_Link where YX_id in (" + ids.ToString() + ") and YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        d.Executesql(delSql);
        DrabeTra_fc.Show_Msg("操作成功","YX_ShopBasis.aspx?Action=5");
    }
    public void skin()
    {
        switch (Action)
        {
            case "1":
                Response.Write("<script language=javascript>document.getElementById('shopLink0').className='s';</script>");

                break;
            case "2":
                Response.Write("<script language=javascript>document.getElementById('shopLink1').className='s';</script>");
                break;
            case "3":
                Response.Write("<script language=javascript>document.getElementById('shopLink2').className='s';</script>");
                break;
            case "4":
                Response.Write("<script language=javascript>document.getElementById('shopLink3').className='s';</script>");
                break;
            case "5":
                Response.Write("<script language=javascript>document.getElementById('shopLink4').className='s';</script>");
                break;
            case "6":
                Response.Write("<script language=javascript>document.getElementById('shopLink5').className='s';</script>");
                break;
            case "7":
                Response.Write("<script language=javascript>document.getElementById('shopLink5').className='s';</script>");
                break;
            case "8":
                Response.Write("<script language=javascript>document.getElementById('shopLink5').className='s';</script>");
                break;
        }
    }
    public void pinpaibind(int select)
    {
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        string sql = "select * from yx_pinpai";
        SqlDataAdapter da = new SqlDataAdapter(sql, d.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "proclas");
        DataTable dt = ds.Tables[0];
        if (dt.Rows.Count > 0)
        {
            DropDownList3.DataSource = ds.Tables[0];
            DropDownList3.DataTextField = "YX_pinpainame";
            DropDownList3.DataValueField = "YX_ID";
            DropDownList3.DataBind();
            //没有品牌的输出请选择
            if (select == 1)
            {
                ListItem li = new ListItem("请选择分类", "0");
                li.Selected = true;
                DropDownList3.Items.Add(li);
            }

        }
        else
        {
            ListItem li = new ListItem("请选择分类", "0");

        }
    }

    public void bindclass7()
    {
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        
        string criteria = " YX_UserID=" + userid + " and YX_ShopClassId<>0 ";
        Pager.Paging(DataList3, WebPager3, "YX_Product", "YX_id", 1, "YX_id", criteria, 10, WebPager3.CurrentPageIndex, "");
    }

    public void bindclass8()
    {
        int userid = Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);

        string criteria = " YX_UserID=" + userid + " and YX_ShopClassId=0 ";
        Pager.Paging(DataList4, WebPager3, "YX_Product", "YX_id", 1, "YX_id", criteria, 10, WebPager3.CurrentPageIndex, "");
    }

    public string productstat(int stat)
    {
        string showstat="";
        switch (stat)
        {
            case 0:
                showstat = "出售中"; break;
            case 1:
                showstat = "仓库中"; break;
            case 2:
                showstat = "商品有问题"; break;
        }
        return showstat;
    }
    protected void DataList3_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) ||
         (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            int id = (int)DataBinder.Eval(e.Item.DataItem, "YX_ShopClassId"); //这是当前商品的分类id
            DrabeTra.YX_sql d = new DrabeTra.YX_sql();
            string sql = "";
            sql = "select * from YX_ShopClass where YX_Userid=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
            SqlDataAdapter da = new SqlDataAdapter(sql, d.con);
            DataSet ds = new DataSet();
            da.Fill(ds, "shopclass");
            DataTable dt = ds.Tables[0];
            
            DropDownList shopclass = new DropDownList();//商品内店铺分类
            shopclass = (DropDownList)e.Item.FindControl("DropDownList4");
            if (dt.Rows.Count > 0)
            {
                shopclass.DataSource = ds.Tables[0];
                shopclass.DataTextField = "YX_ShopName";
                shopclass.DataValueField = "YX_ShopClassID";
                shopclass.DataBind();
                ListItem li = new ListItem("没有分类", "0");
                li.Selected = true;
                shopclass.Items.Add(li);
            }
            else
            {
                ListItem li = new ListItem("没有分类", "0");
                li.Selected = true;
                shopclass.Items.Add(li);
            }
            if (shopclass.Items.FindByValue(id.ToString()) != null)
            {
                shopclass.SelectedValue = id.ToString();
            }
            d.Close();
        }
    }
    protected void Button7_Click(object sender, EventArgs e)
    {
        Response.Redirect("../showshop.aspx?uin=" + uuname);
    }
    protected void Button8_Click(object sender, EventArgs e)
    {
        string sql = "Update YX_Shop set YX_ShopTemplate=" + Convert.ToInt32(DropDownList2.SelectedValue) + " where YX_ShopUserId=" + Convert.ToInt32(HttpContext.Current.Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]) + "";
        DrabeTra.YX_sql d = new DrabeTra.YX_sql();
        try
        {
            d.YX_ExecSql(sql);
            DrabeTra_fc.Show_Msg("操作成功!","YX_ShopBasis.aspx?Action=4");
        }
        catch { }
        finally
        {
        d.Close();
        }
    }

    public string SetUrl()
    {
        DrabeTra.SolsaLio_DB d = new DrabeTra.SolsaLio_DB();
        string url = d.System_Title();
        return url;
    }
}
