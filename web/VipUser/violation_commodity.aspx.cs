/*
 * Lists the member's products with yx_zt 2 in a paged grid, with reason and take-down columns, and
 * lets the member delete them or set them back to yx_zt 0. Page_Load acts only on the first
 * request, so a delete arrives as a GET carrying del=del and submitdel=删除. Postbacks are handled
 * by Button2_Click and the pager, each of which rebinds through manage_band. Every statement is
 * limited to top_vip1.user_id.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Standny.WebControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text.RegularExpressions;//加入对正则表达式的引用

/// <summary>
///		violation_commodity 的摘要说明。
/// </summary>
public partial class VipUser_violation_commodity : System.Web.UI.Page
{
	private YX_sql Exc_sql = new YX_sql();

	protected void Page_Load(object sender, System.EventArgs e)
	{
		// 在此处放置用户代码以初始化页面

		if (!IsPostBack)
		{
			string dbdel;
			dbdel = "";
			if (Request["del"] != null)
			{
				dbdel = Request["del"].ToString();
			}
			//开始执行删除商品操作
			string submit22;
			submit22 = "";
			if (Request["submitdel"] != null)
			{
				submit22 = Request["submitdel"].ToString();
			}
			// A delete needs both del=del and submitdel=删除; otherwise the request only binds the
			// grid.
			if (dbdel == "del" && submit22.Equals("删除"))
			{
				if (Request["YX_CH"] == null)
				{
					DrabeTra_fc.Show_Msg("请选择要删除的商品");
					Response.End();
				}
				string id = Request["YX_CH"];
				int userid = top_vip1.user_id;
				SolsaLio_DB delpic = new SolsaLio_DB();
				// The checked list goes to Deleteproduct together with the member id.
				delpic.Deleteproduct(id, userid);
			}
			manage_band();
		}
	}
	//查询数据
    private void manage_band()
    {
        try
        {
            string dc_name;
            dc_name = "";
            int iorder;
            iorder = 1;
            string cj_name;
            cj_name = "";
            string tablestr, strFld, wherestr;
            int isdesc;
            tablestr = "YX_product";
            strFld = "YX_ID,YX_spic,YX_ProductName,YX_ProPrice,YX_progmfs,YX_xjsj,YX_wgyy,yx_xjzt";
            iorder = 1;
            isdesc = 1;
            wherestr = "yx_userid=" + top_vip1.user_id + " and yx_zt=2";
            if (Request.QueryString["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                // Search text is read only when it is present on the query string, then
                // URL-decoded; its quotes are doubled before it goes into the LIKE.
                dc_name = Server.UrlDecode(Request["sTitle"].ToString());
            }
            if (dc_name != "")
            {
                wherestr = wherestr + " and yx_productname like '%" + dc_name.Replace("'", "''") + "%'";
            }
            cj_name = "YX_addtime";
            iorder = 1;
            // The sort is fixed to YX_addtime with flag 1, and the search term is the only extra
            // filter.
            Pager.Paging(this.dg1, WebPager1, tablestr, "YX_addtime", iorder, cj_name, wherestr, WebPager1.PageSize, WebPager1.CurrentPageIndex, strFld);

        }
        catch (Exception Err_sql)
        {
            Response.Write(Err_sql.Message);
        }
        finally
        {
            Exc_sql.Close();

        }
	}

	private static bool IsIdList(string ids)
	{
		return ids != null && Regex.IsMatch(ids, @"^\s*\d+(\s*,\s*\d+)*\s*$");
	}

	protected void Button2_Click(object sender, System.EventArgs e)
	{
		//顶部替换按钮动作
		if (Request["YX_CH"] == null)
		{
			DrabeTra_fc.Show_Msg("请选择要操作的商品");
			Response.End();
		}
		string id = Request["YX_CH"];
		string upstr;
		upstr="update yx_product set YX_zt=0 where yx_id in ("+id+") and yx_userid="+top_vip1.user_id+"";
		try
		{
			// The update is run only when IsIdList accepts the list; either way the grid is
			// rebound, and a row set to yx_zt 0 drops out of this list.
			if (IsIdList(id))
			{
				Exc_sql.YX_ExecSql(upstr);
			}
			else
			{
				DrabeTra_fc.Show_Msg("参数错误");
			}
		}
		catch
		{
			DrabeTra_fc.Show_Msg("参数错误");
		}
		manage_band();

	}
	public string dispic(object url)
	{
		if (url == null)
		{
			return "<img src=../images/nopic.gif width=60 height=60>";
		}
		else
		{

			// The stored value is used as the src as it is, without a ../ prefix.
			return "<img src=" + url.ToString() + "  width=60 height=60>";
		}
	}
	public string gmfs(int gm)
	{
		if (gm == 1)
		{
			return "&nbsp;&nbsp;&nbsp;<font color=#ff6600>拍卖</font>";
		}
		else
		{
			return "";
		}
	}
	protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
	{
		// The index is set before rebinding, because manage_band reads CurrentPageIndex.
		WebPager1.CurrentPageIndex = e.NewPageIndex;
		manage_band();
	}

	//这些方法用来共享主题的头
	public string SetUrl()
	{
		SolsaLio_DB pic = new SolsaLio_DB();
		string url;
		url = pic.System_Title();
		return url;
	}
}
