using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;

namespace DrabeTra
{
	/// <summary>
	/// 店铺与求购的动态标签：{#Hope_ShopList*...#}（品牌商城）、{#Hope_BuyPro_List*...#}（求购列表）、
	/// {#Hope_BuyPro_Comp#}（求购对比）。
	/// </summary>
	public partial class DrabeTra_CMS
	{
		/// <summary>
		/// 店铺列表：已开通（YX_ShopClass 不为 0）且未冻结（YX_ShopFlag=1）的最新 row 个店铺，名称截取 Tnum 字；
		/// start：0 全部，1 推荐（YX_ShopTJ=1）
		/// </summary>
		public string Hope_ShopList(int row, int Tnum, int start)
		{
			string sql = "select s.YX_ShopName,s.YX_ShopUser,u.YX_NickName from YX_Shop s inner join YX_UserInfo u on u.YX_UserID=s.YX_ShopUserID where s.YX_ShopClass<>0 and s.YX_ShopFlag=1";
			if (start == 1)
			{
				sql += " and s.YX_ShopTJ=1";
			}
			sql += " order by s.YX_CreateShopTime desc,s.YX_ShopID desc";
			DataTable t = GetTable(sql, 0, row > 0 ? row : 10);
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
			foreach (DataRow drow in t.Rows)
			{
				string url = "{$Hope_SitUrl$}showShop.aspx?uin=" + HttpUtility.UrlEncode(drow["YX_ShopUser"].ToString());
				V_n.Append("<tr><td><a href='" + url + "' target=_blank>" + HttpUtility.HtmlEncode(newstr(drow["YX_ShopName"].ToString(), Tnum)) + "</a></td>");
				V_n.Append("<td>掌柜：" + HttpUtility.HtmlEncode(drow["YX_NickName"].ToString()) + "</td></tr>");
			}
			if (t.Rows.Count == 0)
			{
				V_n.Append("<tr><td><font color=red>暂无店铺！</font></td></tr>");
			}
			V_n.Append("</table>");
			return V_n.ToString();
		}

		/// <summary>
		/// 求购列表：未过期的求购，每页 row 条，名称截取 Tnum 字；按请求的 ClassId（含子分类）和 searchpro（名称关键字）筛选，
		/// startnum 分页。每条带复选框 yx_id，供求购对比。
		/// </summary>
		public string Hope_BuyPro_List(int row, int Tnum)
		{
			HttpRequest req = HttpContext.Current.Request;
			if (row <= 0)
			{
				row = 20;
			}
			string where = " where b.YX_AddTime+b.YX_ProYxq>getdate()";
			List<SqlParameter> pars = new List<SqlParameter>();
			int classid;
			if (int.TryParse(req["ClassId"], out classid) && classid > 0)
			{
				List<string> names = new List<string>();
				names.Add("@c0");
				pars.Add(P("@c0", classid));
				foreach (string c in YX_ParentPath(classid).Split(','))
				{
					string name = "@c" + names.Count;
					names.Add(name);
					pars.Add(P(name, Convert.ToInt32(c)));
				}
				where += " and b.YX_Class in (" + string.Join(",", names.ToArray()) + ")";
			}
			string key = (req["searchpro"] ?? "").Trim();
			if (key != "")
			{
				where += " and b.YX_ProductName like @key";
				pars.Add(P("@key", "%" + key + "%"));
			}
			int startnum;
			if (!int.TryParse(req.QueryString["startnum"], out startnum) || startnum < 0)
			{
				startnum = 0;
			}
			int count = Convert.ToInt32(GetValue("select count(*) from YX_BuyProduct b" + where, CopyPars(pars)) ?? 0);
			DataTable t = GetTable("select b.YX_ID,b.YX_ProductName,b.YX_ProPrice,b.YX_KcNum,b.YX_AddTime,b.YX_ProYxq,u.YX_User,u.YX_NickName from YX_BuyProduct b left join YX_UserInfo u on u.YX_UserID=b.YX_UserID"
				+ where + " order by b.YX_AddTime desc,b.YX_ID desc", startnum, row, CopyPars(pars));
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='0' cellspacing='0' cellpadding='0'>");
			V_n.Append("<tr><td>对比</td><td>求购商品</td><td>求购价格</td><td>求购数量</td><td>买家</td><td>剩余时间</td></tr>");
			foreach (DataRow drow in t.Rows)
			{
				string id = drow["YX_ID"].ToString();
				V_n.Append("<tr><td><input type='checkbox' name='yx_id' value='" + id + "'></td>");
				V_n.Append("<td><a href='{$Hope_SitUrl$}ShowbuyProduct.aspx?YX_MID=" + id + "' target=_blank>" + HttpUtility.HtmlEncode(newstr(drow["YX_ProductName"].ToString(), Tnum)) + "</a></td>");
				V_n.Append("<td>" + drow["YX_ProPrice"].ToString() + "元</td><td>" + drow["YX_KcNum"].ToString() + "</td>");
				V_n.Append("<td><a href='{$Hope_SitUrl$}infouser.aspx?uin=" + HttpUtility.UrlEncode(drow["YX_User"].ToString()) + "' target=_blank>" + HttpUtility.HtmlEncode(drow["YX_NickName"].ToString()) + "</a></td>");
				V_n.Append("<td>" + sj(drow["YX_AddTime"], Convert.ToInt32(drow["YX_ProYxq"])) + "</td></tr>");
			}
			if (t.Rows.Count == 0)
			{
				V_n.Append("<tr><td colspan=6><font color=red>暂无求购信息！</font></td></tr>");
			}
			V_n.Append("<tr><td colspan=6>" + Pager1(startnum, count, row) + "</td></tr>");
			V_n.Append("</table>");
			return V_n.ToString();
		}

