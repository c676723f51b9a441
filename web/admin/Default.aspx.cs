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
public partial class Admin_Default : System.Web.UI.Page
{
    public string MenList="";
    protected void Page_Load(object sender, EventArgs e)
    {

        GetMenList(ref  MenList);
        this.Page.Title = Application["http"].ToString();
        if (DrabeTra_fc.Exec_check())
        {
            Response.Redirect("index.aspx");
        } 
        
    }


    //系统初始化加载方法
    public void GetMenList(ref string MenList)
    {
        string ListStr = "";
        YX_sql exsql = new YX_sql();
        exsql.Open();
        DataSet MyDS;
        try
        {

        DrabeTra_CMS yx_cms = new DrabeTra_CMS();

        YX_sql.YX_ProceducreParameter[] A_par = new YX_sql.YX_ProceducreParameter[1];
        A_par[0].L_dbtPType = SqlDbType.Int;

        A_par[0].L_iPSize = 4;      //int 的长度为4 字节

        A_par[0].L_obPValue = yx_cms.TemplateID();

        A_par[0].L_pdDirection = ParameterDirection.Input;
        A_par[0].L_strPName = "@TempID";

        MyDS = exsql.YX_PROCEDURE_DataSet("GetMentList", A_par); //取值放于MyDS
        }
        finally
        {
            exsql.Close();
        }
        //开始数据读取
        DataTable lvTable;

        lvTable = MyDS.Tables[0];

        for (int i = 0; i < lvTable.Rows.Count; i++)
        {
            DataRow Dr = lvTable.Rows[i];

            ListStr += "<tr><td onmouseover=\"over(this)\" onmouseout=\"out(this)\" onclick=\"collapse('g_1" + (i + 2) + "')\" >";
            ListStr += "<table  width=139 height=36 cellpadding=\"0\" cellspacing=\"0\"><tr><td background=\"images/CMS.jpg\" height=36   style='font-weight:bold;color:white;padding-right:13px;filter:DropShadow(Color=#2664BD, OffX=3, OffY=3, Positive=true);cursor:hand' >" + Dr["YX_ChannelName"].ToString() + "</td></tr></table></td></tr>";

            ListStr += "<tr><td id=\"g_1" + (i + 2) + "\"><div>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">文章分类管理</a> |<a href=\"channel/YX_AddArticleClass.aspx?ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"channel/YX_News.aspx?YX_FS=Admin&ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">文章列表管理</a> |<a href=\"channel/YX_News.aspx?ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">添加</a>";
            ListStr += "</p><br>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"channel/YX_AdminChannel.aspx?YX_ID=" + Dr[0].ToString() + "\" target=\"mainFrame\">" + Dr["YX_ChannelName"].ToString() + "管理</a></p><br>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"channel/YX_Admin_SitModel.aspx?ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">模版管理</a> |<a href=\"channel/YX_Admin_SitModel.aspx?YX_FS=Add&ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"YX_SitModel/YX_Module.aspx?ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">模块管理</a> |<a href=\"YX_SitModel/YX_Module.aspx?YX_FS=AddCMS\" target=\"mainFrame\">添加</a></p><br>";

            ListStr += "<p><img src=\"images/dot.gif\" />";
            ListStr += "<a href=\"YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">自定义标签管理</a> |<a href=\"YX_SitModel/YX_Admin_SitCMS.aspx?YX_FS=CurCMS&ChannelID=" + Dr[0].ToString() + "\" target=\"mainFrame\">添加</a></p><br>";



            ListStr += "<p><img src='images/dot.gif' /><a href='YX_GetNewsHtml.aspx?ChannelID=" + Dr[0].ToString() + "' target='mainFrame'>自定义生成</a>";
            ListStr += "<a href='YX_GetNewsHtml.aspx?ChannelID=" + Dr[0].ToString() + "&actionstring=all' target='mainFrame'> 全部生成</a></p>";


            ListStr += "</div></td></tr>";

        }
        
        MenList = ListStr;
    }
}
