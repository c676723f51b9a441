using System;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// 后台商品列表 admin/YX_Product/AddProduct.aspx?YX_FS=Admin（Edit_Num.aspx 修改库存、删除后回到此页）：
/// 全站商品的名称、卖家、价格、库存，每行带修改库存与删除链接，分页。
/// </summary>
public partial class Admin_YX_Product_AddProduct : System.Web.UI.Page
{
	protected DataGrid dg1;

	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			bind();
		}
	}

	private void bind()
	{
		dg1.DataSource = new SolsaLio_DB().Db_ds("select p.YX_ID,p.YX_ProductName,u.YX_User,p.YX_ProPrice,p.YX_KcNum from YX_Product p left join YX_UserInfo u on u.YX_UserID=p.YX_UserID order by p.YX_ID desc", "YX_Product").Tables[0].DefaultView;
		dg1.DataBind();
	}

	protected void dg1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
	{
		dg1.CurrentPageIndex = e.NewPageIndex;
		bind();
	}
}
