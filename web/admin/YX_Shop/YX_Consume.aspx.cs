using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public class Admin_YX_shop_YX_Consume : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlHead Head1;
    protected TextBox Text_name;
    protected Label Label5;
    protected TextBox Text_moeny;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected Button But_edit;
    protected Button Button3;
    protected Panel P1;
    protected DataGrid dg1;
    protected Label Label1;
    protected Label Label2;
    protected HyperLink start;
    protected HyperLink prev;
    protected HyperLink next;
    protected HyperLink max;
    protected HyperLink HyperLink1;
    protected DropDownList iPage;
    protected Button But_del;
    protected Panel P2;
    protected DataGrid dg2;
    protected Label Label3;
    protected Label Label4;
    protected HyperLink starts;
    protected HyperLink prevs;
    protected HyperLink nexts;
    protected HyperLink maxs;
    protected HyperLink HyperLink2;
    protected DropDownList iPages;
    protected Button But_check;
    protected Panel P3;
    protected HtmlForm form1;
    protected Admin_Admin_Btm cha;

    YX_sql Exc_sql = new YX_sql();
    string sql = "";
    string str = "";
    string falg = "";
    string guastart = "";
    string shopuserid = "";
    string shopclassid = "";
    Double moeny = 0;
    Double moenys = 0;
    string keyword = "";
    string searchtype = "1";

    protected void Page_Load(object sender, EventArgs e)
    {
        falg = Context.Request["falg"];
        keyword = Request["keyword"];
        searchtype = Request["searchtype"];

        if (!IsPostBack)
        {
            if (falg == "mager")
            {
                P1.Visible = false;
                P2.Visible = true;
                P3.Visible = false;
                bind();
            }
            else if (falg == "shop")
            {
                P1.Visible = false;
                P2.Visible = false;
                P3.Visible = true;
                binds();
            }
            else if (falg == "" || falg == null)
            {
                P1.Visible = false;
                P2.Visible = true;
                P3.Visible = false;
                bind();
            }
            else if (falg == "edit")
            {
                P1.Visible = true;
                P2.Visible = false;
                P3.Visible = false;
                Label5.Text = HttpUtility.HtmlEncode(Context.Request["YX_MID"]);
                Text_name.Text = Context.Request["names"];
                Text_moeny.Text = Context.Request["moneys"];

            }
            else if (falg == "cle")
            {
                try
                {
                    Exc_sql.Open();
                    sql = "update YX_ProductClass set yx_money=0 where yx_id=" + Convert.ToInt64(Context.Request["YX_MID"]) + "";
                    Exc_sql.YX_ExecSql(sql);
                    DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "?falg=mager");
                }
                catch (System.Exception error)
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("操作失败");
                }
                finally
                {
                    Exc_sql.Close();
                }
            }
            else if (falg == "Tag")
            {
                P1.Visible = false;
                P2.Visible = false;
                P3.Visible = true;
                Exc_sql.Open();
                if (Context.Request["ShopFlag"] == "1")
                {
                    sql = "update YX_Shop set yx_ShopFlag=0 where yx_shopid=" + Convert.ToInt64(Context.Request["YX_MID"]) + "";
                }
                else
                {
                    sql = "update YX_Shop set yx_ShopFlag=1 where yx_shopid=" + Convert.ToInt64(Context.Request["YX_MID"]) + "";
                }
                Exc_sql.YX_ExecSql(sql);
                Exc_sql.Close();
                binds();
            }

            //开启商铺
            else if (falg == "start")
            {
                P1.Visible = false;
                P2.Visible = false;
                P3.Visible = true;
                Exc_sql.Open();
                sql = "select yx_guastart,yx_shopuserid,yx_shopclass from YX_Shop where YX_ShopID=" + Convert.ToInt64(Context.Request["YX_MID"]) + "";
                SqlDataReader dr = Exc_sql.Re_dr(sql);
                if (dr.Read())
                {
                    guastart = dr["yx_guastart"].ToString();
                    shopuserid = dr["yx_shopuserid"].ToString();
                    shopclassid = dr["yx_shopclass"].ToString();
                }
                dr.Close();

                if (guastart == "2")
                {
                    //开启商铺判断用户携带的金额足不足够
                    sql = "select yx_money from yx_userinfo where yx_userid=@id";
                    moeny = Convert.ToDouble(GetValueById(sql, shopuserid).ToString());

                    sql = "select yx_money from YX_ProductClass where yx_id=@id";
                    moenys = Convert.ToDouble(GetValueById(sql, shopclassid).ToString());

                    if (moeny >= moenys)
                    {
                        sql = "update YX_Shop set yx_guastart=1 where YX_ShopID=" + Convert.ToInt64(Context.Request["YX_MID"]) + "";
                        Exc_sql.YX_ExecSql(sql);
                        ChargeUser(shopuserid, moenys);
                    }
                    else
                    {
                        DrabeTra.DrabeTra_fc.Show_Msg("余额不足");
                        
                    }
                }

                Exc_sql.Close();
                binds();
            }
        }
    }

    private object GetValueById(string query, string id)
    {
        SqlDataAdapter da = new SqlDataAdapter(query, Exc_sql.con);
        da.SelectCommand.Parameters.AddWithValue("@id", id);
        DataTable dt = new DataTable();
        da.Fill(dt);
        return dt.Rows.Count > 0 ? dt.Rows[0][0] : null;
    }

    private void ChargeUser(string userid, Double amount)
    {
        SqlCommand cmd = new SqlDataAdapter("update YX_UserInfo set yx_money=yx_money-@money where yx_userid=@id", Exc_sql.con).SelectCommand;
        cmd.Parameters.AddWithValue("@money", amount);
        cmd.Parameters.AddWithValue("@id", userid);
        cmd.ExecuteNonQuery();
    }

    public string Set_ClassName(int classid)
    {
        Exc_sql.Open();
        sql = "select yx_classname from YX_ProductClass where yx_id=" + classid + "";
        str = Convert.ToString(Exc_sql.YX_GetObj(sql));
        Exc_sql.Close();
        return str;
    }

    public string Set_Money(int classid)
    {
        Exc_sql.Open();
        sql = "select yx_money from YX_ProductClass where yx_id=" + classid + "";
        str = Convert.ToString(Exc_sql.YX_GetObj(sql));
        Exc_sql.Close();
        return str;
    }

    public string Set_ZT(int startid)
    {
        if (startid == 1)
        {
            str = "<font Color=red>审核</font>";
        }
        else if (startid == 2)
        {
            str = "<font Color=Gray>未审核</font>";
        }
        else
            if (startid == 3)
            {
                str = "<font Color=Blue>终止</font>";
            }
        return str;
    }

    public string Ret_stat(int bs, string str)
    {
        string Img = "";
        if (bs == 1)
        {
            Img = "<span style='color:red'>√</span>";
        }
        else
        {
            Img = "<span style='color:#cccccc'>×</span>";
        }
        return Img;
    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

    }

    protected void dg2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    public void bind()
    {
        string wheresql = "";
        if (keyword != "")
        {
            switch (searchtype)
            {
                case "1"://ID
                    wheresql = " and yx_id=@keyword";
                    break;
                case "2"://名称
                    wheresql = " and yx_classname like '%' + @keyword + '%'";
                    break;
            } 
        }
       


        sql = "select yx_id,yx_classname,yx_money from YX_ProductClass where yx_parentid=0" + wheresql + " order by yx_id asc";
        
        dg1.Dispose();
        Exc_sql.Open();
        SqlDataAdapter SqlDA = new SqlDataAdapter(sql, Exc_sql.con);
        if (wheresql != "")
        {
            SqlDA.SelectCommand.Parameters.AddWithValue("@keyword", searchtype == "2" ? HttpUtility.UrlDecode(keyword) : keyword);
        }
        DataSet ds = new DataSet();
        try
        {
            SqlDA.Fill(ds);
            if (ds.Tables[0].Rows.Count != 0)
            {
                dg1.DataSource = datalistbind(ds.Tables[0]);
                dg1.DataBind();
            }
        }
        catch { }
        Exc_sql.Close();

    }

    public string urltran(string var) {
        return HttpUtility.UrlEncode(var);
    }

    private string ShopQuery()
    {
        return "&falg=shop&Stat=" + urltran(Request["Stat"]) + "&keyword=" + urltran(keyword) + "&searchtype=" + urltran(searchtype);
    }

    public void binds()
    {
        string wheresql = "";
        if (keyword != "")
        {
            switch (searchtype)
            {
                case "1"://ID
                    wheresql = " and yx_shopid=@keyword";
                    break;
                case "2"://商铺账户
                    wheresql = " and yx_shopuser=@keyword";
                    break;
                case "3"://商铺名称
                    wheresql = " and yx_shopname=@keyword";
                    break;
                case "4"://状态
                    if ((keyword == "1") || (keyword.Contains("开启")))
                    {
                        wheresql = " and yx_shopflag=1";
                    }
                    else
                    {
                        wheresql = " and yx_shopflag=0";
                    }
                    break;
                case "5"://等级
                    wheresql = " and yx_shopclass like '%' + @keyword + '%'";
                    break;
            } 
        }
       
        switch (Request["Stat"])
        {
            case "stop":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=3 order by YX_ShopID desc";
                break;
            case "check":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=1 order by YX_ShopID desc";
                break;
            case "uncheck":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=2 order by YX_ShopID desc";
                break;
            default:
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart<>0" + wheresql + " order by YX_shopid desc";
                break;
        }
        dg2.Dispose();
        Exc_sql.Open();
        SqlDataAdapter SqlDA = new SqlDataAdapter(sql, Exc_sql.con);
        if (wheresql != "")
        {
            SqlDA.SelectCommand.Parameters.AddWithValue("@keyword", keyword);
        }
        DataSet ds = new DataSet();
        try
        {
            SqlDA.Fill(ds);
            if (ds.Tables[0].Rows.Count != 0)
            {
                dg2.DataSource = datalistbinds(ds.Tables[0]);
                dg2.DataBind();
            }
        }
        catch { }
        Exc_sql.Close();

    }

    private PagedDataSource datalistbind(DataTable dt)
    {
        PagedDataSource ds = new PagedDataSource();
        ds.DataSource = dt.DefaultView;
        ds.AllowPaging = true;
        ds.PageSize = 20;//设置每页显示条数
        int curpage;
        if (Request["iPage"] != null)//获取页号
        {
            curpage = Convert.ToInt32(Request["iPage"]);
        }
        else if (Convert.ToInt32(Request["iPage"]) > ds.PageCount)
        {
            curpage = ds.PageCount;
        }
        else
        {
            curpage = 1;
        }
        ds.CurrentPageIndex = curpage - 1;//设置当前是第几页
        Label1.Text = "当前：" + curpage.ToString() + "/" + ds.PageCount + "页";
        Label2.Text = "共有   " + ds.DataSourceCount + "   记录　" + ds.PageSize + "/页";//设置标签提示信息
        if (!ds.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (curpage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1;
        if (!ds.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (curpage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + ds.PageCount;
        //绑定下拉列表索引
        for (int k = 1; k < ds.PageCount + 1; k++)
        {
            iPage.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
        }
        return ds;
    }


    private PagedDataSource datalistbinds(DataTable dt)
    {
        PagedDataSource ds = new PagedDataSource();
        ds.DataSource = dt.DefaultView;
        ds.AllowPaging = true;
        ds.PageSize = 20;//设置每页显示条数
        int iPage;
        if (Request["iPages"] != null)//获取页号
        {
            iPage = Convert.ToInt32(Request["iPages"]);
        }
        else if (Convert.ToInt32(Request["iPages"]) > ds.PageCount)
        {
            iPage = ds.PageCount;
        }
        else
        {
            iPage = 1;
        }
        ds.CurrentPageIndex = iPage - 1;//设置当前是第几页
        Label3.Text = "当前：" + iPage.ToString() + "/" + ds.PageCount + "页";
        Label4.Text = "共有   " + ds.DataSourceCount + "   记录　" + ds.PageSize + "/页";//设置标签提示信息
        if (!ds.IsFirstPage)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + (iPage - 1) + ShopQuery();
        }
        starts.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + 1 + ShopQuery();
        if (!ds.IsLastPage)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?ipages=" + (iPage + 1) + ShopQuery();
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + ds.PageCount + ShopQuery();
        //绑定下拉列表索引
        for (int k = 1; k < ds.PageCount + 1; k++)
        {
            iPages.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
        }
        return ds;
    }


    //等级分工分页
    protected void sic(object sender, EventArgs e)
    {
        sql = "select yx_id,yx_classname,yx_money from YX_ProductClass where yx_parentid=0 order by yx_id asc";
        SolsaLio_DB getsql = new SolsaLio_DB();
        DataSet ds = getsql.Db_ds(sql, "tab2");

        PagedDataSource SIC = new PagedDataSource();
        SIC.DataSource = ds.Tables["tab2"].DefaultView;
        SIC.AllowPaging = true;
        SIC.PageSize = 20;
        int curpage;
        if (iPage.SelectedValue != null)
        {
            curpage = Convert.ToInt32(iPage.SelectedValue);
        }
        else
        {
            curpage = 1;
        }
        SIC.CurrentPageIndex = curpage - 1;
        Label1.Text = "当前：" + curpage.ToString() + "/" + SIC.PageCount + "页";
        Label2.Text = "共有   " + SIC.DataSourceCount + "   记录　" + SIC.PageSize + "/页";
        if (!SIC.IsFirstPage)
        {
            prev.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + (curpage - 1);
        }
        start.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + 1;
        if (!SIC.IsLastPage)
        {
            next.NavigateUrl = Request.CurrentExecutionFilePath + "?ipage=" + (curpage + 1);
        }
        max.NavigateUrl = Request.CurrentExecutionFilePath + "?iPage=" + SIC.PageCount;
        if (IsPostBack == false)
        {
            for (int k = 1; k < SIC.PageCount; k++)
            {
                iPage.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
            }
        }
        dg1.DataSource = SIC;
        dg1.DataBind();
    }


    protected void sics(object sender, EventArgs e)
    {
        switch (Request["Stat"])
        {
            case "stop":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=3 order by YX_ShopID desc";
                break;
            case "check":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=1 order by YX_ShopID desc";
                break;
            case "uncheck":
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart=2 order by YX_ShopID desc";
                break;
            default:
                sql = "select yx_shopid,yx_shopuser,yx_shopname,yx_shopclass,yx_guastart,yx_guatime,YX_ShopFlag from YX_Shop where yx_guastart<>0 order by YX_shopid desc";
                break;
        }


        SolsaLio_DB getsql = new SolsaLio_DB();
        DataSet ds = getsql.Db_ds(sql, "tab");
        PagedDataSource SIC = new PagedDataSource();
        SIC.DataSource = ds.Tables["tab"].DefaultView;
        SIC.AllowPaging = true;
        SIC.PageSize = 20;
        int curpage;
        if (iPages.SelectedValue != null)
        {
            curpage = Convert.ToInt32(iPages.SelectedValue);
        }
        else
        {
            curpage = 1;
        }
        SIC.CurrentPageIndex = curpage - 1;
        Label3.Text = "当前：" + curpage.ToString() + "/" + SIC.PageCount + "页";
        Label4.Text = "共有   " + SIC.DataSourceCount + "   记录　" + SIC.PageSize + "/页";
        if (!SIC.IsFirstPage)
        {
            prevs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + (curpage - 1) + ShopQuery();
        }
        starts.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + 1 + ShopQuery();
        if (!SIC.IsLastPage)
        {
            nexts.NavigateUrl = Request.CurrentExecutionFilePath + "?ipages=" + (curpage + 1) + ShopQuery();
        }
        maxs.NavigateUrl = Request.CurrentExecutionFilePath + "?iPages=" + SIC.PageCount + ShopQuery();
        if (IsPostBack == false)
        {
            for (int k = 1; k < SIC.PageCount; k++)
            {
                iPages.Items.Add(new ListItem(k.ToString() + "页", k.ToString()));
            }
        }
        dg2.DataSource = SIC;
        dg2.DataBind();
    }


    protected void btn3(object sender, EventArgs e)
    {
        Response.Redirect("YX_Consume.aspx?falg=mager");
    }

    protected void But_edit_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            Double money = Convert.ToDouble(Text_moeny.Text.ToString());
            sql = "update YX_ProductClass set yx_money=" + money + " where yx_id=" + Convert.ToInt64(Label5.Text) + "";
            Exc_sql.YX_ExecSql(sql);
            DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "?falg=mager");
        }
        catch (System.Exception error)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("注意格式");
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    protected void But_del_Click(object sender, EventArgs e)
    {
        string ID = Context.Request["yx_id"];
        if ((ID != "") && (ID != null))
        {
            try
            {
                Exc_sql.Open();
                String[] bSplit = ID.Split(',');
                for (int i = 0; i < bSplit.Length; i++)
                {
                    sql = "update YX_ProductClass set yx_money=0 where yx_id=" + Convert.ToInt64(bSplit[i]) + "";
                    Exc_sql.YX_ExecSql(sql);
                }
                DrabeTra.DrabeTra_fc.Show_Msg("批量操作完成", "?falg=mager");
            }
            catch (System.Exception error)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("数据库连接出错");
            }
            finally
            {
                Exc_sql.Close();
            }
        }
    }

  
    protected void But_check_Click(object sender, EventArgs e)
    {
        string CH = Context.Request["YX_CH"];
        if ((CH != "") && (CH != null))
        {
            try
            {
                Exc_sql.Open();
                String[] bSplit = CH.Split(',');
                for (int i = 0; i < bSplit.Length; i++)
                {
                    sql = "select yx_guastart,yx_shopuserid,yx_shopclass from YX_Shop where YX_ShopID=" + Convert.ToInt64(bSplit[i]) + "";
                    guastart = "";
                    SqlDataReader dr = Exc_sql.Re_dr(sql);
                    if (dr.Read())
                    {
                        guastart = dr["yx_guastart"].ToString();
                        shopuserid = dr["yx_shopuserid"].ToString();
                        shopclassid = dr["yx_shopclass"].ToString();
                    }
                    dr.Close();

                    if (guastart == "2")
                    {
                        //开启商铺判断用户携带的金额足不足够
                        sql = "select yx_money from yx_userinfo where yx_userid=@id";
                        moeny = Convert.ToDouble(GetValueById(sql, shopuserid).ToString());

                        sql = "select yx_money from YX_ProductClass where yx_id=@id";
                        moenys = Convert.ToDouble(GetValueById(sql, shopclassid).ToString());

                        if (moeny >= moenys)
                        {
                            sql = "update YX_Shop set yx_guastart=1 where YX_ShopID=" + Convert.ToInt64(bSplit[i]) + "";
                            Exc_sql.YX_ExecSql(sql);
                            ChargeUser(shopuserid, moenys);
                        }
                    }
                }
                DrabeTra.DrabeTra_fc.Show_Msg("批量操作完成", "?falg=mager");
            }
            catch (System.Exception error)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("数据库连接出错");
            }
            finally
            {
                Exc_sql.Close();
            }
        }
    }
}
