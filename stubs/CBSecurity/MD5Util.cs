// Replaces the ChinaBank online-payment library's cn.com.chinabank.CBSecurity.MD5Util (getMD5,
// verifyMD5), as payonline/chinabank/Send, Receive and AutoReceive use it: the pages join the
// fields and the key into one string; this signs it and checks a sign.
using System;
using System.Security.Cryptography;
using System.Text;

namespace cn.com.chinabank.CBSecurity
{
    /// <summary>MD5 signing of the ChinaBank payment strings.</summary>
    public class MD5Util
    {
        /// <summary>Upper-case hex MD5 of the string's UTF-8 bytes.</summary>
        public static string getMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>True when md5 is the sign of text (hex, either case).</summary>
        public static bool verifyMD5(string text, string md5)
        {
            return !string.IsNullOrEmpty(md5) && string.Equals(getMD5(text), md5.Trim(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
