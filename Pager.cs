using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// 分页绑定：取一页记录绑定到列表控件，并把总记录数告诉分页控件。
/// </summary>
public class Pager
{
	/// <summary>
	/// grid：DataGrid 或 DataList；pager：分页控件（RecordCount 由此设置）；
	/// table：表或视图；orderField / orderType：排序字段与方式（0 升序，非 0 降序）；
	/// keyField：主键（排序字段相同时按它排）；where：条件（不含 where，可为空）；
	/// pageSize / pageIndex：每页行数与页码（从 1 起）；fields：字段列表（空为全部）。
	/// </summary>
	public static void Paging(BaseDataList grid, Standny.WebControls.WebPager pager, string table, string orderField, int orderType, string keyField, string where, int pageSize, int pageIndex, string fields)
	{
		if (pageSize < 1)
		{
			pageSize = 10;
		}
		string cond = string.IsNullOrEmpty(where) || where.Trim() == "" ? "" : " where " + where;
		string cols = string.IsNullOrEmpty(fields) || fields.Trim() == "" ? "*" : fields;
		string dir = orderType == 0 ? " asc" : " desc";
		string order = "";
		if (!string.IsNullOrEmpty(orderField))
		{
			order = " order by " + orderField + dir;
			if (!string.IsNullOrEmpty(keyField) && !string.Equals(keyField, orderField, StringComparison.OrdinalIgnoreCase))
			{
				order += "," + keyField + dir;
			}
		}
		else if (!string.IsNullOrEmpty(keyField))
		{
			order = " order by " + keyField + dir;
		}

		YX_sql exsql = new YX_sql();
		int count = Convert.ToInt32(exsql.YX_GetObj("select count(*) from " + table + cond));
		int pageCount = count == 0 ? 1 : (count + pageSize - 1) / pageSize;
		if (pageIndex > pageCount)
		{
			pageIndex = pageCount;
		}
		if (pageIndex < 1)
		{
			pageIndex = 1;
		}

		//取前 pageIndex*pageSize 行，只留最后一页的 pageSize 行
		string sql = "select top " + (pageIndex * pageSize) + " " + cols + " from " + table + cond + order;
		SqlDataAdapter da = new SqlDataAdapter(sql, exsql.con);
		DataSet ds = new DataSet();
		da.Fill(ds, (pageIndex - 1) * pageSize, pageSize, "page");

		pager.PageSize = pageSize;
		pager.CurrentPageIndex = pageIndex;
		pager.RecordCount = count;
		grid.DataSource = ds.Tables.Contains("page") ? ds.Tables["page"].DefaultView : new DataView(new DataTable());
		grid.DataBind();
	}
}
