// Part of the stand-in for the forum library Discuz.*: the connection to the forum tables, which
// live in the site's own database (web.config appSettings "YXPath").
using System.Configuration;
using System.Data.SqlClient;

namespace Discuz.Forum
{
    /// <summary>Opens connections to the site's database and builds parameterised commands on the forum tables.</summary>
    internal static class ForumDb
    {
        /// <summary>Name of a forum table with the prefix, e.g. Table("users") = "dnt_users".</summary>
        internal static string Table(string name)
        {
            return Discuz.Config.BaseConfigs.GetTablePrefix + name;
        }

        internal static SqlConnection Open()
        {
            SqlConnection con = new SqlConnection(ConfigurationManager.AppSettings["YXPath"]);
            con.Open();
            return con;
        }

        /// <summary>A command with the parameters given as name, value pairs.</summary>
        internal static SqlCommand Command(SqlConnection con, string sql, params object[] nameValues)
        {
            SqlCommand cmd = new SqlCommand(sql, con);
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? System.DBNull.Value);
            }
            return cmd;
        }

        internal static int Execute(string sql, params object[] nameValues)
        {
            using (SqlConnection con = Open())
            using (SqlCommand cmd = Command(con, sql, nameValues))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(string sql, params object[] nameValues)
        {
            using (SqlConnection con = Open())
            using (SqlCommand cmd = Command(con, sql, nameValues))
            {
                return cmd.ExecuteScalar();
            }
        }
    }
}
