using System;
using System.Data;
using System.Text;
using System.Web;
using DrabeTra;

/// <summary>
/// 购物车 ShoppingCart.aspx：一口价商品页“加入购物车”放入 Session["myCartTable"]（OrderOk 读取的各列），
/// Action=Add&amp;YX_ID=&amp;num= 加入（已有则加数量），Action=Update 按 num_商品编号 改数量（0 为移除），Action=Del&amp;YX_ID= 移除；
/// 页面（模板 ShoppingCart）列出购物车，结算表单提交到 OrderOk.aspx?flag=Add。
/// </summary>
public partial class ShoppingCart : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		DataTable cart = Session["myCartTable"] as DataTable;
		if (cart == null)
		{
			cart = new DataTable("myCartTable");
			cart.Columns.Add("YX_ProBianMa");
			cart.Columns.Add("YX_ProID", typeof(int));
			cart.Columns.Add("YX_ProName");
			cart.Columns.Add("YX_Price", typeof(double));
			cart.Columns.Add("ZK");
			cart.Columns.Add("YX_ShopPrice", typeof(double));
			cart.Columns.Add("YX_OrderProNum", typeof(int));
			cart.Columns.Add("TotalPrice", typeof(double));
		}
		string action = Request.QueryString["Action"];
		int id = DrabeTra_fc.Checknumber(Request["YX_ID"]);
		if (action == "Add")
		{
			int num = Math.Max(1, DrabeTra_fc.Checknumber(Request["num"]));
			DataRow[] had = cart.Select("YX_ProID=" + id);
			if (had.Length > 0)
			{
				SetNum(had[0], Convert.ToInt32(had[0]["YX_OrderProNum"]) + num);
			}
			else
			{
				SolsaLio_Product pro = new SolsaLio_Product();
				pro.SelectPro(id);
				if (pro.YXProductName == "")
				{
					DrabeTra_fc.Show_Msg("不存在该商品");
				}
				DataRow row = cart.NewRow();
				row["YX_ProBianMa"] = pro.YBMa;
				row["YX_ProID"] = id;
				row["YX_ProName"] = pro.YXProductName;
				row["YX_Price"] = pro.YXProPrice;
				row["ZK"] = pro.YXProDZ;
				row["YX_ShopPrice"] = pro.YXProPrice;
				cart.Rows.Add(row);
				SetNum(row, num);
			}
		}
		else if (action == "Update")
		{
			foreach (DataRow row in cart.Select())
			{
				int num = DrabeTra_fc.Checknumber(Request.Form["num_" + row["YX_ProID"]]);
				if (num > 0)
				{
					SetNum(row, num);
				}
				else
				{
					row.Delete();
				}
			}
		}
		else if (action == "Del")
		{
			foreach (DataRow row in cart.Select("YX_ProID=" + id))
			{
				row.Delete();
			}
		}
		cart.AcceptChanges();
		Session["myCartTable"] = cart.Rows.Count > 0 ? cart : null;
		if (action != null)
		{
			Response.Redirect("ShoppingCart.aspx");
		}
		if (cart.Rows.Count == 0)
		{
			DrabeTra_fc.Show_Msg("购物车中还没有商品", "Default.aspx");
		}

		StringBuilder lines = new StringBuilder();
		double sum = 0;
		foreach (DataRow row in cart.Rows)
		{
			lines.Append("<tr><td>" + HttpUtility.HtmlEncode(row["YX_ProBianMa"].ToString()) + "</td><td><a href=\"ShowProduct.aspx?YX_MID=" + row["YX_ProID"] + "\">" + HttpUtility.HtmlEncode(row["YX_ProName"].ToString()) + "</a></td><td>" + row["YX_Price"]
				+ "</td><td>" + HttpUtility.HtmlEncode(row["ZK"].ToString()) + "</td><td>" + row["YX_ShopPrice"] + "</td><td><input type=\"text\" name=\"num_" + row["YX_ProID"] + "\" value=\"" + row["YX_OrderProNum"] + "\" size=\"3\"></td><td>"
				+ row["TotalPrice"] + "</td><td><a href=\"ShoppingCart.aspx?Action=Del&amp;YX_ID=" + row["YX_ProID"] + "\">删除</a></td></tr>\n");
			sum += Convert.ToDouble(row["TotalPrice"]);
		}
		StringBuilder pay = new StringBuilder();
		foreach (DataRow row in DrabeTra_CMS.GetTable("select YX_HankName from YX_Onlinepayment where YX_UserID=0 and YX_HankOk=1 order by YX_ID", 0, 0).Rows)
		{
			pay.Append("<input type=\"radio\" name=\"1_rid\" value=\"" + HttpUtility.HtmlAttributeEncode(row[0].ToString()) + "\">" + HttpUtility.HtmlEncode(row[0].ToString()) + " ");
		}
		StringBuilder post = new StringBuilder();
		foreach (DataRow row in DrabeTra_CMS.GetTable("select YX_ID,YX_DowryType,YX_Qdprice from YX_Matches order by YX_ID", 0, 0).Rows)
		{
			post.Append("<input type=\"radio\" name=\"2_rid\" value=\"" + row[0] + "\">" + HttpUtility.HtmlEncode(row[1].ToString()) + "(" + row[2] + "元起) ");
		}

		DrabeTra_CMS cms = new DrabeTra_CMS();
		string html = cms.GetAllTag("ShoppingCart");
		html = cms.GetUserTag(html);
		html = cms.ReplaceHtmlTag(html);
		html = cms.GetStaticTag(html);
		StringBuilder sb = new StringBuilder(html);
		sb.Replace("{$Hope_ShopeCart$}", lines.ToString());
		sb.Replace("{$Hope_ProSumPrice$}", sum.ToString());
		sb.Replace("{$Hope_ProFKFS$}", pay.ToString());
		sb.Replace("{$Hope_ProPSFS$}", post.ToString());
		sb.Replace("{$Hope_Skin$}", cms.SitSkinName());
		Response.Write(sb.ToString());
	}

	/// <summary>数量与小计（售价乘数量）</summary>
	private static void SetNum(DataRow row, int num)
	{
		row["YX_OrderProNum"] = num;
		row["TotalPrice"] = Convert.ToDouble(row["YX_ShopPrice"]) * num;
	}
}
