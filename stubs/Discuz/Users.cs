// Replaces the forum library's Discuz.Forum.Users (CheckPassword, GetShortUserInfo,
// UpdateOnlineTime, UpdateUserLastvisit), working on dnt_users in the site's database.
using System;
using System.Security.Cryptography;
using System.Text;
using Discuz.Entity;

namespace Discuz.Forum
{
    /// <summary>Forum user accounts (dnt_users).</summary>
    public class Users
    {
        /// <summary>
        /// The uid of the user with this name and password, or -1. The forum stores the password as
        /// the lower-case hex MD5 of its UTF-8 text (as the site's registration and login write it);
        /// with originalpassword the given password is plain text and is hashed first, otherwise
        /// it is already that hash.
        /// </summary>
        public static int CheckPassword(string username, string password, bool originalpassword)
        {
            string hash = originalpassword ? Md5Lower(password ?? "") : (password ?? "").ToLowerInvariant();
            object uid = ForumDb.Scalar(
                "select uid from " + ForumDb.Table("users") + " where username=@username and password=@password",
                "@username", username ?? "", "@password", hash);
            return uid == null || uid == DBNull.Value ? -1 : Convert.ToInt32(uid);
        }

        /// <summary>The user's group, or null when there is no such user.</summary>
        public static ShortUserInfo GetShortUserInfo(int uid)
        {
            object groupid = ForumDb.Scalar(
                "select groupid from " + ForumDb.Table("users") + " where uid=@uid", "@uid", uid);
            if (groupid == null || groupid == DBNull.Value)
            {
                return null;
            }
            ShortUserInfo info = new ShortUserInfo();
            info.Groupid = Convert.ToInt32(groupid);
            return info;
        }

        /// <summary>
        /// On logout: adds the minutes since the user's last visit (set at login by
        /// UpdateUserLastvisit) to the user's online time (dnt_users.oltime, in minutes).
        /// </summary>
        public static void UpdateOnlineTime(int uid)
        {
            object lastvisit = ForumDb.Scalar(
                "select lastvisit from " + ForumDb.Table("users") + " where uid=@uid", "@uid", uid);
            if (lastvisit == null || lastvisit == DBNull.Value)
            {
                return;
            }
            int minutes = (int)(DateTime.Now - Convert.ToDateTime(lastvisit)).TotalMinutes;
            if (minutes <= 0)
            {
                return;
            }
            ForumDb.Execute(
                "update " + ForumDb.Table("users") + " set oltime=oltime+@minutes where uid=@uid",
                "@minutes", minutes, "@uid", uid);
        }

        /// <summary>Records the time and IP of the user's visit (dnt_users.lastvisit, lastip).</summary>
        public static void UpdateUserLastvisit(int uid, string ip)
        {
            ForumDb.Execute(
                "update " + ForumDb.Table("users") + " set lastvisit=@lastvisit, lastip=@lastip where uid=@uid",
                "@lastvisit", DateTime.Now, "@lastip", ip ?? "", "@uid", uid);
        }

        /// <summary>Lower-case hex MD5 of the UTF-8 text.</summary>
        internal static string Md5Lower(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
