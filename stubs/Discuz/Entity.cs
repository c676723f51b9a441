// Replaces the forum library's entity Discuz.Entity.ShortUserInfo, with the one member the site's
// login page reads (Groupid).
namespace Discuz.Entity
{
    /// <summary>A forum user as Users.GetShortUserInfo reads it from dnt_users.</summary>
    public class ShortUserInfo
    {
        /// <summary>The user's group (dnt_users.groupid); group 8 is the one the site keeps from logging in.</summary>
        public int Groupid { get; set; }
    }
}
