using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using System.Data.SqlClient;
using DrabeTra;
using CHP.Pages;
using System.Diagnostics;

public class Admin_YX_GetNewsHtml : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlHead Head1;
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected Button Button1;
    protected Button Button3;
    protected Button Button2;
    protected Button Button4;
    protected HtmlForm form1;
    protected Admin_Admin_Btm ChangHope_btm1;

    public string title = "";
    public string content = "";
    public string YX_Addtime = "";
    public string YX_ID = "";
    public int ViewNum = 0;
    private string classid = HttpContext.Current.Request["ClassId"];
    private string id = HttpContext.Current.Request["Id"];
    private Stopwatch stw = new Stopwatch();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request["actionstring"] != null)
            {
                getall();
            }
        }
        Server.ScriptTimeout = 9999999;
    }
    /// <param name="c">当前执行数</param>
    /// <param name="t">总共执行数</param>
    /// <param name="seconds">所需时间</param>
    protected void processBar(int c, int t, int seconds)
    {
        if (c == 0)
        {
            string Html = Request.PhysicalApplicationPath + "admin/progressbar.htm";
            StreamReader sr = new StreamReader(Html, System.Text.Encoding.Default);
            String c91 = sr.ReadToEnd();
            Response.Write(c91);
            sr.Close();
            Response.Flush();
        }
        Response.Write("<script>setPgb('pgbMain'," + ((c + 1) * 100 / t) + "," + t + "," + seconds + ");</script>");
        Response.Flush();
    }



    #region ---------生成文章页静态页面-----------
    /// <summary>
    /// 生成文章静态页面
    /// </summary>
    /// <param name="sql">查询语句</param>
    private void SetHtml(String sql)
    {
        YX_sql Exsql = new YX_sql();  //数据访问层
        ArticleCMS articleCms = new ArticleCMS();     //页面的应用层
        DrabeTra_CMS chp_cms = new DrabeTra_CMS();  //请示模板层
        SqlDataAdapter adapter = new SqlDataAdapter(sql, Exsql.con);
        DataSet ds = new DataSet();
        adapter.Fill(ds, "SetMod");
        DataTable tableSetMod = ds.Tables["SetMod"];
        stw.Start();
        string sqlStr = "";
        string sql1 = "";
        int CId = 0;
        int num = 0;
        for (int i = 0; i < tableSetMod.Rows.Count; i++)
        {

            DataRow row = tableSetMod.Rows[i];
            title = row["YX_NewsTitle"].ToString();
            content = row["YX_Content"].ToString();
            YX_Addtime = row["YX_Addtime"].ToString();
            ViewNum = Convert.ToInt32(row["YX_ViewNum"]);
            YX_ID = row["YX_ID"].ToString();
            CId = Convert.ToInt32(row["YX_newsClass"]);
            string strsql = "";
            StringBuilder Txt = new StringBuilder();
            strsql = articleCms.GetArticleMob("ArticleContent", Convert.ToInt32(Request["ChannelID"]), articleCms.TemplateID());
            strsql = articleCms.GetUserTag(strsql);
            strsql = articleCms.ReplaceHtmlTag(strsql);
            strsql = articleCms.GetStaticTag(strsql);
            String SQL = "select yx_classname,yx_channelclass from YX_Article_CMSClass where  yx_id=" + CId + "";
            SqlDataReader CMS_dr = Exsql.Re_dr(SQL);
            string CmsClass = "";
            string CChannelName = "";
            string intChanId = "";

            if (CMS_dr.Read())
            {
                intChanId = CMS_dr["yx_channelclass"].ToString();
                CmsClass = CMS_dr["yx_classname"].ToString();              
                CChannelName = CMS_dr["yx_classname"].ToString();
            }
            strsql = strsql.Replace("{$News_HttpTitle$}", title + "-" + CChannelName + "-");
            CMS_dr.Close();
            SQL = "select yx_channeldir from YX_Channel where yx_id='" + intChanId + "'";
            CMS_dr = Exsql.Re_dr(SQL);
            if (CMS_dr.Read())
                CmsClass = "<a href=../" + CMS_dr["yx_channeldir"].ToString() + "/ArticleList.aspx?Flag=1&ClassId=" + CId + " target=_blank>" + CmsClass + "</a>";
            CMS_dr.Close();
            strsql = strsql.Replace("{$News_title$}", title);
            strsql = strsql.Replace("{$News_Addtime$}", YX_Addtime);
            strsql = strsql.Replace("{$News_ReadNums$}", ViewNum.ToString());
            strsql = strsql.Replace("{$News_Content$}", content);
            strsql = strsql.Replace("{$News_ID$}", YX_ID);
            strsql = strsql.Replace("{$News_newtitle$}", CmsClass); //栏目名称            
            strsql = chp_cms.GetUserTag(strsql);
            strsql = chp_cms.ReplaceHtmlTag(strsql);
            strsql = chp_cms.GetStaticTag(strsql);
            //取上一条记录的信息
            sqlStr = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,a.yx_classname,c.YX_newsClass from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID<" + Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + CId + " order by c.YX_ID desc";
            SqlDataReader dr_prv = Exsql.Re_dr(sqlStr);
            if (dr_prv.Read())
            {
                sql1 = "上一条：<a href=" + chp_cms.Hope_SitUrl + "Html\\" + Convert.ToDateTime(dr_prv["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + dr_prv["YX_ID"] + ".htm>" + DrabeTra.DrabeTra_fc.newstr(dr_prv[1].ToString(), 18) + "...</a>";
            }
            else
            {
                sql1 = "上一条没有了。";
            }
            strsql = strsql.Replace("{$Show_PrvTitle$}", sql1);
            dr_prv.Close();
            //下一条
            sqlStr = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_newsClass,a.yx_classname from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID>" + Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + CId + " order by c.YX_ID asc";
            SqlDataReader dr_next = Exsql.Re_dr(sqlStr);
            if (dr_next.Read())
            {
                sql1 = "下一条：<a href=" + chp_cms.Hope_SitUrl + "Html\\" + Convert.ToDateTime(dr_next["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + dr_next["YX_ID"] + ".htm>" + DrabeTra.DrabeTra_fc.newstr(dr_next[1].ToString(), 18) + "...</a>";
            }
            else
            {
                sql1 = "下一条没有了。";
            }
            strsql = strsql.Replace("{$Show_NextTitle$}", sql1);
            dr_next.Close();
            dr_next.Dispose();
            Txt.Append(strsql);
            Txt.Replace("{$Hope_Skin$}", articleCms.SitSkinName());
            string fileName = Server.MapPath(@"../") + "Html\\" + Convert.ToDateTime(row["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + row["YX_ID"] + ".htm";
            chp_cms.SetHtml(Txt, fileName);
            processBar(num, tableSetMod.Rows.Count, stw.Elapsed.Milliseconds);
            num++;
        }
        stw.Stop();
        Exsql.Close();
    }
    protected void Button1_Click(object sender, EventArgs e)//设定编号生成
    {
        try
        {
            String id1 = TextBox1.Text;
            String id2 = TextBox2.Text;
            if (Convert.ToInt32(id1) >= Convert.ToInt32(id2))
            {
                DrabeTra.DrabeTra_fc.Show_Msg("起始ID不能大于或等于结束ID");
            }
            else
            {
                DrabeTra.DrabeTra_fc.Check_num(id1);
                DrabeTra.DrabeTra_fc.Check_num(id2);
                //获取需要转世频道的相关信息
                string sql2 = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ID>" + id1 + " and c.YX_ID<" + id2 + " and c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
                //获取频道对应的信息
                SetHtml(sql2);
            }
        }
        catch (Exception ed)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数不正确");
        }
    }
    protected void Button2_Click(object sender, EventArgs e)//全部生成
    {
        string strSql = "";
        strSql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where  c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        SetHtml(strSql);
    }
    protected void Button3_Click(object sender, EventArgs e)//按时间段生成
    {
        string Stime = Request["TextBox3"];
        string Etime = Request["TextBox4"];
        string sql2 = "";
        if (Stime != "" && Etime != "")
        {
            DateTime date1 = Convert.ToDateTime(Stime);
            DateTime date2 = Convert.ToDateTime(Etime);
            if (date1 >= date2)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("起始时间不能大于或等于结束时间");
            }
            else
            {
                sql2 = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_Addtime between '" + date1.ToString("yyyyMMdd HH:mm:ss") + "' and '" + date2.ToString("yyyyMMdd HH:mm:ss") + "' and  c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
                SetHtml(sql2);
            }
        }
    }
    public void getall()
    {
        string strSql = "";
        strSql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        string sql = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql Exsql = new YX_sql();
        Exsql.YX_ExecSql(sql);
        SetHtml(strSql);
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        string strSql = "";
        strSql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and c.default_html=0";
        SetHtml(strSql);
        string sql = "update YX_CMSArticle set default_html=1 where YX_ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + " and default_html=0";
        YX_sql Exsql = new YX_sql();
        Exsql.YX_ExecSql(sql);
    }
    #endregion
}
