// Replaces the forum library's Discuz.Forum.UserCredits (UpdateUserCredits): recomputes a user's
// credits in dnt_users of the site's database.
namespace Discuz.Forum
{
    /// <summary>Forum credits of a user.</summary>
    public class UserCredits
    {
        /// <summary>
        /// Sets the user's credits from the posts they made: credits = posts + 10 * digestposts
        /// (the forum's own credit formula is a forum setting the site never reads; this is the
        /// formula this stand-in uses).
        /// </summary>
        public static void UpdateUserCredits(int uid)
        {
            ForumDb.Execute(
                "update " + ForumDb.Table("users") + " set credits=posts+10*digestposts where uid=@uid", "@uid", uid);
        }
    }
}
