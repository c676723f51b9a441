using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DrabeTra
{
	/// <summary>
	/// 模板引擎：模板方案在 YX_Template（YX_Template_SelectedFlag=1 为当前方案，YX_Template_Dir 为皮肤目录），
	/// 页面模板在 YX_CMSModel，模块在 YX_ModCms，自定义标签在 YX_CMS，均按 YX_TemplateType 归属方案。
	/// </summary>
	public partial class DrabeTra_CMS
	{
		private YX_sql Exsql = new YX_sql();
		/// <summary>当前栏目编号，由页面设置</summary>
		public int _ClassID = 0;

		#region 数据库工具（每次用自己的连接，不影响 Exsql 上正在进行的读取）
		internal static SqlParameter P(string name, object value)
		{
			return new SqlParameter(name, value ?? (object)DBNull.Value);
		}

		internal static object GetValue(string sql, params SqlParameter[] pars)
		{
			YX_sql db = new YX_sql();
			db.Open();
			try
			{
				SqlCommand cmd = new SqlCommand(sql, db.con);
				cmd.Parameters.AddRange(pars);
				object o = cmd.ExecuteScalar();
				return (o == null || o == DBNull.Value) ? null : o;
			}
			finally
			{
				db.Close();
			}
		}

		/// <summary>取结果集中从 start 起的 max 行（max 为 0 时取全部）</summary>
		internal static DataTable GetTable(string sql, int start, int max, params SqlParameter[] pars)
		{
			YX_sql db = new YX_sql();
			db.Open();
			try
			{
				SqlDataAdapter da = new SqlDataAdapter(sql, db.con);
				da.SelectCommand.Parameters.AddRange(pars);
				DataSet ds = new DataSet();
				if (max > 0)
				{
					da.Fill(ds, start, max, "table");
				}
				else
				{
					da.Fill(ds, "table");
				}
				return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
			}
			finally
			{
				db.Close();
			}
		}
		#endregion

		#region 模板方案、网站信息
		/// <summary>当前选中的模板方案编号，没有选中的方案时为 0</summary>
		public int TemplateID()
		{
			object o = GetValue("select YX_ID from YX_Template where YX_Template_SelectedFlag=1 order by YX_ID");
			return o == null ? 0 : Convert.ToInt32(o);
		}

		/// <summary>当前方案的皮肤目录，如 Skin/default/</summary>
		public string SitSkinName()
		{
			object o = GetValue("select YX_Template_Dir from YX_Template where YX_Template_SelectedFlag=1 order by YX_ID");
			if (o == null || o.ToString().Trim() == "")
			{
				return "";
			}
			return "Skin/" + o.ToString().Trim() + "/";
		}

		/// <summary>网站地址（YX_WebInfo.YX_WebUrl），以 / 结尾</summary>
		public string Hope_SitUrl
		{
			get
			{
				object o = GetValue("select YX_WebUrl from YX_WebInfo");
				string url = o == null ? "" : o.ToString().Trim();
				if (url == "")
				{
					url = HttpRuntime.AppDomainAppVirtualPath ?? "/";
				}
				if (!url.EndsWith("/"))
				{
					url += "/";
				}
				return url;
			}
		}

		/// <summary>网站名称（YX_WebInfo.YX_WebName）</summary>
		public string Hope_Title
		{
			get
			{
				object o = GetValue("select YX_WebName from YX_WebInfo");
				return o == null ? "" : o.ToString();
			}
		}

		/// <summary>论坛整合是否开启（YX_WebInfo.YX_BBSOpen）</summary>
		public int bbsopen
		{
			get
			{
				object o = GetValue("select YX_BBSOpen from YX_WebInfo");
				return o == null ? 0 : Convert.ToInt32(o);
			}
		}
		#endregion

		#region 取模板
		/// <summary>当前方案中名为 name 的页面模板</summary>
		public string GetAllTag(string name)
		{
			return GetMob(name, TemplateID());
		}

		/// <summary>方案 templateID 中名为 name 的页面模板（YX_CMSModel）</summary>
		public string GetMob(string name, int templateID)
		{
			object o = GetValue("select YX_CMSContent from YX_CMSModel where YX_CMSModelName=@name and YX_TemplateType=@tid order by ChannelID",
				P("@name", name), P("@tid", templateID));
			return o == null ? "" : o.ToString();
		}

		/// <summary>按调用方给出的 YX_CMSModel 查询取模板内容</summary>
		public string GetMob(string sql)
		{
			DataTable t = GetTable(sql, 0, 1);
			if (t.Rows.Count == 0 || !t.Columns.Contains("YX_CMSContent"))
			{
				return "";
			}
			return t.Rows[0]["YX_CMSContent"].ToString();
		}
		#endregion

		#region 标签替换
		/// <summary>
		/// 用户标签：当前方案的模块（YX_ModCms：名称 → 代码）和自定义标签（YX_CMS：名称 → 代码，YX_CMS_Type='1' 为全局标签）。
		/// 名称本身就是模板里的标签（如 {$Hope_Login$}）；不带括号的名称按 {$名称$} 查找。
		/// </summary>
		public string GetUserTag(string html)
		{
			if (string.IsNullOrEmpty(html))
			{
				return html ?? "";
			}
			int tid = TemplateID();
			DataTable mods = GetTable("select YX_ModCMSName,YX_ModCMSCode from YX_ModCms where YX_TemplateType=@tid order by YX_ID", 0, 0, P("@tid", tid));
			foreach (DataRow row in mods.Rows)
			{
				html = ReplaceUserTag(html, row[0].ToString(), row[1].ToString());
			}
			DataTable tags = GetTable("select YX_CMS_Name,YX_CMS_Code from YX_CMS where YX_TemplateType=@tid or YX_CMS_Type='1' order by YX_ID", 0, 0, P("@tid", tid));
			foreach (DataRow row in tags.Rows)
			{
				html = ReplaceUserTag(html, row[0].ToString(), row[1].ToString());
			}
			return html;
		}

		private string ReplaceUserTag(string html, string name, string code)
		{
			name = name.Trim();
			if (name == "")
			{
				return html;
			}
			string tag = name.StartsWith("{") ? name : "{$" + name + "$}";
			if (html.IndexOf(tag, StringComparison.Ordinal) < 0)
			{
				return html;
			}
			return html.Replace(tag, GetStaticTag(code));
		}

		/// <summary>系统静态标签：{$Hope_Title$} 网站名称，{$Hope_SitUrl$} 网站地址，{$Hope_Service$} 在线客服</summary>
		public string GetStaticTag(string html)
		{
			if (string.IsNullOrEmpty(html))
			{
				return html ?? "";
			}
			if (html.IndexOf("{$Hope_Title$}", StringComparison.Ordinal) >= 0)
			{
				html = html.Replace("{$Hope_Title$}", Hope_Title);
			}
			if (html.IndexOf("{$Hope_SitUrl$}", StringComparison.Ordinal) >= 0)
			{
				html = html.Replace("{$Hope_SitUrl$}", Hope_SitUrl);
			}
			if (html.IndexOf("{$Hope_Service$}", StringComparison.Ordinal) >= 0)
			{
				html = html.Replace("{$Hope_Service$}", Hope_Service());
			}
			return html;
		}

		/// <summary>在线客服 {$Hope_Service$}：后台 admin/QQ/ 管理的客服 QQ（Yx_QQ）、MSN（YX_MSN）、贸易通（YX_MYT）帐号</summary>
		private string Hope_Service()
		{
			StringBuilder sb = new StringBuilder("<ul>");
			foreach (DataRow r in GetTable("select Yx_QQ,Yx_Title from Yx_QQ order by Yx_ID", 0, 0).Rows)
			{
				sb.Append("<li>" + r[1] + " <a target=_blank href='http://wpa.qq.com/msgrd?v=3&uin=" + r[0] + "&site=qq&menu=yes'>QQ:" + r[0] + "</a></li>");
			}
			foreach (DataRow r in GetTable("select YX_MSNID,YX_Name from YX_MSN order by YX_ID", 0, 0).Rows)
			{
				sb.Append("<li>" + HttpUtility.HtmlEncode(r[1].ToString()) + " MSN:" + HttpUtility.HtmlEncode(r[0].ToString()) + "</li>");
			}
			foreach (DataRow r in GetTable("select YX_MYTID,YX_MYTName from YX_MYT order by YX_ID", 0, 0).Rows)
			{
				sb.Append("<li>" + HttpUtility.HtmlEncode(r[1].ToString()) + " 贸易通:" + HttpUtility.HtmlEncode(r[0].ToString()) + "</li>");
			}
			return sb.Append("</ul>").ToString();
		}

		/// <summary>动态标签 {#Hope_名称*参数1,参数2,...#}：商品类标签由本类替换，文章列表 Hope_Article 交给 ArticleCMS</summary>
		public string ReplaceHtmlTag(string html)
		{
			return ReplaceDynamicTags(html, CallTag);
		}

		private string CallTag(string tagStr, string[] tempIDList)
		{
			switch (tagStr)
			{
				case "Hope_PagePro_List":
					return Hope_PagePro_List(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]), Convert.ToInt32(tempIDList[2]),
						tempIDList[3], Convert.ToInt32(tempIDList[4]), tempIDList[5], tempIDList[6]);
				case "Hope_ShowPro":
					return Hope_ShowPro(Convert.ToInt16(tempIDList[0]), Convert.ToInt16(tempIDList[1]), Convert.ToInt16(tempIDList[2]));
				case "Hope_Correlation":
					return Hope_Correlation(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]));
				case "Hope_HistoryPro":
					return Hope_HistoryPro(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]));
				case "Hope_ProComp":
					return Hope_ProComp(Convert.ToInt32(tempIDList[0]));
				case "Hope_ShopList":
					return Hope_ShopList(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]), Convert.ToInt32(tempIDList[2]));
				case "Hope_BuyPro_List":
					return Hope_BuyPro_List(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]));
				case "Hope_BuyPro_Comp":
					return Hope_BuyPro_Comp();
				case "Hope_WebHelp":
					return Hope_WebHelp(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]));
				case "Hope_Article":
					return new CHP.Pages.ArticleCMS().Hope_Article(Convert.ToInt32(tempIDList[0]), Convert.ToInt32(tempIDList[1]), Convert.ToInt32(tempIDList[2]),
						Convert.ToInt32(tempIDList[3]), Convert.ToInt32(tempIDList[4]), Convert.ToInt32(tempIDList[5]), Convert.ToInt32(tempIDList[6]));
				default:
					return null;
			}
		}

		/// <summary>
		/// 找出每个 {#名称*参数#}，交给 call 按名称调用；call 返回 null 的标签原样保留。
		/// 标签结果里的系统静态标签随即替换。
		/// </summary>
		internal string ReplaceDynamicTags(string html, Func<string, string[], string> call)
		{
			if (string.IsNullOrEmpty(html))
			{
				return html ?? "";
			}
			return Regex.Replace(html, @"\{#(.*?)#\}", delegate (Match m)
			{
				string tag = m.Groups[1].Value;
				int star = tag.IndexOf('*');
				string tagStr = (star < 0 ? tag : tag.Substring(0, star)).Trim();//标签
				string tagParameter = star < 0 ? "" : tag.Substring(star + 1);//标签参数
				string result;
				try
				{
					result = call(tagStr, GetTagID(tagParameter));
				}
				catch (Exception ext)
				{
					return "可能是你" + HttpUtility.HtmlEncode(m.Value) + "标签的参数个数不对或者参数类型不对，请仔细检查" + HttpUtility.HtmlEncode(ext.Message);
				}
				if (result == null)
				{
					return m.Value;
				}
				return GetStaticTag(result);
			});
		}

		/// <summary>标签参数表：逗号分隔</summary>
		public string[] GetTagID(string tagParameter)
		{
			return (tagParameter ?? "").Split(',');
		}
		#endregion

		#region 标签方法
		/// <summary>
		/// 商品展示：最新的 row 个有效商品，名称截取 Tnum 字，start：0 全部，1 推荐(YX_Tj)，2 特价(YX_TPrice)，3 YX_Sm
		/// </summary>
		public string Hope_ShowPro(int row, int Tnum, int start)
		{
			string url;
			object os = GetValue("select top 1 yx_openstart from YX_Product");
			int openstart = os == null ? 0 : Convert.ToInt32(os);
			string sql = "select YX_ID,YX_ProductName,YX_Spic,YX_ProPrice from YX_Product where YX_Veri=1 and YX_zt=0 and yx_addtime+yx_proyxq>getdate()";
			switch (start)
			{
				case 1:
					sql += " and YX_Tj=1";
					break;
				case 2:
					sql += " and YX_TPrice=1";
					break;
				case 3:
					sql += " and YX_Sm=1";
					break;
			}
			sql += " order by yx_addtime desc,yx_id desc";
			DataTable t = GetTable(sql, 0, row > 0 ? row : 10);
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'><tr>");
			int i = 1;
			foreach (DataRow drow in t.Rows)
			{
				if (openstart == 1)
				{
					url = "{$Hope_SitUrl$}shops/ShowProduct_" + drow["YX_ID"].ToString() + ".html";
				}
				else
				{
					url = "{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + drow["YX_ID"].ToString();
				}
				string name = drow["YX_ProductName"].ToString();
				V_n.Append("<td width='25%' align=center valign='top'>");
				V_n.Append("<a href='" + url + "'><img height=100 width=100 border=0 src='" + HttpUtility.HtmlAttributeEncode(drow["YX_Spic"].ToString()) + "' alt='" + HttpUtility.HtmlAttributeEncode(name) + "'></a><br>");
				V_n.Append("<a href='" + url + "'>" + HttpUtility.HtmlEncode(newstr(name, Tnum)) + "</a><br>");
				V_n.Append("<span class='font14'>" + drow["YX_ProPrice"].ToString() + "</span>元</td>");
				if (i % 4 == 0)
				{
					V_n.Append("</tr><tr>");
				}
				i = i + 1;
			}
			if (i == 1)
			{
				V_n.Append("<td><font color=red>无相关产品！</font></td>");
			}
			V_n.Append("</tr></table>");
			return V_n.ToString();
		}

		/// <summary>相关商品：与当前商品（地址参数 YX_MID）同分类的 row 个有效商品，名称截取 Tnum 字；没有当前商品时为最新的商品</summary>
		public string Hope_Correlation(int row, int Tnum)
		{
			int id;
			int.TryParse(HttpContext.Current.Request["YX_MID"], out id);
			object cls = GetValue("select YX_Class from YX_Product where YX_ID=@id", P("@id", id));
			string sql = "select YX_ID,YX_ProductName,YX_ProPrice from YX_Product where YX_Veri=1 and YX_zt=0 and yx_addtime+yx_proyxq>getdate() and YX_ID<>@id";
			System.Collections.Generic.List<SqlParameter> pars = new System.Collections.Generic.List<SqlParameter>();
			pars.Add(P("@id", id));
			if (cls != null)
			{
				sql += " and YX_Class=@class";
				pars.Add(P("@class", cls));
			}
			sql += " order by yx_addtime desc,yx_id desc";
			return ProList(GetTable(sql, 0, row > 0 ? row : 10, pars.ToArray()).Rows, Tnum);
		}

		/// <summary>浏览历史：Cookie showpro（ShowProduct 记下的商品编号，逗号分隔）中最近看过的 row 个商品</summary>
		public string Hope_HistoryPro(int row, int Tnum)
		{
			HttpCookie cookie = HttpContext.Current.Request.Cookies["showpro"];
			System.Collections.Generic.List<DataRow> rows = new System.Collections.Generic.List<DataRow>();
			if (cookie != null && cookie.Value != null)
			{
				string[] ids = cookie.Value.Split(',');
				for (int i = ids.Length - 1; i >= 0 && rows.Count < (row > 0 ? row : 10); i--)
				{
					int id;
					if (!int.TryParse(ids[i], out id) || id <= 0 || rows.Exists(r => Convert.ToInt32(r["YX_ID"]) == id))
					{
						continue;
					}
					DataTable t = GetTable("select YX_ID,YX_ProductName,YX_ProPrice from YX_Product where YX_ID=@id", 0, 1, P("@id", id));
					if (t.Rows.Count > 0)
					{
						rows.Add(t.Rows[0]);
					}
				}
			}
			return ProList(rows, Tnum);
		}

		/// <summary>商品对比：表单 yx_id 中选中的商品（名称截取 Tnum 字）逐列比较价格、库存、运费、所在地、浏览次数和卖家</summary>
		public string Hope_ProComp(int Tnum)
		{
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='1' cellspacing='0' cellpadding='3'>");
			V_n.Append("<tr><th>商品</th><th>价格</th><th>库存</th><th>运费</th><th>所在地</th><th>浏览次数</th><th>卖家</th></tr>");
			foreach (string s in (HttpContext.Current.Request.Form["yx_id"] ?? "").Split(','))
			{
				int id;
				if (!int.TryParse(s, out id))
				{
					continue;
				}
				DataTable t = GetTable("select p.YX_ID,p.YX_ProductName,p.YX_Spic,p.YX_ProPrice,p.YX_KcNum,p.YX_Yhdyf,p.YX_Py,p.YX_Kd,p.YX_EMS,p.YX_Sf,p.YX_Cs,p.YX_ViewNum,u.YX_User from YX_Product as p left join YX_UserInfo as u on p.YX_UserID=u.YX_UserID where p.YX_ID=@id", 0, 1, P("@id", id));
				if (t.Rows.Count == 0)
				{
					continue;
				}
				DataRow drow = t.Rows[0];
				string name = drow["YX_ProductName"].ToString();
				string url = ProUrl(drow["YX_ID"].ToString());
				V_n.Append("<tr><td><a href='" + url + "'><img height=80 width=80 border=0 src='" + HttpUtility.HtmlAttributeEncode(drow["YX_Spic"].ToString()) + "'></a><br><a href='" + url + "'>" + HttpUtility.HtmlEncode(newstr(name, Tnum)) + "</a></td>");
				V_n.Append("<td><span class='font14'>" + drow["YX_ProPrice"].ToString() + "</span>元</td>");
				V_n.Append("<td>" + drow["YX_KcNum"].ToString() + "</td>");
				if (Convert.ToInt32(drow["YX_Yhdyf"]) == 1)
				{
					V_n.Append("<td>免运费</td>");
				}
				else
				{
					V_n.Append("<td>平邮" + drow["YX_Py"].ToString() + "元<br>快递" + drow["YX_Kd"].ToString() + "元<br>EMS" + drow["YX_EMS"].ToString() + "元</td>");
				}
				V_n.Append("<td>" + HttpUtility.HtmlEncode(province(Convert.ToInt32(drow["YX_Sf"])) + province(Convert.ToInt32(drow["YX_Cs"]))) + "</td>");
				V_n.Append("<td>" + drow["YX_ViewNum"].ToString() + "</td>");
				V_n.Append("<td>" + HttpUtility.HtmlEncode(drow["YX_User"].ToString()) + "</td></tr>");
			}
			V_n.Append("</table>");
			return V_n.ToString();
		}

		/// <summary>商品页地址：静态模式（yx_openstart=1）为生成的 shops/ShowProduct_编号.html</summary>
		private string ProUrl(string id)
		{
			object os = GetValue("select top 1 yx_openstart from YX_Product");
			if (os != null && Convert.ToInt32(os) == 1)
			{
				return "{$Hope_SitUrl$}shops/ShowProduct_" + id + ".html";
			}
			return "{$Hope_SitUrl$}ShowProduct.aspx?YX_MID=" + id;
		}

		/// <summary>商品名称（链接）和价格的列表</summary>
		private string ProList(System.Collections.IEnumerable rows, int Tnum)
		{
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<ul>");
			int i = 0;
			foreach (DataRow drow in rows)
			{
				V_n.Append("<li><a href='" + ProUrl(drow["YX_ID"].ToString()) + "'>" + HttpUtility.HtmlEncode(newstr(drow["YX_ProductName"].ToString(), Tnum)) + "</a> <span class='font14'>" + drow["YX_ProPrice"].ToString() + "</span>元</li>");
				i++;
			}
			if (i == 0)
			{
				V_n.Append("<li><font color=red>无相关产品！</font></li>");
			}
			V_n.Append("</ul>");
			return V_n.ToString();
		}

		/// <summary>
		/// 帮助与公告（YX_WebHelp，后台 WebInfo/YX_WebHelp、Announce 维护）：TypeID 1 帮助，2 公告（只列设为显示的），
		/// 最新 row 条，标题与内容
		/// </summary>
		public string Hope_WebHelp(int TypeID, int row)
		{
			string sql = "select YX_TitleHelp,YX_TitleContent from YX_WebHelp where YX_TypeID=@type";
			if (TypeID == 2)
			{
				sql += " and YX_Disply=1";
			}
			sql += " order by YX_ID desc";
			DataTable t = GetTable(sql, 0, row > 0 ? row : 10, P("@type", TypeID));
			StringBuilder V_n = new StringBuilder();
			foreach (DataRow drow in t.Rows)
			{
				V_n.Append("<h3>" + HttpUtility.HtmlEncode(drow["YX_TitleHelp"].ToString()) + "</h3>");
				V_n.Append("<div>" + drow["YX_TitleContent"].ToString() + "</div>");
			}
			return V_n.ToString();
		}
		#endregion

		#region 分页
		/// <summary>Hope_PagePro_List 的分页行：n 当前起始行，PageNum 总数，linenum 每页行数，Par 分类参数名</summary>
		public string Pager(int n, int PageNum, int linenum, string Par)
		{
			return "<tr><td>" + PageLinks(n, PageNum, linenum, Par) + "</td></tr>";
		}

		/// <summary>分页链接：startnum 当前起始行，count 总数，size 每页行数</summary>
		public string Pager1(int startnum, int count, int size)
		{
			return PageLinks(startnum, count, size, null);
		}

		private string PageLinks(int start, int count, int size, string Par)
		{
			if (size <= 0)
			{
				size = 1;
			}
			if (start < 0)
			{
				start = 0;
			}
			HttpRequest req = HttpContext.Current.Request;
			StringBuilder q = new StringBuilder();
			foreach (string key in req.QueryString.AllKeys)
			{
				if (key == null || string.Equals(key, "startnum", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				q.Append(HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(req.QueryString[key]) + "&");
			}
			if (!string.IsNullOrEmpty(Par) && req.QueryString[Par] == null && !string.IsNullOrEmpty(req[Par]))
			{
				q.Append(HttpUtility.UrlEncode(Par) + "=" + HttpUtility.UrlEncode(req[Par]) + "&");
			}
			string link = req.Path + "?" + q.ToString() + "startnum=";
			int pages = (count + size - 1) / size;
			if (pages < 1)
			{
				pages = 1;
			}
			int cur = start / size + 1;
			if (cur > pages)
			{
				cur = pages;
			}
			StringBuilder sb = new StringBuilder();
			sb.Append("共" + count + "条 第" + cur + "/" + pages + "页 ");
			sb.Append("<a href='" + link + "0'>首页</a> ");
			if (cur > 1)
			{
				sb.Append("<a href='" + link + ((cur - 2) * size) + "'>上一页</a> ");
			}
			if (cur < pages)
			{
				sb.Append("<a href='" + link + (cur * size) + "'>下一页</a> ");
			}
			sb.Append("<a href='" + link + ((pages - 1) * size) + "'>尾页</a>");
			return sb.ToString();
		}
		#endregion

		#region 公用小方法
		/// <summary>截取前 len 个字</summary>
		public string newstr(string str, int len)
		{
			if (str == null)
			{
				return "";
			}
			if (len > 0 && str.Length > len)
			{
				return str.Substring(0, len);
			}
			return str;
		}

		/// <summary>剩余时间：发布时间 addtime 加有效天数 days 距现在</summary>
		public string sj(object addtime, int days)
		{
			if (addtime == null || addtime == DBNull.Value)
			{
				return "";
			}
			TimeSpan left = Convert.ToDateTime(addtime).AddDays(days) - DateTime.Now;
			if (left.TotalSeconds <= 0)
			{
				return "已结束";
			}
			return left.Days + "天" + left.Hours + "小时";
		}

		/// <summary>四舍五入到 digit 位小数</summary>
		public double C1Round(double value, int digit)
		{
			double vv = Math.Pow(10, digit);
			double v = value * vv;
			v += 0.5;
			return Math.Floor(v) / vv;
		}

		/// <summary>信用图标：YX_credit 中积分不超过 point 的最高等级</summary>
		public string credit(int point)
		{
			DataTable t = GetTable("select yx_map,yx_grade from YX_credit where yx_point<=@point order by yx_point desc", 0, 1, P("@point", point));
			if (t.Rows.Count == 0)
			{
				return "";
			}
			string map = t.Rows[0]["yx_map"].ToString().Trim().Replace('\\', '/').TrimStart('/');
			string grade = t.Rows[0]["yx_grade"].ToString();
			if (map == "")
			{
				return HttpUtility.HtmlEncode(grade);
			}
			return "<img src='" + Hope_SitUrl + map + "' alt='" + HttpUtility.HtmlAttributeEncode(grade) + "' border=0 align=absMiddle>";
		}

		/// <summary>QQ 在线咨询链接（属性用双引号：YX_Handle 把它放进 document.write('...') 的单引号字符串）</summary>
		public string dis_userQQ(int qq)
		{
			if (qq <= 0)
			{
				return "";
			}
			return "<a target=_blank href=\"http://wpa.qq.com/msgrd?v=3&uin=" + qq + "&site=qq&menu=yes\">QQ:" + qq + "</a>";
		}

		/// <summary>地区名称（YX_Area）</summary>
		public static string province(int id)
		{
			object o = GetValue("select YX_areaname from YX_Area where YX_id=@id", P("@id", id));
			return o == null ? "" : o.ToString();
		}

		/// <summary>商品分类 YX_ID 及其全部子分类的编号，逗号分隔</summary>
		public string YX_ParentPath(int YX_ID)
		{
			DataTable t = GetTable("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=@id", 0, 1, P("@id", YX_ID));
			if (t.Rows.Count == 0 || Convert.ToInt32(t.Rows[0]["YX_Child"]) == 0)
			{
				return YX_ID.ToString();
			}
			string strPath = t.Rows[0]["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
			DataTable c = GetTable("select YX_ID from YX_ProductClass where YX_ParentPath+',' like @path", 0, 0, P("@path", strPath + ",%"));
			StringBuilder Channel = new StringBuilder();
			foreach (DataRow row in c.Rows)
			{
				Channel.Append(Convert.ToInt32(row["YX_ID"]).ToString() + ",");
			}
			if (Channel.Length == 0)
			{
				return YX_ID.ToString();
			}
			return Channel.ToString(0, Channel.Length - 1);
		}

		public static void Show_Msg(string msg)
		{
			DrabeTra_fc.Show_Msg(msg);
		}

		public static void Show_Msg(string msg, string url)
		{
			DrabeTra_fc.Show_Msg(msg, url);
		}

		/// <summary>生成静态页：path 为物理路径，或以网站地址开头的地址</summary>
		public void SetHtml(StringBuilder sb, string path)
		{
			string file = path.Replace('\\', '/');
			string root = HttpRuntime.AppDomainAppPath.Replace('\\', '/').TrimEnd('/');
			string site = Hope_SitUrl;
			if (!file.StartsWith(root, StringComparison.OrdinalIgnoreCase) && file.StartsWith(site, StringComparison.OrdinalIgnoreCase))
			{
				file = root + "/" + file.Substring(site.Length).TrimStart('/');
			}
			string dir = Path.GetDirectoryName(file);
			if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
		}
		#endregion
	}
}
