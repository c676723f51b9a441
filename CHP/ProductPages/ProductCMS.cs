using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace CHP.ProductPages
{
	/// <summary>
	/// 会员登录 Cookie：名称 GetCookieName()，值 CH_userid（明文编号）、CH_username、CH_userrank（Encrypt 加密）。
	/// </summary>
	public class ProductCMS
	{
		private const string CookieName = "CHP_UserLogin";
		//DES 密钥与向量（本站常量）
		private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("YXShop08");
		private static readonly byte[] DesIV = Encoding.ASCII.GetBytes("YXMall08");

		public static string GetCookieName()
		{
			return CookieName;
		}

		/// <summary>DES 加密，结果为十六进制字符串（可直接放进 Cookie）</summary>
		public static string Encrypt(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text ?? "");
			byte[] enc;
			using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
			using (ICryptoTransform tr = des.CreateEncryptor(DesKey, DesIV))
			{
				enc = tr.TransformFinalBlock(data, 0, data.Length);
			}
			StringBuilder sb = new StringBuilder();
			foreach (byte b in enc)
			{
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>Encrypt 的逆运算；不是本站加密的值返回空串</summary>
		public static string Decrypt(string text)
		{
			if (string.IsNullOrEmpty(text) || text.Length % 16 != 0)
			{
				return "";
			}
			try
			{
				byte[] data = new byte[text.Length / 2];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
				}
				using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
				using (ICryptoTransform tr = des.CreateDecryptor(DesKey, DesIV))
				{
					return Encoding.UTF8.GetString(tr.TransformFinalBlock(data, 0, data.Length));
				}
			}
			catch (FormatException)
			{
				return "";
			}
			catch (CryptographicException)
			{
				return "";
			}
		}

		/// <summary>会员退出：让登录 Cookie 过期，并结束会话（登录时记下的 Session["username"]/["userid"]）</summary>
		public static void LoginOut()
		{
			HttpCookie cookie = new HttpCookie(CookieName);
			cookie.Values.Clear();
			cookie.Expires = DateTime.Now.AddYears(-1);
			HttpContext.Current.Response.AppendCookie(cookie);
			HttpContext.Current.Session.Abandon();
		}
	}
}
