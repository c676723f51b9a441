using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

/// <summary>
/// 投诉与拉黑管理页面
/// </summary>
public partial class VipUser_law_list : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    string falg = "";
    string sql = "";
    string Proname = "";
    string type = "";
    int id = 0;
    int YX_MID = 0;
    
    /// <summary>
    /// 页面加载事件
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        paf.Visible = true;
        pas.Visible = false;
        pet.Visible = false;
        tsneir.Visible = false;
        shit.Visible = false;
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            id = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()]["CH_userid"]);
        }
        else
        {
            DrabeTra_fc.Show_Msg("请先登录", "../Yx_VipLogin.aspx");
            Response.End();
        }
        falg = HttpContext.Current.Request["falg"];
        if (!IsPostBack)
        {
            tszbind();
            tssbind();
            jbzbind();
            jbsbind();
            if (falg == "ts")
            {
                paf.Visible = false;
                pas.Visible = true;
                pet.Visible = false;
                tsneir.Visible = false;
                shit.Visible = false;
                ts.Visible = true;
                jb.Visible = false;
                Label1.Text = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton1').className='toptitlehover';document.getElementById('LinkButton2').className='toptitle';</script>";
            }
            else if (falg == "jb")
            {
                paf.Visible = false;
                pas.Visible = true;
                pet.Visible = false;
                tsneir.Visible = false;
                shit.Visible = false;
                ts.Visible = false;
                jb.Visible = true;
                Panel3.Visible = true;
                Label1.Text = "<script language=javascript>document.getElementById('top3').className='menuHere';document.getElementById('top4').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";
            }
            else if (falg == "tj")
            {
                paf.Visible = true;
                pas.Visible = false;
                pet.Visible = false;
                tsneir.Visible = false;
                shit.Visible = false;
            }
            else if (falg=="jbt")
            {
                falg = "ts";
                YX_MID =Convert.ToInt32( HttpContext.Current.Request["YX_MID"]);
                 Proname = HttpContext.Current.Request["Proname"];
                paf.Visible = false;
                pas.Visible = false;
                pet.Visible = true;
                tsneir.Visible = false;
                shit.Visible = false;
            }
            else if (falg == "context")
            {
                falg = "ts";
                YX_MID = Convert.ToInt32(HttpContext.Current.Request["YX_MID"]);
                if (YX_MID != 0)
                {
                    Textname.Visible = false;
                }
                Proname = HttpContext.Current.Request["Proname"];
                 type = HttpContext.Current.Request["type"];
                Hid_proid.Value = YX_MID.ToString();
                 Hidd_type.Value = types();
                paf.Visible = false;
                pas.Visible = false;
                pet.Visible = false;
                tsneir.Visible = true;
                shit.Visible = false;
            }
            else if (falg == "shit")
            {
                falg = "jb";
                paf.Visible = false;
                pas.Visible = false;
                pet.Visible = false;
                tsneir.Visible = false;
                shit.Visible = true;
            }
        }
    }
    /// <summary>
    /// 根据处理状态显示文字
    /// </summary>
    /// <param name="starts"></param>
    /// <returns></returns>
    public string Get_Sart(int starts)
    {
        string jbs = "";
        if (starts == 0)
        {
            jbs = "处理中";
        }
        else
        {
            jbs = "<font color=red>已处理</font>";
        }
        return jbs;
    }
    public string types()
    {
        string type1 = "";
        if (type == "1")
        {
            type1 = "支付方式不符商品";
        }
        else if (type == "2")
        {
            type1 = "标题、图片、描述等不一致商品";
        }
        else if (type == "3")
        {
            type1 = "出售禁售品";
        }
        else if (type == "4")
        {
            type1 = "放错类目/属性";
        }
        else if (type == "5")
        {
            type1 = "重复铺货";
        }
        else if (type == "6")
        {
            type1 = "广告商品";
        }
        else if (type == "7")
        {
            type1 = "滥用关键字";
        }
        else if (type == "8")
        {
            type1 = "炒作信用度";
        }
        else if (type == "9")
        {
            type1 = "哄抬价格";
        }
        else if (type == "10")
        {
            type1 = "图片发布侵权";
        }
        else if (type == "11")
        {
            type1 = "发布广告信息";
        }
      
        return type1;
    }
    public string Jump()
    {
        return falg.ToString();
    }
    public string username()
    {
        Exsql.Open();
        string user = "";
        if (YX_MID != 0)
        {
            user = Exsql.YX_GetObj("select yx_user from YX_UserInfo as u inner join YX_Product as p on u.yx_userid=p.yx_userid where p.yx_id=" + YX_MID + "").ToString();
        }
        Exsql.Close();
        return user;
    }
    
    public string proid()
    {
        return YX_MID.ToString();
    }
    /// <summary>
    /// 用户参数
    /// </summary>
    /// <returns></returns>
    public string btsuserid()
    {
        return "&userid=" + Request.QueryString["userid"];
    }
    public string proname()
    {
        string proname1="";
        if (Proname != "" && Proname!=null)
        {
            proname1 = Proname.ToString();
        }
        return proname1;
    }
    /// <summary>
    /// 判断是否投诉成功
    /// </summary>
    /// <returns></returns>
    public string tszlose()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_userid=" + id + " and yx_proid<>'' and YX_tszt=0";
       
        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 计算成功个数
    /// </summary>
    /// <returns></returns>
    public string tszsescc()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_userid=" + id + " and yx_proid<>'' and YX_tszt=1";
        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 判断是否投诉成功
    /// </summary>
    /// <returns></returns>
    public string tsslose()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_tsuserid=" + id + " and yx_proid<>'' and YX_tszt=0";

        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 计算成功个数
    /// </summary>
    /// <returns></returns>
    public string tsssescc()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_tsuserid=" + id + " and yx_proid<>'' and YX_tszt=1";
        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }

    /// <summary>
    /// 判断是否投诉成功
    /// </summary>
    /// <returns></returns>
    public string jbzlose()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_userid=" + id + " and yx_tsuserid<>'' and YX_tszt=0";

        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 计算成功个数
    /// </summary>
    /// <returns></returns>
    public string jbzsescc()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_userid=" + id + " and yx_tsuserid<>'' and YX_tszt=1";
        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 判断是否投诉成功
    /// </summary>
    /// <returns></returns>
    public string jbslose()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_tsuserid=" + id + " and yx_tsuserid<>''and YX_tszt=0";

        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 计算成功个数
    /// </summary>
    /// <returns></returns>
    public string jbssescc()
    {
        string count = "";
        Exsql.Open();
        sql = "select count(yx_id) from yx_ts where yx_tsuserid=" + id+ " and yx_tsuserid<>'' and YX_tszt=1";
        count = Exsql.YX_GetObj(sql).ToString();
        Exsql.Close();
        return count;

    }
    /// <summary>
    /// 我的投诉
    /// </summary>
 private void tszbind()
    {
        sql = "select t.*,p.yx_productname from yx_ts as t inner join YX_Product as p on t.yx_proid=p.yx_id where t.yx_proid<>'' and  t.yx_userid=" + id + "";
        try
        {
            this.Exsql.Open();
            SolsaLio_DB db = new SolsaLio_DB();
            DataSet ds = db.Db_ds(sql, "tsz");
            this.dg1.DataSource = tszdatalistbind(ds);
            this.dg1.DataBind();
        }
        catch (Exception)
        {
        }
        finally
        {
            this.Exsql.Close();
        }
    }

    private PagedDataSource tszdatalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (Request["tsziPage"] != null)
            curpage = Convert.ToInt32(Request["tsziPage"]);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        tsz1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        tsz2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            tszprev.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        tszstart.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=1";

        if (!pds.IsLastPage)
            tsznext.NavigateUrl = Request.CurrentExecutionFilePath + "?tszipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        tszmax.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                tsziPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return pds;
    }

    protected void tszsic(Object sender, EventArgs e)
    {
        sql = "select t.*,p.yx_productname from yx_ts as t inner join YX_Product as p on t.yx_proid=p.yx_id where t.yx_proid<>'' and  t.yx_userid=" + id + "";
        SolsaLio_DB db = new SolsaLio_DB();
        DataSet ds = db.Db_ds(sql, "temptsz");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (tsziPage.SelectedValue != null)
            curpage = Convert.ToInt32(tsziPage.SelectedValue);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        tsz1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        tsz2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            tszprev.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        tszstart.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=1";

        if (!pds.IsLastPage)
            tsznext.NavigateUrl = Request.CurrentExecutionFilePath + "?tszipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        tszmax.NavigateUrl = Request.CurrentExecutionFilePath + "?tsziPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                tsziPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        dg1.DataSource = pds; dg1.DataBind();

    }
    //我收到的投诉
    private void tssbind()
    {
        sql = "select t.*,p.yx_productname from yx_ts as t inner join YX_Product as p on t.yx_proid=p.yx_id where t.yx_proid<>'' and t.yx_tsuserid=" + id + "";
        try
        {
            this.Exsql.Open();
            SolsaLio_DB db = new SolsaLio_DB();
            DataSet ds = db.Db_ds(sql, "tss");
            this.dg2.DataSource = tssdatalistbind(ds);
            this.dg2.DataBind();
        }
        catch (Exception)
        {
        }
        finally
        {
            this.Exsql.Close();
        }
    }
    private PagedDataSource tssdatalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (Request["tssiPage"] != null)
            curpage = Convert.ToInt32(Request["tssiPage"]);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        tss1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        tss2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            tssprev.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        tssstart.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=1";

        if (!pds.IsLastPage)
            tssnext.NavigateUrl = Request.CurrentExecutionFilePath + "?tssipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        tssmax.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                tssiPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return pds;
    }

    protected void tsssic(Object sender, EventArgs e)
    {
        sql = "select t.*,p.yx_productname from yx_ts as t inner join YX_Product as p on t.yx_proid=p.yx_id where t.yx_proid<>'' and p.yx_userid=" + id + "";
        SolsaLio_DB db = new SolsaLio_DB();
        DataSet ds = db.Db_ds(sql, "temptss");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (tssiPage.SelectedValue != null)
            curpage = Convert.ToInt32(tssiPage.SelectedValue);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        tss1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        tss2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            tssprev.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        tssstart.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=1";

        if (!pds.IsLastPage)
            tssnext.NavigateUrl = Request.CurrentExecutionFilePath + "?tssipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        tssmax.NavigateUrl = Request.CurrentExecutionFilePath + "?tssiPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                tssiPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        dg2.DataSource = pds; dg2.DataBind();

    }
    //我的拉黑
    private void jbzbind()
    {
        sql = "select t.*,u.yx_user from yx_ts as t inner join YX_UserInfo as u on t.yx_tsuserid=u.yx_userid where t.yx_tsuserid<>'' and  t.yx_userid=" + id + "";
        try
        {
            this.Exsql.Open();
            SolsaLio_DB db = new SolsaLio_DB();
            DataSet ds = db.Db_ds(sql, "jbz");
            this.dg3.DataSource = jbzdatalistbind(ds);
            this.dg3.DataBind();
        }
        catch (Exception)
        {
        }
        finally
        {
            this.Exsql.Close();
        }
    }
    private PagedDataSource jbzdatalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (Request["jbziPage"] != null)
            curpage = Convert.ToInt32(Request["jbziPage"]);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        jbz1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        jbz2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            jbzprev.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        jbzstart.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=1";

        if (!pds.IsLastPage)
            jbznext.NavigateUrl = Request.CurrentExecutionFilePath + "?jbzipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        jbzmax.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                jbziPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return pds;
    }

    protected void jbzsic(Object sender, EventArgs e)
    {
        sql = "select t.*,u.yx_user from yx_ts as t inner join YX_UserInfo as u on t.yx_tsuserid=u.yx_userid where t.yx_tsuserid<>'' and  t.yx_userid=" + id + "";
        SolsaLio_DB db = new SolsaLio_DB();
        DataSet ds = db.Db_ds(sql, "tempjbz");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (jbziPage.SelectedValue != null)
            curpage = Convert.ToInt32(jbziPage.SelectedValue);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        jbz1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        jbz2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            jbzprev.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        jbzstart.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=1";

        if (!pds.IsLastPage)
            jbznext.NavigateUrl = Request.CurrentExecutionFilePath + "?jbzipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        jbzmax.NavigateUrl = Request.CurrentExecutionFilePath + "?jbziPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                jbziPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        dg3.DataSource = pds; dg3.DataBind();

    }
    //我被拉黑
    private void jbsbind()
    {
        sql = "select t.*,u.yx_user from yx_ts as t inner join YX_UserInfo as u on t.yx_userid=u.yx_userid where yx_tsuserid=" + id + "";
        try
        {
            this.Exsql.Open();
            SolsaLio_DB db = new SolsaLio_DB();
            DataSet ds = db.Db_ds(sql, "jbs");
            this.dg4.DataSource = jbsdatalistbind(ds);
            this.dg4.DataBind();
        }
        catch (Exception)
        {
        }
        finally
        {
            this.Exsql.Close();
        }
    }
    private PagedDataSource jbsdatalistbind(DataSet dst)
    {
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dst.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (Request["jbsiPage"] != null)
            curpage = Convert.ToInt32(Request["jbsiPage"]);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        jbs1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        jbs2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            jbsprev.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        jbsstart.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=1";

        if (!pds.IsLastPage)
            jbsnext.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        jbsmax.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                jbsiPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        return pds;
    }

    protected void jbssic(Object sender, EventArgs e)
    {
        sql = "select t.*,u.yx_user from yx_ts as t inner join YX_UserInfo as u on t.yx_userid=u.yx_userid where yx_tsuserid=" + id + "";
        SolsaLio_DB db = new SolsaLio_DB();
        DataSet ds = db.Db_ds(sql, "tempjbs");
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = ds.Tables[0].DefaultView;
        pds.AllowPaging = true;
        pds.PageSize = 20;
        int curpage;
        if (jbsiPage.SelectedValue != null)
            curpage = Convert.ToInt32(jbsiPage.SelectedValue);
        else
            curpage = 1;
        pds.CurrentPageIndex = curpage - 1;
        jbs1.Text = "当前页：第" + curpage.ToString() + "/" + pds.PageCount + "页";
        jbs2.Text = "共有" + pds.DataSourceCount.ToString() + "条记录　" + pds.PageSize.ToString() + "/页";
        if (!pds.IsFirstPage)
            jbsprev.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=" + (Convert.ToInt32(curpage) - 1).ToString();
        jbsstart.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=1";

        if (!pds.IsLastPage)
            jbsnext.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsipage=" + (Convert.ToInt32(curpage) + 1).ToString();
        jbsmax.NavigateUrl = Request.CurrentExecutionFilePath + "?jbsiPage=" + pds.PageCount;

        if (!IsPostBack)
        {
            for (int i = 1; i <= pds.PageCount; i++)
                jbsiPage.Items.Add(new ListItem(i.ToString() + "页", i.ToString()));
        }
        dg4.DataSource = pds; dg4.DataBind();

    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void dg2_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void dg3_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void dg4_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }

    public string GetHeard(string start)
    {
        string heard = "";
        if (falg != "" && falg!=null)
        {
        
                 if (start == "tj" && falg=="tj")
                {
                    heard = "IMAGE/mytaobaobj1_3.gif";
                }
                else if (start == "ts" && falg == "ts")
                {
                    heard = "IMAGE/mytaobaobj1_3.gif";
                }
                else if (start == "jb" && falg == "jb")
                {
                    heard = "IMAGE/mytaobaobj1_3.gif";
                }
                else
                {
                    heard = "IMAGE/mytaobaobj1_8.gif";
                }
        }
        else
        {
            if (start == "tj")
            {
                heard = "IMAGE/mytaobaobj1_3.gif";
            }
            else if (start == "ts")
            {
                heard = "IMAGE/mytaobaobj1_8.gif";
            }
            else if (start == "jb")
            {
                heard = "IMAGE/mytaobaobj1_8.gif";
            }
        }
        return heard;
    }
    public string GetMid(string start)
    {
        string mid = "";
        if (falg != "" && falg != null)
        {
            if (start == "tj" && falg == "tj")
            {
                mid = "IMAGE/mytaobaobj1_4.gif";
            }
            else if (start == "ts" && falg == "ts")
            {
                mid = "IMAGE/mytaobaobj1_4.gif";
            }
            else if (start == "jb" && falg == "jb")
            {
                mid = "IMAGE/mytaobaobj1_4.gif";
            }
            else
            {
                mid = "IMAGE/mytaobaobj1_9.gif";
            }
        }
        else
        {
            if (start == "tj")
            {
                mid = "IMAGE/mytaobaobj1_4.gif";
            }
            else if (start == "ts")
            {
                mid = "IMAGE/mytaobaobj1_9.gif";
            }
            else if (start == "jb")
            {
                mid = "IMAGE/mytaobaobj1_9.gif";
            }
        }
        return mid;
    }
    public string GetFoot(string start)
    {
        string foot = "";
        if (falg != "" && falg != null)
        {
            if (start == "tj" && falg == "tj")
            {   
                foot = "IMAGE/mytaobaobj1_6.gif";
            }
            else if (start == "ts" && falg == "ts")
            {
                foot = "IMAGE/mytaobaobj1_6.gif";
            }
            else if (start == "jb" && falg == "jb")
            {
                foot = "IMAGE/mytaobaobj1_6.gif";
            }
            
            else
            {
                foot = "IMAGE/mytaobaobj1_11.gif";
            }
        }
        else
        {
            if (start == "tj")
            {
                foot = "IMAGE/mytaobaobj1_6.gif";
            }
            else if (start == "ts")
            {
                foot = "IMAGE/mytaobaobj1_11.gif";
            }
            else if (start == "jb")
            {
                foot = "IMAGE/mytaobaobj1_11.gif";
            }
        }
        return foot;
    }

    /// <summary>
    /// 我的投诉
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        paf.Visible = false;
        pas.Visible = true;
        ts.Visible = true;
        jb.Visible = false;
        Panel1.Visible = true;
        Panel2.Visible = false;
        Label1.Text = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton1').className='toptitlehover';document.getElementById('LinkButton2').className='toptitle';</script>";
    }
    /// <summary>
    /// 我收到的投诉
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LinkButton2_Click(object sender, EventArgs e)
    {
        paf.Visible = false;
        pas.Visible = true;
        ts.Visible = true;
        jb.Visible = false;
        Panel1.Visible = false;
        Panel2.Visible = true;
        Label1.Text = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton1').className='toptitle';document.getElementById('LinkButton2').className='toptitlehover';</script>";
    }
    protected void LinkButton3_Click(object sender, EventArgs e)
    {
        paf.Visible = false;
        pas.Visible = true;
        ts.Visible = false;
        jb.Visible = true;
        Panel3.Visible = true;
        Panel4.Visible = false;
        Label1.Text = "<script language=javascript>document.getElementById('top3').className='menuHere';document.getElementById('top4').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";
    }
    protected void LinkButton4_Click(object sender, EventArgs e)
    {
        paf.Visible = false;
        pas.Visible = true;
        ts.Visible = false;
        jb.Visible = true;
        Panel3.Visible = false;
        Panel4.Visible = true;
        Label1.Text = "<script language=javascript>document.getElementById('top3').className='menuWill';document.getElementById('top4').className='menuHere';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';</script>";
    }




    /// <summary>
    /// 设置标题
    /// </summary>
    /// <returns></returns>
    public string SetUrl()
    {
        SolsaLio_DB Yx_sql = new SolsaLio_DB();

        string url = Yx_sql.System_Title();
        return url;
    }
    /// <summary>
    /// 主题
    /// </summary>
    /// <returns></returns>
    public string SitSkinName()
    {
        Exsql.Open();

        string sql = "select YX_Template_Dir from YX_Template where YX_Template_SelectedFlag=1";
        string skinname = "";
        System.Data.SqlClient.SqlDataReader dr = Exsql.Re_dr(sql);
        try
        {
            if (dr.Read())
            {
                skinname = "Skin/" + dr[0].ToString() + "/";
            }
        }
        catch { }
        finally
        {
            Exsql.Close();
        }
        return skinname;
    }

    /// <summary>
    /// 只保留整数编号的列表
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    private static string SafeIdList(string ids)
    {
        if (string.IsNullOrEmpty(ids))
            return "";
        System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
        foreach (string part in ids.Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n))
                list.Add(n.ToString());
        }
        return string.Join(",", list.ToArray());
    }

    /// <summary>
    /// 我的投诉删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void tsz_Click(object sender, EventArgs e)
    {
        string ids = Request.Form["YX_CH"];
        try
        {
            Exsql.Open();
            string sql = "delete From YX_ts where YX_ID in (" + SafeIdList(ids) + ") and yx_userid=" + id + "";
            Exsql.YX_ExecSql(sql);
            DrabeTra_fc.Show_Msg("操作成功");
        }
        catch (Exception)
        {
            DrabeTra_fc.Show_Msg("操作失败");
        }
        finally
        {
            Exsql.Close();
        }
    }
    /// <summary>
    /// 拉黑子删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void jbz_Click(object sender, EventArgs e)
    {
        string ids = Request.Form["YX_CH"];
        try
        {
            Exsql.Open();
            string sql = "delete From YX_ts where YX_ID in (" + SafeIdList(ids) + ") and yx_userid=" + id + "";
            Exsql.YX_ExecSql(sql);
            DrabeTra_fc.Show_Msg("操作成功");
        }
        catch (Exception)
        {
            DrabeTra_fc.Show_Msg("操作失败");
        }
        finally
        {
            Exsql.Close();
        }
    }
    /// <summary>
    /// 添加投诉
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void But_add_Click(object sender, EventArgs e)
    {
        try
        {
            Exsql.Open();
            DrabeTra_fc.check_str(text.Text.ToString());
            DrabeTra_fc.check_str(Textname.Text.ToString());
            if (Hid_proid.Value.ToString() == "0")
            {
                int yx_userid = Exsql.YX_Execint("select yx_userid from YX_UserInfo where yx_user='" + Textname.Text.ToString().Replace("'", "''") + "'");
				if (yx_userid == 0)
				{
					DrabeTra_fc.Show_Msg("无此用户");
					return;
				}
                sql = "select yx_id from yx_ts where yx_tsuserid=" + yx_userid + " and yx_userid=" + id + "";
                if (Exsql.YX_Execint(sql) != 0)
                {
                    DrabeTra_fc.Show_Msg("已经投诉");
                    return;
                }
                sql = "insert into YX_ts(yx_userid,yx_tsuserid,yx_tscontent,yx_tstype)values(" + id + "," + yx_userid + ",'" + text.Text.ToString().Replace("'", "''") + "','" + Hidd_type.Value.ToString().Replace("'", "''") + "')";
                Exsql.YX_ExecSql(sql);
                DrabeTra_fc.Show_Msg("操作成功");
            }
            else
            {
                sql = "select yx_id from yx_ts where yx_proid=" + Convert.ToInt32(Hid_proid.Value.ToString()) + " and yx_userid=" + id + "";
                if (Exsql.YX_Execint(sql) != 0)
                {
                    DrabeTra_fc.Show_Msg("已经投诉");
                    return;
                }
                int yx_id = 0;
                if (string.IsNullOrEmpty(Request.QueryString["userid"]) || Request.QueryString["userid"] == "")
                {
                    sql = "select u.YX_UserID from YX_UserInfo as u inner join YX_Product as p on u.yx_userid=p.YX_Userid where p.yx_id=" + Convert.ToInt32(Hid_proid.Value.ToString()) + "";
                    yx_id = Exsql.YX_Execint(sql);
                }
                else
                    yx_id = int.Parse(Request.QueryString["userid"]);
                if (id == yx_id)
                {
                    DrabeTra_fc.Show_Msg("不能投诉自己");
                    return;
                }
                sql = "insert into YX_ts(yx_userid,yx_proid,YX_tsuserid,yx_tscontent,yx_tstype)values(" + id + "," + Convert.ToInt32(Hid_proid.Value.ToString()) + "," + yx_id + ",'" + text.Text.ToString().Replace("'", "''") + "','" + Hidd_type.Value.ToString().Replace("'", "''") + "')";
                Exsql.YX_ExecSql(sql);
                DrabeTra_fc.Show_Msg("操作成功");
            }
        }
        catch (Exception )
        {
            DrabeTra_fc.Show_Msg("操作失败");
        }
        finally
        {
            Exsql.Close();
        }
    }
}
