// Replaces the forum library's request helper Discuz.Common.DNTRequest (GetString, GetIP), as the
// site's login page calls it.
using System.Web;

namespace Discuz.Common
{
    /// <summary>Reads values of the current request.</summary>
    public class DNTRequest
    {
        /// <summary>The posted form value of that name, else the query-string value, else "".</summary>
        public static string GetString(string name)
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Form[name] ?? request.QueryString[name] ?? "";
        }

        /// <summary>The client's IP address.</summary>
        public static string GetIP()
        {
            string ip = HttpContext.Current.Request.UserHostAddress;
            return string.IsNullOrEmpty(ip) ? "127.0.0.1" : ip;
        }
    }
}
