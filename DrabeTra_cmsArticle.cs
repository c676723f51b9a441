using System;
using System.Data.SqlClient;
using DrabeTra;

/// <summary>
/// 文章（YX_CmsArticle）的读取与修改。
/// </summary>
public class DrabeTra_cmsArticle
{
	public string YXnestitle = "";		// YX_NewsTitle 标题
	public int YXnewsclass;				// YX_newsClass 栏目
	public int YXChannelID;				// YX_ChannelID 频道
	public string YXContent1 = "";		// YX_Content 内容
	public int YXNewsSH;				// YX_NewsSH 审核(1 通过)
	public string YXPicUrl = "";		// YX_PicUrl 图片
	public int YXShowPic;				// YX_ShowPic 图片文章
	public int YXStat1;					// YX_Stat1 属性1
	public int YXStat2;					// YX_Stat2 属性2
	public int YXStat3;					// YX_Stat3 属性3
	public DateTime YXAddtime = DateTime.Now;	// YX_Addtime 发布时间

	/// <summary>读取编号为 id 的文章到各属性</summary>
	public void retNews(int id)
	{
		YX_sql exsql = new YX_sql();
		exsql.Open();
		try
		{
			SqlCommand cmd = new SqlCommand("select * from YX_CmsArticle where YX_ID=@id", exsql.con);
			cmd.Parameters.AddWithValue("@id", id);
			using (SqlDataReader dr = cmd.ExecuteReader())
			{
				if (dr.Read())
				{
					YXnestitle = dr["YX_NewsTitle"].ToString();
					YXnewsclass = ToInt(dr["YX_newsClass"]);
					YXChannelID = ToInt(dr["YX_ChannelID"]);
					YXContent1 = dr["YX_Content"].ToString();
					YXNewsSH = ToInt(dr["YX_NewsSH"]);
					YXPicUrl = dr["YX_PicUrl"].ToString();
					YXShowPic = ToInt(dr["YX_ShowPic"]);
					YXStat1 = ToInt(dr["YX_Stat1"]);
					YXStat2 = ToInt(dr["YX_Stat2"]);
					YXStat3 = ToInt(dr["YX_Stat3"]);
					if (dr["YX_Addtime"] != DBNull.Value)
					{
						YXAddtime = Convert.ToDateTime(dr["YX_Addtime"]);
					}
				}
			}
		}
		finally
		{
			exsql.Close();
		}
	}

	/// <summary>用各属性更新编号为 id 的文章</summary>
	public void updatenews(int id)
	{
		Save("update YX_CmsArticle set YX_NewsTitle=@title,YX_newsClass=@class,YX_ChannelID=@channel,YX_Content=@content,YX_NewsSH=@sh,YX_PicUrl=@pic,YX_ShowPic=@showpic,YX_Stat1=@stat1,YX_Stat2=@stat2,YX_Stat3=@stat3,YX_Addtime=@addtime where YX_ID=@id", id);
	}

	/// <summary>用各属性添加一篇文章</summary>
	public void addnews()
	{
		Save("insert into YX_CmsArticle (YX_NewsTitle,YX_newsClass,YX_ChannelID,YX_Content,YX_NewsSH,YX_PicUrl,YX_ShowPic,YX_Stat1,YX_Stat2,YX_Stat3,YX_Addtime) values (@title,@class,@channel,@content,@sh,@pic,@showpic,@stat1,@stat2,@stat3,@addtime)", 0);
	}

	/// <summary>以各属性为参数执行 sql（id 为 @id）</summary>
	private void Save(string sql, int id)
	{
		YX_sql exsql = new YX_sql();
		exsql.Open();
		try
		{
			SqlCommand cmd = new SqlCommand(sql, exsql.con);
			cmd.Parameters.AddWithValue("@title", YXnestitle ?? "");
			cmd.Parameters.AddWithValue("@class", YXnewsclass);
			cmd.Parameters.AddWithValue("@channel", YXChannelID);
			cmd.Parameters.AddWithValue("@content", YXContent1 ?? "");
			cmd.Parameters.AddWithValue("@sh", YXNewsSH);
			cmd.Parameters.AddWithValue("@pic", YXPicUrl ?? "");
			cmd.Parameters.AddWithValue("@showpic", YXShowPic);
			cmd.Parameters.AddWithValue("@stat1", YXStat1);
			cmd.Parameters.AddWithValue("@stat2", YXStat2);
			cmd.Parameters.AddWithValue("@stat3", YXStat3);
			cmd.Parameters.AddWithValue("@addtime", YXAddtime);
			cmd.Parameters.AddWithValue("@id", id);
			cmd.ExecuteNonQuery();
		}
		finally
		{
			exsql.Close();
		}
	}

	private static int ToInt(object o)
	{
		return (o == null || o == DBNull.Value) ? 0 : Convert.ToInt32(o);
	}
}
