using System;
using System.Data.SqlClient;
using System.Web;

namespace DrabeTra
{
	/// <summary>
	/// 会员发布信息时的检查：外部提交、是否已开店（认证会员）。
	/// </summary>
	public class YX_Save
	{
		/// <summary>
		/// 来路（http_referer）不是本站时提示并结束请求，禁止从站外提交。
		/// </summary>
		public static void External_submitted(string referer)
		{
			Uri from;
			string host = HttpContext.Current.Request.Url.Host;
			if (string.IsNullOrEmpty(referer)
				|| !Uri.TryCreate(referer, UriKind.Absolute, out from)
				|| !string.Equals(from.Host, host, StringComparison.OrdinalIgnoreCase))
			{
				DrabeTra_fc.Show_Msg("禁止从站外提交数据！");
			}
		}

		/// <summary>
		/// 检查会员是否已开店：未开店时提示并转到开店认证页（Vipuseryz.aspx），结束请求。
		/// </summary>
		public static int shopkd(int userid)
		{
			return shopkd(userid, false);
		}

		/// <summary>
		/// 会员可开店（已提交开店认证 YX_Authentication=2，或认证通过 =1）返回 0，否则返回 1；
		/// onlyReturn 为 false 时未开店会提示并转到开店认证页。
		/// </summary>
		public static int shopkd(int userid, bool onlyReturn)
		{
			int ret;
			YX_sql exsql = new YX_sql();
			try
			{
				exsql.Open();
				SqlCommand cmd = new SqlCommand("select count(*) from YX_UserInfo where YX_UserID=@userid and YX_Authentication in (1,2)", exsql.con);
				cmd.Parameters.AddWithValue("@userid", userid);
				ret = Convert.ToInt32(cmd.ExecuteScalar()) > 0 ? 0 : 1;
			}
			finally
			{
				exsql.Close();
			}
			if (ret != 0 && !onlyReturn)
			{
				DrabeTra_fc.Show_Msg("你还没有开通店铺，请先进行认证！", "Vipuseryz.aspx");
			}
			return ret;
		}

		/// <summary>同 shopkd(userid, onlyReturn != 0)</summary>
		public static int shopkd(int userid, int onlyReturn)
		{
			return shopkd(userid, onlyReturn != 0);
		}
	}
}
