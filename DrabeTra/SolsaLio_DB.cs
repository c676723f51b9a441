using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
	/// <summary>
	/// 常用数据操作：数据集、按编号删除、站点设置（YX_WebInfo）读取、会员/店铺检查。
	/// 每个方法自己打开并关闭连接。
	/// </summary>
	public class SolsaLio_DB
	{
		/// <summary>执行查询，结果放进数据集中名为 table 的表</summary>
		public DataSet Db_ds(string sql, string table)
		{
			YX_sql exsql = new YX_sql();
			SqlDataAdapter da = new SqlDataAdapter(sql, exsql.con);
			DataSet ds = new DataSet();
			da.Fill(ds, table);
			return ds;
		}

		/// <summary>删除表 table 中 YX_ID=id 的记录</summary>
		public void YX_Del(string table, int id)
		{
			YX_sql exsql = new YX_sql();
			try
			{
				exsql.Open();
				SqlCommand cmd = new SqlCommand("delete from " + table + " where YX_ID=@YX_ID", exsql.con);
				cmd.Parameters.AddWithValue("@YX_ID", id);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				exsql.Close();
			}
		}

		/// <summary>执行 SQL（增删改）</summary>
		public void YX_ExecSql(string sql)
		{
			new YX_sql().YX_ExecSql(sql);
		}

		/// <summary>删除会员 userid 的商品，ids 为逗号分隔的商品编号（非数字的项略过）</summary>
		public void Deleteproduct(string ids, int userid)
		{
			List<string> names = new List<string>();
			YX_sql exsql = new YX_sql();
			SqlCommand cmd = new SqlCommand();
			foreach (string part in (ids ?? "").Split(','))
			{
				int id;
				if (int.TryParse(part.Trim(), out id))
				{
					string name = "@id" + names.Count;
					names.Add(name);
					cmd.Parameters.AddWithValue(name, id);
				}
			}
			if (names.Count == 0)
			{
				return;
			}
			cmd.CommandText = "delete from YX_Product where YX_ID in (" + string.Join(",", names.ToArray()) + ") and YX_Userid=@userid";
			cmd.Parameters.AddWithValue("@userid", userid);
			try
			{
				exsql.Open();
				cmd.Connection = exsql.con;
				cmd.ExecuteNonQuery();
			}
			finally
			{
				exsql.Close();
			}
		}

		/// <summary>站点名称（YX_WebInfo.YX_WebName），页面标题用</summary>
		public string System_Title()
		{
			object o = new YX_sql().YX_GetObj("select top 1 YX_WebName from YX_WebInfo");
			return (o == null || o == DBNull.Value) ? "" : o.ToString();
		}

		/// <summary>站点网址（YX_WebInfo.YX_WebUrl）</summary>
		public string System_Http()
		{
			object o = new YX_sql().YX_GetObj("select top 1 YX_WebUrl from YX_WebInfo");
			return (o == null || o == DBNull.Value) ? "" : o.ToString();
		}

		/// <summary>查询第一行第一列，以字符串返回（无记录或空值为 "0"，bit 值为 1/0）</summary>
		public static string Retint(string sql)
		{
			object o = new YX_sql().YX_GetObj(sql);
			if (o == null || o == DBNull.Value)
			{
				return "0";
			}
			if (o is bool)
			{
				return (bool)o ? "1" : "0";
			}
			return o.ToString();
		}

		/// <summary>会员 username 是否存在</summary>
		public static bool RetBoolUser(string username)
		{
			return Exists("select count(*) from YX_UserInfo where YX_User=@name", username);
		}

		/// <summary>会员 username 是否有店铺</summary>
		public static bool RetBoolUserShop(string username)
		{
			return Exists("select count(*) from YX_Shop where YX_ShopUser=@name", username);
		}

		private static bool Exists(string sql, string name)
		{
			YX_sql exsql = new YX_sql();
			try
			{
				exsql.Open();
				SqlCommand cmd = new SqlCommand(sql, exsql.con);
				cmd.Parameters.AddWithValue("@name", name ?? "");
				return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
			}
			finally
			{
				exsql.Close();
			}
		}
	}
}
