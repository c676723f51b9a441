/*
 * Admin page that edits one article and rebuilds its static HTML file. Page_Load fetches the
 * article named by YX_MID on every request but copies it into the controls only on first load.
 * Button1_Click deletes the old HTML file, saves the form through updatenews and then calls
 * genhtmlpage. genhtmlpage reloads the saved article, and SetHtml renders it into the channel's
 * ArticleContent template. The template gets a category link and previous/next links, and the
 * result is written through DrabeTra_CMS.SetHtml. Page file names come from the add time plus the
 * article ID, and the neighbour links use the same scheme so they match pages generated for those
 * articles.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_channel_YX_EditNews : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // ChannelID is converted to int, so a missing value yields 0 in both links.
        HyperLink1.NavigateUrl = "YX_News.aspx?YX_FS=Admin&ChannelID=" + System.Convert.ToInt32(Request["ChannelID"]) + "";
        HyperLink2.NavigateUrl = "YX_News.aspx?ChannelID=" + System.Convert.ToInt32(Request["ChannelID"]) + "";

        string YX_MID = Request.QueryString["YX_MID"];
        DrabeTra_fc.Check_num(YX_MID);
        DrabeTra_cmsArticle newlist = new DrabeTra_cmsArticle();
        // This load runs on postbacks too, though its values are used only inside the !IsPostBack
        // block.
        newlist.retNews(System.Convert.ToInt16(YX_MID));

        if (!IsPostBack)
        {
            FreeTextBox1.Text = newlist.YXContent1;
            news.SelectID = newlist.YXnewsclass;
            CH2.Text = newlist.YXnestitle;

            // Each flag checks its box only when it equals 1. The pairing is YXStat1 to CH14,
            // YXStat2 to CH16 and YXStat3 to CH15, and Button1_Click reads them back with the same
            // pairing.
            if (newlist.YXStat1 == 1)
            {
                CH14.Checked = true;
            }
            else
            {
                CH14.Checked = false;
            }
            if (newlist.YXStat2 == 1)
            {
                CH16.Checked = true;
            }
            else
            {
                CH16.Checked = false;
            }
            if (newlist.YXStat3 == 1)
            {
                CH15.Checked = true;
            }
            else
            {
                CH15.Checked = false;
            }
            if (newlist.YXShowPic == 1)
            {
                Checkbox2.Checked = true;
            }
            else
            {
                Checkbox2.Checked = false;
            }
            imgUrl.Value = newlist.YXPicUrl;
            if (newlist.YXNewsSH == 1)
            {
                CheckBox1.Checked = true;
            }
            else
            {
                CheckBox1.Checked = false;
            }
        }
    }
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        string YX_MID = Request.QueryString["YX_MID"];
        int IsPic;
        int IsPass = 0;
        int YXStat1 = 0;
        int YXStat2 = 0;
        int YXStat3 = 0;
        if (CH14.Checked == true)
        {
            YXStat1 = 1;
        }
        if (CH16.Checked == true)
        {
            YXStat2 = 1;
        }
        if (CH15.Checked == true)
        {
            YXStat3 = 1;
        }
        if (Checkbox2.Checked == true)
        {
            IsPic = 1;
        }
        else
        {
            IsPic = 0;
        }
        if (CheckBox1.Checked == true)
        {
            IsPass = 1;
        }
        else
        {
            IsPass = 0;
        }
        CHP.Pages.ArticleCMS aricmp = new CHP.Pages.ArticleCMS();
        // The old file is removed first because YXAddtime is reset to now below. SetHtml builds
        // the file name from the add time, so the regenerated page gets a new name and would not
        // overwrite the old one.
        aricmp.DelHtmlFile(aricmp.GetHtmlFileName(Request.QueryString["YX_MID"]));
        DrabeTra_cmsArticle newsone = new DrabeTra_cmsArticle();
        newsone.YXnestitle = CH2.Text;
        // short.Parse throws when the classroot form field is missing or not numeric.
        newsone.YXnewsclass = short.Parse(Request.Form["classroot"]);
        newsone.YXNewsSH = IsPass;
        newsone.YXPicUrl = imgUrl.Value;
        newsone.YXShowPic = IsPic;
        newsone.YXStat1 = YXStat1;
        newsone.YXStat2 = YXStat2;
        newsone.YXStat3 = YXStat3;
        newsone.YXContent1 = FreeTextBox1.Text;
        newsone.YXChannelID = System.Convert.ToInt32(Request["ChannelID"]);
        newsone.YXAddtime = System.DateTime.Now;
        newsone.updatenews(System.Convert.ToInt16(YX_MID));
        // This has to run after updatenews, because genhtmlpage re-reads the article from the
        // database.
        genhtmlpage();
        DrabeTra_fc.Show_Msg("操作成功！", "YX_News.aspx?YX_FS=Admin&ChannelID=" + Request["ChannelID"]); 
    }
    protected void genhtmlpage()
    {
        string sql = "";
        // Joins the article to its category, filtered by channel and YX_MID; with no matching row
        // SetHtml writes no file.
        sql = "Select c.YX_ID,c.YX_NewsTitle,c.YX_Content,c.YX_Addtime,c.YX_ViewNum,a.yx_classname,c.YX_newsClass from YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_ChannelID=" + System.Convert.ToInt32(Request["ChannelID"]) + " and c.yx_id=" + System.Convert.ToInt32(Request["YX_MID"]);

        this.SetHtml(sql);
    }
    /// <summary>
    /// For each row, the template goes through the mycms tag passes first and the article
    /// placeholders are filled after them. The filled text then goes through the cmsclass tag
    /// passes, and previous/next links, the skin name and the file write follow.
    /// </summary>
    private void SetHtml(string sql)
    {
        string NewsTitle = "";
        string NewsText = "";
        string NewsDateTime = "";
        string YX_ID = "";
        int NewsClick = 0;
        YX_sql SQLhelp = new YX_sql();
        CHP.Pages.ArticleCMS mycms = new CHP.Pages.ArticleCMS();
        DrabeTra_CMS cmsclass = new DrabeTra_CMS();
        System.Data.SqlClient.SqlDataAdapter objda = new System.Data.SqlClient.SqlDataAdapter(sql, SQLhelp.con);
        DataSet objds = new DataSet();
        objda.Fill(objds, "SetMod");
        DataTable detable = objds.Tables["SetMod"];
        string sqlrin = "";
        string PN_title = "";
        int classid = 0;
        try
        {
            for (int i = 0; i < detable.Rows.Count; i++)
            {
                DataRow eachrow = detable.Rows[i];
                NewsTitle = eachrow["YX_NewsTitle"].ToString();
                NewsText = eachrow["YX_Content"].ToString();
                NewsDateTime = eachrow["YX_Addtime"].ToString();
                NewsClick = System.Convert.ToInt32(eachrow["YX_ViewNum"]);
                YX_ID = eachrow["YX_ID"].ToString();
                classid = System.Convert.ToInt32(eachrow["YX_newsClass"]);
                string mytem = "";
                StringBuilder sb = new StringBuilder();
                mytem = mycms.GetArticleMob("ArticleContent", System.Convert.ToInt32(Request["ChannelID"]), mycms.TemplateID());
                mytem = mycms.GetUserTag(mytem);
                mytem = mycms.ReplaceHtmlTag(mytem);
                mytem = mycms.GetStaticTag(mytem);
                string sqrin = "select yx_classname,yx_channelclass from YX_Article_CMSClass where  yx_id=" + classid + "";
                SqlDataReader drin = SQLhelp.Re_dr(sqrin);
                string newsclass = "";
                string yx_channelclass = "";
                // If the category row is missing, the channel class stays empty, the channel
                // lookup finds nothing, and {$News_newtitle$} becomes an empty string.
                if (drin.Read())
                {
                    yx_channelclass = drin["yx_channelclass"].ToString();
                    newsclass = drin["yx_classname"].ToString();
                }
                drin.Close();
                sqrin = "select yx_channeldir from YX_Channel where yx_id='" + yx_channelclass + "'";
                drin = SQLhelp.Re_dr(sqrin);
                if (drin.Read())
                {
                    // The category name is wrapped in a link to ArticleList.aspx under the
                    // channel's directory only when that channel exists.
                    newsclass = "<a href=../" + drin["yx_channeldir"].ToString() + "/ArticleList.aspx?Flag=1&ClassId=" + classid + " target=_blank>" + newsclass + "</a>";
                }
                drin.Close();
                mytem = mytem.Replace("{$News_title$}", NewsTitle);
                mytem = mytem.Replace("{$News_Addtime$}", NewsDateTime);
                mytem = mytem.Replace("{$News_ReadNums$}", NewsClick.ToString());
                mytem = mytem.Replace("{$News_Content$}", NewsText);
                mytem = mytem.Replace("{$News_ID$}", YX_ID);
                mytem = mytem.Replace("{$News_newtitle$}", newsclass);
                // Placeholder values inserted above are included in these cmsclass tag passes, but
                // they were not part of the earlier mycms passes.
                mytem = cmsclass.GetUserTag(mytem);
                mytem = cmsclass.ReplaceHtmlTag(mytem);
                mytem = cmsclass.GetStaticTag(mytem);
                // The previous link points to the approved (YX_NewsSH=1) article in the same
                // category with the highest ID below this one. When there is none, plain text says
                // so.
                sqlrin = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,a.yx_classname,c.YX_newsClass from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID<" + System.Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + classid + " order by c.YX_ID desc";
                drin = SQLhelp.Re_dr(sqlrin);
                if (drin.Read())
                {
                    // The file name is the add time formatted "ss-mm-hh-dd-MM" with dashes
                    // removed, then the ID. For example, 14:05:09 on day 3 of month 7 with ID 42
                    // gives 090502030742.htm, using the 12-hour hour. The title is passed through
                    // newstr with 18, then "..." is appended.
                    PN_title = "上一条：<a href=" + cmsclass.Hope_SitUrl + "Html\\" + System.Convert.ToDateTime(drin["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + drin["YX_ID"] + ".htm>" + DrabeTra_fc.newstr(drin[1].ToString(), 18) + "...</a>";
                }
                else
                {
                    PN_title = "上一条没有了。";
                }
                mytem = mytem.Replace("{$Show_PrvTitle$}", PN_title);
                drin.Close();
                // The next link mirrors the previous one: the approved same-category article with
                // the lowest ID above this one.
                sqlrin = "select top 1 c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_newsClass,a.yx_classname from  YX_CmsArticle as c inner join YX_Article_CMSClass as a on c.yx_newsclass=a.yx_id where c.YX_NewsSH=1 and c.YX_ID>" + System.Convert.ToInt32(YX_ID) + " and c.YX_newsClass=" + classid + " order by c.YX_ID asc";
                drin = SQLhelp.Re_dr(sqlrin);
                if (drin.Read())
                {
                    PN_title = "下一条：<a href=" + cmsclass.Hope_SitUrl + "Html\\" + System.Convert.ToDateTime(drin["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + drin["YX_ID"] + ".htm>" + DrabeTra_fc.newstr(drin[1].ToString(), 18) + "...</a>";
                }
                else
                {
                    PN_title = "下一条没有了。";
                }
                mytem = mytem.Replace("{$Show_NextTitle$}", PN_title);
                // Each reader is closed before the next Re_dr query is issued.
                drin.Close();
                drin.Dispose();
                sb.Append(mytem);
                sb.Replace("{$Hope_Skin$}", mycms.SitSkinName());
                // The current page is named with the same scheme as the neighbour links, so links
                // from other pages resolve to this file.
                string thispage = cmsclass.Hope_SitUrl + "Html\\" + System.Convert.ToDateTime(eachrow["YX_Addtime"]).ToString("ss-mm-hh-dd-MM").Replace("-", "") + eachrow["YX_ID"] + ".htm";
                cmsclass.SetHtml(sb, thispage);
            }
        }
        catch
        {
            // Errors are rethrown unchanged, and the finally block still closes the connection.
            throw;
        }
        finally
        {
            SQLhelp.Close();
        }
    }
}
