// Replaces the forum library's Discuz.Forum.ForumUtils (WriteUserCookie, ClearUserCookie): the
// forum's login cookie "dnt".
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Discuz.Forum
{
    /// <summary>The forum's login cookie.</summary>
    public class ForumUtils
    {
        private const string CookieName = "dnt";

        /// <summary>
        /// Writes the cookie "dnt" (path /) that logs the user into the forum: values "userid" and
        /// "password" = Base64 of the user's stored password hash (dnt_users.password) encrypted with
        /// AES-128-CBC, key = MD5(UTF-8 passwordkey), IV = MD5 of the key. expires: days the cookie
        /// lasts; 0 makes it end with the browser session. Nothing is written for an unknown user.
        /// </summary>
        public static void WriteUserCookie(int uid, int expires, string passwordkey)
        {
            object password = ForumDb.Scalar(
                "select password from " + ForumDb.Table("users") + " where uid=@uid", "@uid", uid);
            if (password == null || password == DBNull.Value)
            {
                return;
            }
            HttpCookie cookie = new HttpCookie(CookieName);
            cookie.Path = "/";
            cookie.HttpOnly = true;
            cookie.Values["userid"] = uid.ToString();
            cookie.Values["password"] = Encrypt(password.ToString(), passwordkey ?? "");
            if (expires > 0)
            {
                cookie.Expires = DateTime.Now.AddDays(expires);
            }
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        /// <summary>Removes the forum login cookie (on logout).</summary>
        public static void ClearUserCookie()
        {
            HttpCookie cookie = new HttpCookie(CookieName);
            cookie.Path = "/";
            cookie.Values.Clear();
            cookie.Expires = DateTime.Now.AddYears(-1);
            HttpContext.Current.Response.AppendCookie(cookie);
        }

        private static string Encrypt(string text, string passwordkey)
        {
            using (MD5 md5 = MD5.Create())
            using (Aes aes = Aes.Create())
            {
                aes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(passwordkey));
                aes.IV = md5.ComputeHash(aes.Key);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform enc = aes.CreateEncryptor())
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    return Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
