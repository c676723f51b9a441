using System;
using System.Data.SqlClient;
using System.Web;

namespace DrabeTra
{
	/// <summary>
	/// 公共函数：提示信息、参数检查、字符串处理、后台登录检查。
	/// </summary>
	public class DrabeTra_fc
	{
		private const string MsgShownKey = "DrabeTra_fc.Show_Msg";

		/// <summary>
		/// 弹出提示后返回上一页，并结束本次请求（调用者把它当作检查失败时的出口）。
		/// </summary>
		public static void Show_Msg(string msg)
		{
			WriteMsgAndEnd("alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');history.back();");
		}

		/// <summary>
		/// 弹出提示后转到 url，并结束本次请求。
		/// </summary>
		public static void Show_Msg(string msg, string url)
		{
			WriteMsgAndEnd("alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
		}

		/// <summary>
		/// 只弹出提示，页面照常输出（调用者自己用 if/else 分开后续处理）。
		/// </summary>
		public static void Show_Msg2(string msg)
		{
			HttpContext.Current.Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');</script>");
		}

		//提示送出后不再输出任何内容：结束请求的中止若被调用者的 catch 接住（catch 里再提示“失败”、
		//写出异常信息、转向或重新抛出），浏览器收到的仍只有这一条提示
		private static void WriteMsgAndEnd(string script)
		{
			HttpContext context = HttpContext.Current;
			if (context.Items[MsgShownKey] == null)
			{
				context.Items[MsgShownKey] = true;
				context.Response.Write("<script>" + script + "</script>");
				context.Response.Flush();
				context.Response.SuppressContent = true;
			}
			context.Response.End();
		}

		/// <summary>是否为非负整数（全部为数字）</summary>
		public static bool RteNum(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return false;
			}
			foreach (char c in str)
			{
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>有值但不是数字时提示参数错误并结束请求；没有值时放过</summary>
		public static void Check_num(string str)
		{
			if (!string.IsNullOrEmpty(str) && !RteNum(str))
			{
				Show_Msg("参数错误！");
			}
		}

		/// <summary>转为整数，不是数字时返回 0</summary>
		public static int Checknumber(string str)
		{
			int n;
			if (RteNum(str) && int.TryParse(str, out n))
			{
				return n;
			}
			return 0;
		}

		/// <summary>含有非法字符（单引号、分号、--）时提示并结束请求</summary>
		public static void check_str(string str)
		{
			if (str == null)
			{
				return;
			}
			if (str.IndexOf('\'') >= 0 || str.IndexOf(';') >= 0 || str.IndexOf("--", StringComparison.Ordinal) >= 0)
			{
				Show_Msg("含有非法字符，请重新输入！");
			}
		}

		/// <summary>单引号加倍，使文字可放进带引号的 SQL 字符串</summary>
		public static string newstr(string str)
		{
			if (str == null)
			{
				return null;
			}
			return str.Replace("'", "''");
		}

		/// <summary>截取前 len 个字符</summary>
		public static string newstr(string str, int len)
		{
			if (str == null)
			{
				return "";
			}
			return str.Length > len ? str.Substring(0, len) : str;
		}

		/// <summary>按逗号拆分</summary>
		public static string[] ret_Arry(string str)
		{
			return ret_Arry(str, ',');
		}

		/// <summary>按 separator 拆分</summary>
		public static string[] ret_Arry(string str, char separator)
		{
			return (str ?? "").Split(separator);
		}

		/// <summary>按 | 拆分（管理员权限串如 1|0|1|...）</summary>
		public static string[] ret_Power(string str)
		{
			return (str ?? "").Split('|');
		}

		/// <summary>
		/// 后台登录检查：没有有效的管理员登录（adminlogin Cookie 缺失、用户名解不开、
		/// 管理员不存在或已冻结）时返回 true，调用者据此转到登录页。
		/// </summary>
		public static bool Exec_check()
		{
			HttpCookie cookie = HttpContext.Current.Request.Cookies["adminlogin"];
			if (cookie == null)
			{
				return true;
			}
			string admin = CHP.ProductPages.ProductCMS.Decrypt(cookie["yx_admin"]);
			if (string.IsNullOrEmpty(admin))
			{
				return true;
			}
			YX_sql exsql = new YX_sql();
			try
			{
				exsql.Open();
				SqlCommand cmd = new SqlCommand("select count(*) from YX_Manage where YX_AdminUser=@YX_AdminUser and YX_Stat=0", exsql.con);
				cmd.Parameters.AddWithValue("@YX_AdminUser", admin);
				return Convert.ToInt32(cmd.ExecuteScalar()) == 0;
			}
			finally
			{
				exsql.Close();
			}
		}

		/// <summary>删除 Cookie（让它过期）</summary>
		public void DropCookie(string name)
		{
			HttpCookie cookie = new HttpCookie(name);
			cookie.Expires = DateTime.Now.AddYears(-1);
			HttpContext.Current.Response.Cookies.Add(cookie);
		}
	}
}
