// Replaces the forum library's configuration classes Discuz.Config.BaseConfigs,
// Discuz.Config.GeneralConfigs and Discuz.Config.GeneralConfigInfo, with only the members the
// site's login and logout pages use (table prefix, online timeout, cookie password key).
using System.Configuration;

namespace Discuz.Config
{
    /// <summary>Base settings of the forum database.</summary>
    public class BaseConfigs
    {
        /// <summary>Prefix of the forum's tables in the site's database ("dnt_", as VipReg also writes it).</summary>
        public static string GetTablePrefix
        {
            get { return "dnt_"; }
        }
    }

    /// <summary>The forum's general settings that the site reads.</summary>
    public class GeneralConfigInfo
    {
        /// <summary>Minutes after which an online-user row counts as gone.</summary>
        public int Onlinetimeout { get; set; }

        /// <summary>Key the login cookie's password value is encrypted with.</summary>
        public string Passwordkey { get; set; }
    }

    /// <summary>Reads the forum's general settings.</summary>
    public class GeneralConfigs
    {
        /// <summary>
        /// The settings from web.config appSettings: "ForumOnlinetimeout" (minutes, 10 when absent)
        /// and "ForumPasswordkey" (empty when absent).
        /// </summary>
        public static GeneralConfigInfo GetConfig()
        {
            GeneralConfigInfo info = new GeneralConfigInfo();
            int timeout;
            info.Onlinetimeout = int.TryParse(ConfigurationManager.AppSettings["ForumOnlinetimeout"], out timeout) && timeout > 0 ? timeout : 10;
            info.Passwordkey = ConfigurationManager.AppSettings["ForumPasswordkey"] ?? "";
            return info;
        }
    }
}
