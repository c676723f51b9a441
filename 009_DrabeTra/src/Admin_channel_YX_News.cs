using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// 后台频道文章 admin/channel/YX_News.aspx（频道菜单的“文章列表管理”“添加”）：
/// YX_FS=Admin 列出频道 ChannelID 的文章，各带修改链接（YX_EditNews.aspx）；否则为向该频道添加文章（YX_CmsArticle）的表单。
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
			SqlDataAdapter da = new SqlDataAdapter("select c.YX_ID,c.YX_NewsTitle,c.YX_Addtime,c.YX_NewsSH,a.YX_ClassName from YX_CmsArticle c left join YX_Article_CMSClass a on a.YX_ID=c.YX_newsClass where c.YX_ChannelID=@channel order by c.YX_ID desc", new YX_sql().con);
			da.SelectCommand.Parameters.AddWithValue("@channel", ChannelID);
			DataTable t = new DataTable();
			da.Fill(t);
			dg1.DataSource = t.DefaultView;
			dg1.DataBind();
		}
	}

	protected void Button1_Click(object sender, EventArgs e)
	{
		YX_sql exsql = new YX_sql();
		exsql.Open();
		try
		{
			SqlCommand cmd = new SqlCommand("insert into YX_CmsArticle (YX_NewsTitle,YX_newsClass,YX_ChannelID,YX_Content,YX_NewsSH,YX_PicUrl,YX_ShowPic,YX_Stat1,YX_Stat2,YX_Stat3,YX_Addtime) values (@title,@class,@channel,@content,@sh,@pic,@showpic,@stat1,@stat2,@stat3,@addtime)", exsql.con);
			cmd.Parameters.AddWithValue("@title", CH2.Text);
			cmd.Parameters.AddWithValue("@class", Convert.ToInt32(Request.Form["classroot"]));
			cmd.Parameters.AddWithValue("@channel", ChannelID);
			cmd.Parameters.AddWithValue("@content", FreeTextBox1.Text);
			cmd.Parameters.AddWithValue("@sh", CheckBox1.Checked ? 1 : 0);
			cmd.Parameters.AddWithValue("@pic", imgUrl.Value);
			cmd.Parameters.AddWithValue("@showpic", Checkbox2.Checked ? 1 : 0);
			cmd.Parameters.AddWithValue("@stat1", CH14.Checked ? 1 : 0);
			cmd.Parameters.AddWithValue("@stat2", CH16.Checked ? 1 : 0);
			cmd.Parameters.AddWithValue("@stat3", CH15.Checked ? 1 : 0);
			cmd.Parameters.AddWithValue("@addtime", DateTime.Now);
			cmd.ExecuteNonQuery();
		}
		finally
		{
			exsql.Close();
		}
		DrabeTra_fc.Show_Msg("操作成功！", "YX_News.aspx?YX_FS=Admin&ChannelID=" + ChannelID);
	}
}
