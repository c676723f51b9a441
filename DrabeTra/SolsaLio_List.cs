using System;
using System.Data.SqlClient;

namespace DrabeTra
{
	/// <summary>
	/// 栏目树操作。文章栏目（YX_Article_CMSClass）按 YX_OrderID 先序排列：一个栏目后面紧跟它的全部下级；
	/// 同级栏目用 YX_PrevID / YX_NextID 串起来（0 表示没有）。
	/// </summary>
	public class SolsaLio_List
	{
		/// <summary>
		/// 添加文章栏目。root 为上级栏目编号（0 为一级栏目），keywords / content 为栏目关键字与栏目页内容，
		/// channelId 为所属频道，pageType 为 1 时栏目显示为单页。
		/// </summary>
		public void Add_ArticleClass(int root, string name, string keywords, string content, int channelId, int pageType)
		{
			YX_sql exsql = new YX_sql();
			exsql.Open();
			try
			{
				int parentId = 0, depth = 0, rootId, prevId = 0, orderId;
				string parentPath = "0";
				SqlDataReader dr = null;
				if (root > 0)
				{
					dr = Reader(exsql, "select YX_RootID,YX_DePath,YX_ParentPath,YX_Child,YX_OrderID from YX_Article_CMSClass where YX_ID=@id", "@id", root);
				}
				if (dr != null && dr.Read())
				{
					//下级栏目：放在上级栏目最后一个下级（连同它的下级）之后
					parentId = root;
					rootId = Convert.ToInt32(dr["YX_RootID"]);
					depth = Convert.ToInt32(dr["YX_DePath"]) + 1;
					parentPath = dr["YX_ParentPath"].ToString() + "," + root;
					int child = Convert.ToInt32(dr["YX_Child"]);
					orderId = Convert.ToInt32(dr["YX_OrderID"]);
					dr.Close();
					if (child > 0)
					{
						prevId = Scalar(exsql, "select top 1 YX_ID from YX_Article_CMSClass where YX_ParentID=@id order by YX_OrderID desc", "@id", root);
						SqlCommand lastCmd = new SqlCommand("select max(YX_OrderID) from YX_Article_CMSClass where YX_ParentPath=@path or YX_ParentPath like @like", exsql.con);
						lastCmd.Parameters.AddWithValue("@path", parentPath);
						lastCmd.Parameters.AddWithValue("@like", parentPath + ",%");
						object lastObj = lastCmd.ExecuteScalar();
						int last = (lastObj == null || lastObj == DBNull.Value) ? 0 : Convert.ToInt32(lastObj);
						if (last > orderId)
						{
							orderId = last;
						}
					}
					//让出位置
					Exec(exsql, "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+1 where YX_OrderID>@order", "@order", orderId);
					orderId = orderId + 1;
				}
				else
				{
					if (dr != null)
					{
						dr.Close();
					}
					//一级栏目：排在最后
					rootId = Scalar(exsql, "select max(YX_RootID) from YX_Article_CMSClass", null, null) + 1;
					prevId = Scalar(exsql, "select top 1 YX_ID from YX_Article_CMSClass where YX_ParentID=0 order by YX_OrderID desc", null, null);
					orderId = Scalar(exsql, "select max(YX_OrderID) from YX_Article_CMSClass", null, null) + 1;
				}

				SqlCommand cmd = new SqlCommand("insert into YX_Article_CMSClass (YX_ClassName,YX_ParentID,YX_ParentPath,YX_DePath,YX_RootID,YX_Child,YX_PrevID,YX_NextID,YX_OrderID,YX_ChannelClass,YX_KeyWords,YX_PageContent,YX_PageType) values (@name,@parent,@path,@depth,@rootid,0,@prev,0,@order,@channel,@keywords,@content,@pagetype)", exsql.con);
				cmd.Parameters.AddWithValue("@name", name ?? "");
				cmd.Parameters.AddWithValue("@parent", parentId);
				cmd.Parameters.AddWithValue("@path", parentPath);
				cmd.Parameters.AddWithValue("@depth", depth);
				cmd.Parameters.AddWithValue("@rootid", rootId);
				cmd.Parameters.AddWithValue("@prev", prevId);
				cmd.Parameters.AddWithValue("@order", orderId);
				cmd.Parameters.AddWithValue("@channel", channelId);
				cmd.Parameters.AddWithValue("@keywords", keywords ?? "");
				cmd.Parameters.AddWithValue("@content", content ?? "");
				cmd.Parameters.AddWithValue("@pagetype", pageType);
				cmd.ExecuteNonQuery();

				int newId = Scalar(exsql, "select max(YX_ID) from YX_Article_CMSClass", null, null);
				if (prevId > 0)
				{
					SqlCommand link = new SqlCommand("update YX_Article_CMSClass set YX_NextID=@new where YX_ID=@prev", exsql.con);
					link.Parameters.AddWithValue("@new", newId);
					link.Parameters.AddWithValue("@prev", prevId);
					link.ExecuteNonQuery();
				}
				if (parentId > 0)
				{
					Exec(exsql, "update YX_Article_CMSClass set YX_Child=YX_Child+1 where YX_ID=@id", "@id", parentId);
				}
			}
			finally
			{
				exsql.Close();
			}
		}

		private static SqlCommand Command(YX_sql exsql, string sql, string parName, object value)
		{
			SqlCommand cmd = new SqlCommand(sql, exsql.con);
			if (parName != null)
			{
				cmd.Parameters.AddWithValue(parName, value);
			}
			return cmd;
		}

		private static SqlDataReader Reader(YX_sql exsql, string sql, string parName, object value)
		{
			return Command(exsql, sql, parName, value).ExecuteReader();
		}

		private static int Scalar(YX_sql exsql, string sql, string parName, object value)
		{
			object o = Command(exsql, sql, parName, value).ExecuteScalar();
			return (o == null || o == DBNull.Value) ? 0 : Convert.ToInt32(o);
		}

		private static void Exec(YX_sql exsql, string sql, string parName, object value)
		{
			Command(exsql, sql, parName, value).ExecuteNonQuery();
		}
	}
}
