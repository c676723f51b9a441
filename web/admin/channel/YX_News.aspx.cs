using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// 后台频道文章 admin/channel/YX_News.aspx（频道菜单的“文章列表管理”“添加”）：
/// YX_FS=Admin 列出频道 ChannelID 的文章，各带修改链接（YX_EditNews.aspx）；否则为向该频道添加文章（YX_CmsArticle）的表单，添加后转到 YX_GetNewsHtml 生成该频道的静态文章页。
/// </summary>
public partial class Admin_channel_YX_News : System.Web.UI.Page
{
	protected HyperLink HyperLink1;
	protected HyperLink HyperLink2;
	protected Panel List;
	protected DataGrid dg1;
	protected Panel Add;
	protected Admin_NewsClass news;
	protected TextBox CH2;
	protected CheckBox CH14;
	protected CheckBox CH15;
	protected CheckBox CH16;
	protected CheckBox Checkbox2;
	protected HtmlInputText imgUrl;
	protected FreeTextBoxControls.FreeTextBox FreeTextBox1;
	protected CheckBox CheckBox1;
	protected Button Button1;

	private int ChannelID
	{
		get { return Convert.ToInt32(Request["ChannelID"]); }
	}

	protected void Page_Load(object sender, EventArgs e)
	{
		HyperLink1.NavigateUrl = "YX_News.aspx?YX_FS=Admin&ChannelID=" + ChannelID;
		HyperLink2.NavigateUrl = "YX_News.aspx?ChannelID=" + ChannelID;
		List.Visible = Request.QueryString["YX_FS"] == "Admin";
		Add.Visible = !List.Visible;
		if (List.Visible)
		{
			dg1.DataSource = DrabeTra_CMS.GetTable("select c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_NewsSH,a.YX_ClassName from YX_CmsArticle c left join YX_Article_CMSClass a on a.YX_ID=c.YX_newsClass where c.YX_ChannelID=@channel order by c.YX_ID desc", 0, 0,
				DrabeTra_CMS.P("@channel", ChannelID)).DefaultView;
			dg1.DataBind();
		}
	}

	protected void Button1_Click(object sender, EventArgs e)
	{
		DrabeTra_cmsArticle news = new DrabeTra_cmsArticle();
		news.YXnestitle = CH2.Text;
		news.YXnewsclass = Convert.ToInt32(Request.Form["classroot"]);
		news.YXChannelID = ChannelID;
		news.YXContent1 = FreeTextBox1.Text;
		news.YXNewsSH = CheckBox1.Checked ? 1 : 0;
		news.YXPicUrl = imgUrl.Value;
		news.YXShowPic = Checkbox2.Checked ? 1 : 0;
		news.YXStat1 = CH14.Checked ? 1 : 0;
		news.YXStat2 = CH16.Checked ? 1 : 0;
		news.YXStat3 = CH15.Checked ? 1 : 0;
		news.addnews();
		//新文章的静态页由 YX_GetNewsHtml 的“全部生成”写出
		DrabeTra_fc.Show_Msg("操作成功！", "../YX_GetNewsHtml.aspx?ChannelID=" + ChannelID + "&actionstring=all");
	}
}
