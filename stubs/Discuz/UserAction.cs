// Replaces the forum library's Discuz.Forum.UserAction (the action codes of online users), with the
// one action the site uses: Login.
namespace Discuz.Forum
{
    /// <summary>An action an online user is doing, stored in dnt_online.action.</summary>
    public class UserAction
    {
        /// <summary>Logging in.</summary>
        public static readonly UserAction Login = new UserAction(1);

        private readonly int actionID;

        private UserAction(int actionID)
        {
            this.actionID = actionID;
        }

        public int ActionID
        {
            get { return actionID; }
        }
    }
}