		private static SqlParameter[] CopyPars(List<SqlParameter> pars)
		{
			List<SqlParameter> copy = new List<SqlParameter>();
			foreach (SqlParameter p in pars)
			{
				copy.Add(P(p.ParameterName, p.Value));
			}
			return copy.ToArray();
		}

		/// <summary>求购对比：提交的 yx_id（逗号分隔）各占一列，逐项列出名称、价格、数量、新旧、地区、分类、买家、浏览次数、发布时间</summary>
		public string Hope_BuyPro_Comp()
		{
			List<DataRow> rows = new List<DataRow>();
			foreach (string s in (HttpContext.Current.Request.Form["yx_id"] ?? "").Split(','))
			{
				int id;
				if (!int.TryParse(s.Trim(), out id))
				{
					continue;
				}
				DataTable t = GetTable("select b.YX_ID,b.YX_ProductName,b.YX_ProPrice,b.YX_KcNum,b.YX_Yb,b.YX_Sf,b.YX_Cs,b.YX_ViewNum,b.YX_AddTime,u.YX_User,u.YX_NickName,c.YX_ClassName"
					+ " from YX_BuyProduct b left join YX_UserInfo u on u.YX_UserID=b.YX_UserID left join YX_ProductClass c on c.YX_ID=b.YX_Class where b.YX_ID=@id", 0, 1, P("@id", id));
				if (t.Rows.Count > 0)
				{
					rows.Add(t.Rows[0]);
				}
			}
			if (rows.Count == 0)
			{
				return "<font color=red>没有可对比的求购！</font>";
			}
			StringBuilder V_n = new StringBuilder();
			V_n.Append("<table width='100%' border='1' cellspacing='0' cellpadding='3'>");
			CompRow(V_n, "求购商品", rows, r => "<a href='{$Hope_SitUrl$}ShowbuyProduct.aspx?YX_MID=" + r["YX_ID"] + "'>" + HttpUtility.HtmlEncode(r["YX_ProductName"].ToString()) + "</a>");
			CompRow(V_n, "求购价格", rows, r => r["YX_ProPrice"] + "元");
			CompRow(V_n, "求购数量", rows, r => r["YX_KcNum"].ToString());
			CompRow(V_n, "新旧程度", rows, r =>
			{
				int yb = Convert.ToInt32(r["YX_Yb"]);
				return yb <= 1 ? "全新" : (yb == 2 ? "二手" : "陈列品");
			});
			CompRow(V_n, "所在地区", rows, r => HttpUtility.HtmlEncode(province(Convert.ToInt32(r["YX_Sf"])) + province(Convert.ToInt32(r["YX_Cs"]))));
			CompRow(V_n, "所属分类", rows, r => HttpUtility.HtmlEncode(r["YX_ClassName"].ToString()));
			CompRow(V_n, "买家", rows, r => "<a href='{$Hope_SitUrl$}infouser.aspx?uin=" + HttpUtility.UrlEncode(r["YX_User"].ToString()) + "'>" + HttpUtility.HtmlEncode(r["YX_NickName"].ToString()) + "</a>");
			CompRow(V_n, "浏览次数", rows, r => r["YX_ViewNum"].ToString());
			CompRow(V_n, "发布时间", rows, r => r["YX_AddTime"].ToString());
			V_n.Append("</table>");
			return V_n.ToString();
		}

		private static void CompRow(StringBuilder V_n, string title, List<DataRow> rows, Func<DataRow, string> cell)
		{
			V_n.Append("<tr><td width=80>" + title + "</td>");
			foreach (DataRow r in rows)
			{
				V_n.Append("<td>" + cell(r) + "</td>");
			}
			V_n.Append("</tr>");
		}
	}
}
