using System;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using DrabeTra;

namespace CHP.Pages
{
	/// <summary>
	/// 文章频道的模板引擎：频道模板（YX_CMSModel.ChannelID）和文章标签 {#Hope_Article*...#}；
	/// 其余标签与 DrabeTra_CMS 共用。
	/// </summary>
	public class ArticleCMS : SolsaLio.InterfaseHtml.IHtmlTag
	{
		private DrabeTra_CMS cms = new DrabeTra_CMS();

		public string GetUserTag(string html)
		{
			return cms.GetUserTag(html);
		}

		public string GetStaticTag(string html)
		{
			return cms.GetStaticTag(html);
		}

		public string SitSkinName()
		{
			return cms.SitSkinName();
		}

		public int TemplateID()
		{
			return cms.TemplateID();
		}

		/// <summary>文章类动态标签由本类替换，其余留给 DrabeTra_CMS</summary>
		public string ReplaceHtmlTag(string html)
		{
			return cms.ReplaceDynamicTags(html, CallTag);
		}

		private string CallTag(string tagStr, string[] tempIDList)
		{
			switch (tagStr)
			{
				case "Hope_Article":
					return Hope_Article(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]), Convert.ToInt32(tempIDList[2]),
						Convert.ToInt32(tempIDList[3]), Convert.ToInt32(tempIDList[4]), Convert.ToInt32(tempIDList[5]), Convert.ToInt32(tempIDList[6]));
				default:
					return null;
			}
		}

		/// <summary>频道 ChannelID 中名为 name 的模板（YX_CMSModel），方案 templateID</summary>
		public string GetArticleMob(string name, int ChannelID, int templateID)
		{
			object o = DrabeTra_CMS.GetValue("select YX_CMSContent from YX_CMSModel where YX_CMSModelName=@name and ChannelID=@cid and YX_TemplateType=@tid",
				DrabeTra_CMS.P("@name", name), DrabeTra_CMS.P("@cid", ChannelID), DrabeTra_CMS.P("@tid", templateID));
			return o == null ? "" : o.ToString();
		}

		/// <summary>
		/// 文章列表：频道 ChannelID（0 为全部）中已审核的 row 篇文章，标题截取 Tnum 字，分类 ClassID（0 为全部），
		/// start：0 按时间，1 按点击数；ShowTime=1 显示日期；Cnum&gt;0 显示 Cnum 字的内容摘要。链接指向生成的静态页 Html/。
		/// </summary>
		public string Hope_Article(int ChannelID, int row, int Tnum, int ClassID, int start, int ShowTime, int Cnum)
		{
			string sql = "select YX_ID,YX_NewsTitle,YX_Content,YX_Addtime from YX_CmsArticle where YX_NewsSH=1";
			System.Collections.Generic.List<System.Data.SqlClient.SqlParameter> pars = new System.Collections.Generic.List<System.Data.SqlClient.SqlParameter>();
			if (ChannelID != 0)
			{
				sql += " and YX_ChannelID=@cid";
				pars.Add(DrabeTra_CMS.P("@cid", ChannelID));
			}
			if (ClassID != 0)
			{
				sql += " and YX_newsClass=@classid";
				pars.Add(DrabeTra_CMS.P("@classid", ClassID));
			}
			if (start == 1)
			{
				sql += " order by YX_ViewNum desc,YX_ID desc";
			}
			else
			{
				sql += " order by YX_Addtime desc,YX_ID desc";
			}
			DataTable t = DrabeTra_CMS.GetTable(sql, 0, row > 0 ? row : 10, pars.ToArray());
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
			foreach (DataRow drow in t.Rows)
			{
				DateTime addtime = Convert.ToDateTime(drow["YX_Addtime"]);
				string title = drow["YX_NewsTitle"].ToString();
				V_n.Append("<tr><td><a href='{$Hope_SitUrl$}Html/" + HtmlName(addtime, drow["YX_ID"].ToString()) + "' target=_blank title='" + HttpUtility.HtmlAttributeEncode(title) + "'>"
					+ HttpUtility.HtmlEncode(cms.newstr(title, Tnum)) + "</a>");
				if (ShowTime == 1)
				{
					V_n.Append("&nbsp;<span>" + addtime.ToString("yyyy-MM-dd") + "</span>");
				}
				if (Cnum > 0)
				{
					string text = HttpUtility.HtmlDecode(Regex.Replace(drow["YX_Content"].ToString(), "<[^>]*>", ""));
					V_n.Append("<br>" + HttpUtility.HtmlEncode(cms.newstr(text, Cnum)));
				}
				V_n.Append("</td></tr>");
			}
			V_n.Append("</table>");
			return V_n.ToString();
		}

		/// <summary>静态页文件名：添加时间（秒分时日月）加编号，如 0504030201 + 9 + .htm</summary>
		private static string HtmlName(DateTime addtime, string id)
		{
			return addtime.ToString("ss-mm-hh-dd-MM").Replace("-", "") + id + ".htm";
		}

		/// <summary>文章 YX_MID 的静态页物理路径（Html/ 下），找不到文章时为空</summary>
		public string GetHtmlFileName(string YX_MID)
		{
			int id;
			if (!int.TryParse(YX_MID, out id))
			{
				return "";
			}
			object o = DrabeTra_CMS.GetValue("select YX_Addtime from YX_CmsArticle where YX_ID=@id", DrabeTra_CMS.P("@id", id));
			if (o == null)
			{
				return "";
			}
			return Path.Combine(Path.Combine(HttpRuntime.AppDomainAppPath, "Html"), HtmlName(Convert.ToDateTime(o), id.ToString()));
		}

		/// <summary>删除静态页文件</summary>
		public void DelHtmlFile(string fileName)
		{
			if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
			{
				File.Delete(fileName);
			}
		}
	}
}
