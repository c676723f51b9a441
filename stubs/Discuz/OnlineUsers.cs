// Replaces the forum library's Discuz.Forum.OnlineUsers (DeleteRows, UpdateAction), working on
// dnt_online in the site's database.
using System;
using System.Data.SqlClient;
using Discuz.Common;

namespace Discuz.Forum
{
    /// <summary>The forum's list of users online (dnt_online).</summary>
    public class OnlineUsers
    {
        /// <summary>Removes the user's online rows (on logout).</summary>
        public static void DeleteRows(int userid)
        {
            ForumDb.Execute("delete from " + ForumDb.Table("online") + " where userid=@userid", "@userid", userid);
        }

        /// <summary>
        /// Marks the user as online doing the given action in the given forum (0: none): removes the
        /// rows not updated for timeout minutes, then updates the user's row, or adds one with the
        /// user's name and group from dnt_users and the client's IP.
        /// </summary>
        public static void UpdateAction(int userid, int action, int forumid, int timeout)
        {
            DateTime now = DateTime.Now;
            using (SqlConnection con = ForumDb.Open())
            {
                using (SqlCommand cmd = ForumDb.Command(con,
                    "delete from " + ForumDb.Table("online") + " where lastupdatetime<@expired",
                    "@expired", now.AddMinutes(-timeout)))
                {
                    cmd.ExecuteNonQuery();
                }

                int updated;
                using (SqlCommand cmd = ForumDb.Command(con,
                    "update " + ForumDb.Table("online") + " set action=@action, forumid=@forumid, ip=@ip, lastupdatetime=@now where userid=@userid",
                    "@action", action, "@forumid", forumid, "@ip", DNTRequest.GetIP(), "@now", now, "@userid", userid))
                {
                    updated = cmd.ExecuteNonQuery();
                }
                if (updated > 0)
                {
                    return;
                }

                string username = null;
                int groupid = 0;
                using (SqlCommand cmd = ForumDb.Command(con,
                    "select username, groupid from " + ForumDb.Table("users") + " where uid=@uid", "@uid", userid))
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    if (dr.Read())
                    {
                        username = dr["username"].ToString();
                        groupid = Convert.ToInt32(dr["groupid"]);
                    }
                }
                if (username == null)
                {
                    return;
                }

                using (SqlCommand cmd = ForumDb.Command(con,
                    "insert into " + ForumDb.Table("online") + " (userid, username, groupid, ip, action, forumid, lastupdatetime) values (@userid, @username, @groupid, @ip, @action, @forumid, @now)",
                    "@userid", userid, "@username", username, "@groupid", groupid, "@ip", DNTRequest.GetIP(),
                    "@action", action, "@forumid", forumid, "@now", now))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
