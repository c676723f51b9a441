// Replaces the forum library's Discuz.Forum.LoginLogs (UpdateLoginLog, DeleteLoginLog): failed
// logins counted per IP in dnt_failedlogins of the site's database.
using System;
using System.Data.SqlClient;

namespace Discuz.Forum
{
    /// <summary>Failed forum logins per client IP (dnt_failedlogins).</summary>
    public class LoginLogs
    {
        /// <summary>
        /// Records a failed login from the IP: with update the IP's error count goes up by one,
        /// otherwise only its time is renewed; an IP with no row gets one (count 1).
        /// </summary>
        public static void UpdateLoginLog(string ip, bool update)
        {
            DateTime now = DateTime.Now;
            using (SqlConnection con = ForumDb.Open())
            {
                int updated;
                using (SqlCommand cmd = ForumDb.Command(con,
                    "update " + ForumDb.Table("failedlogins") + " set errcount=errcount+@add, lastupdate=@now where ip=@ip",
                    "@add", update ? 1 : 0, "@now", now, "@ip", ip ?? ""))
                {
                    updated = cmd.ExecuteNonQuery();
                }
                if (updated > 0)
                {
                    return;
                }
                using (SqlCommand cmd = ForumDb.Command(con,
                    "insert into " + ForumDb.Table("failedlogins") + " (ip, errcount, lastupdate) values (@ip, 1, @now)",
                    "@ip", ip ?? "", "@now", now))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Clears the IP's failed logins (after a successful login).</summary>
        public static void DeleteLoginLog(string ip)
        {
            ForumDb.Execute("delete from " + ForumDb.Table("failedlogins") + " where ip=@ip", "@ip", ip ?? "");
        }
    }
}
