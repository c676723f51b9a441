using System;
using System.Data.SqlClient;

namespace DrabeTra
{
	/// <summary>
	/// 会员相关的单字段读取。
	/// </summary>
	public class SolsaLio_ExcUser
	{
		/// <summary>
		/// 读取表 table 中 keyColumn=key 那条记录的 column 列；没有记录或空值时返回空串。
		/// </summary>
		public static object User_column(string table, object key, string column, string keyColumn)
		{
			YX_sql exsql = new YX_sql();
			try
			{
				exsql.Open();
				SqlCommand cmd = new SqlCommand("select top 1 " + column + " from " + table + " where " + keyColumn + "=@key", exsql.con);
				cmd.Parameters.AddWithValue("@key", key ?? "");
				object o = cmd.ExecuteScalar();
				return (o == null || o == DBNull.Value) ? "" : o;
			}
			finally
			{
				exsql.Close();
			}
		}
	}
}
