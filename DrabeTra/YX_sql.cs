using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace DrabeTra
{
	/// <summary>
	/// 数据库访问层：连接串取 web.config appSettings 的 YXPath。
	/// con 由调用者 Open()/Close()；Re_dr 与存储过程在未打开时自行打开 con。
	/// YX_Execint / YX_GetObj / YX_ExecSql / Executesql 每次用自己的连接，
	/// 所以不必先 Open()，con 上的读取器未关闭时也能调用。
	/// </summary>
	public class YX_sql : IDisposable
	{
		/// <summary>存储过程参数（调用者直接给数组元素赋值）</summary>
		public struct YX_ProceducreParameter
		{
			public string L_strPName;				//参数名，如 @id
			public SqlDbType L_dbtPType;			//类型
			public int L_iPSize;					//长度
			public object L_obPValue;				//值
			public ParameterDirection L_pdDirection;	//方向
		}

		public SqlConnection con;

		public YX_sql()
		{
			con = new SqlConnection(ConnectionString);
		}

		private static string ConnectionString
		{
			get { return ConfigurationManager.AppSettings["YXPath"]; }
		}

		public void Open()
		{
			if (con.State == ConnectionState.Broken)
			{
				con.Close();
			}
			if (con.State == ConnectionState.Closed)
			{
				con.Open();
			}
		}

		public void Close()
		{
			if (con.State != ConnectionState.Closed)
			{
				con.Close();
			}
		}

		public void Dispose()
		{
			con.Dispose();
		}

		/// <summary>con 未打开时打开它，返回是否由本次打开</summary>
		private bool OpenIfClosed()
		{
			if (con.State == ConnectionState.Open)
			{
				return false;
			}
			Open();
			return true;
		}

		/// <summary>执行查询返回读取器；由本方法打开的连接在读取器关闭时一并关闭</summary>
		public SqlDataReader Re_dr(string sql)
		{
			bool opened = OpenIfClosed();
			SqlCommand cmd = new SqlCommand(sql, con);
			return opened ? cmd.ExecuteReader(CommandBehavior.CloseConnection) : cmd.ExecuteReader();
		}

		/// <summary>按编号读取表中一条记录（YX_ID=id）</summary>
		public SqlDataReader Re_dr(int id, string table)
		{
			bool opened = OpenIfClosed();
			SqlCommand cmd = new SqlCommand("select * from " + table + " where YX_ID=@YX_ID", con);
			cmd.Parameters.AddWithValue("@YX_ID", id);
			return opened ? cmd.ExecuteReader(CommandBehavior.CloseConnection) : cmd.ExecuteReader();
		}

		/// <summary>执行 SQL（增删改）</summary>
		public void YX_ExecSql(string sql)
		{
			using (SqlConnection c = new SqlConnection(ConnectionString))
			{
				c.Open();
				new SqlCommand(sql, c).ExecuteNonQuery();
			}
		}

		/// <summary>执行 SQL（增删改），同 YX_ExecSql</summary>
		public void Executesql(string sql)
		{
			YX_ExecSql(sql);
		}

		/// <summary>返回第一行第一列的整数值；无记录或空值返回 0</summary>
		public int YX_Execint(string sql)
		{
			object o = YX_GetObj(sql);
			if (o == null || o == DBNull.Value)
			{
				return 0;
			}
			return Convert.ToInt32(o);
		}

		/// <summary>返回第一行第一列；无记录返回 null</summary>
		public object YX_GetObj(string sql)
		{
			using (SqlConnection c = new SqlConnection(ConnectionString))
			{
				c.Open();
				return new SqlCommand(sql, c).ExecuteScalar();
			}
		}

		private SqlCommand ProcedureCommand(string procName, YX_ProceducreParameter[] pars)
		{
			SqlCommand cmd = new SqlCommand(procName, con);
			cmd.CommandType = CommandType.StoredProcedure;
			if (pars != null)
			{
				foreach (YX_ProceducreParameter p in pars)
				{
					SqlParameter sp = new SqlParameter(p.L_strPName, p.L_dbtPType, p.L_iPSize);
					sp.Direction = p.L_pdDirection;
					sp.Value = p.L_obPValue ?? DBNull.Value;
					cmd.Parameters.Add(sp);
				}
			}
			return cmd;
		}

		/// <summary>执行存储过程返回读取器；由本方法打开的连接在读取器关闭时一并关闭</summary>
		public SqlDataReader YX_PROCEDURE_DataReader(string procName, YX_ProceducreParameter[] pars)
		{
			bool opened = OpenIfClosed();
			SqlCommand cmd = ProcedureCommand(procName, pars);
			return opened ? cmd.ExecuteReader(CommandBehavior.CloseConnection) : cmd.ExecuteReader();
		}

		/// <summary>执行存储过程返回数据集</summary>
		public DataSet YX_PROCEDURE_DataSet(string procName, YX_ProceducreParameter[] pars)
		{
			bool opened = OpenIfClosed();
			try
			{
				SqlDataAdapter da = new SqlDataAdapter(ProcedureCommand(procName, pars));
				DataSet ds = new DataSet();
				da.Fill(ds);
				return ds;
			}
			finally
			{
				if (opened)
				{
					Close();
				}
			}
		}

		/// <summary>执行存储过程，返回过程的返回值（RETURN）</summary>
		public int YX_PROCEDURE_NonQuery(string procName, YX_ProceducreParameter[] pars)
		{
			bool opened = OpenIfClosed();
			try
			{
				SqlCommand cmd = ProcedureCommand(procName, pars);
				SqlParameter ret = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
				ret.Direction = ParameterDirection.ReturnValue;
				cmd.Parameters.Add(ret);
				cmd.ExecuteNonQuery();
				return (ret.Value == null || ret.Value == DBNull.Value) ? 0 : Convert.ToInt32(ret.Value);
			}
			finally
			{
				if (opened)
				{
					Close();
				}
			}
		}
	}
}
