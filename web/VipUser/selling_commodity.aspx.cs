/*
 * Lists the signed-in member's products that are still on sale in a paged grid, and lets the
 * member delete, recommend, unrecommend or take down the checked items. Every request passes
 * through Page_Load, which first handles a delete request and then rebinds the grid through
 * manage_band. The pager handler also rebinds, while the three button handlers only run an update.
 * Checked product ids arrive as a comma list in YX_CH and are checked by IsIdList before being
 * spliced into an IN clause. Every statement is limited to rows whose yx_userid matches
 * top_vip1.user_id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Standny.WebControls;
using System.Data.SqlClient;
using System.IO;
using DrabeTra;
using System.Text.RegularExpressions;//加入对正则表达式的引用

/// <summary>
///		selling_commodity 的摘要说明。
/// </summary>
public partial class VipUser_selling_commodity : System.Web.UI.Page
{
	//在这引用数据库连接
	private YX_sql Exc_sql = new YX_sql();
	protected void Page_Load(object sender, System.EventArgs e)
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
		if (Request["submit22"] != null)
		{
			submit22 = Request["submit22"].ToString();
		}
		// A delete needs both del=del and the submit22 value 删除, so any other post of the form
		// only rebinds the grid.
		if (dbdel == "del" && submit22.Equals("删除"))
		{
			if (Request["YX_CH"] == null)
			{
				DrabeTra_fc.Show_Msg("请选择要删除的商品");
				Response.End();
			}
			string id = Request["YX_CH"];
			// The id list is spliced into SQL below, so it must pass IsIdList first.
			if (!IsIdList(id))
			{
				DrabeTra_fc.Show_Msg("参数错误");
				Response.End();
			}
			//删除图片，就要得到图片的路径
			int userid = top_vip1.user_id;
			// Only picture paths of the member's own rows are read, so files of products owned by
			// others are never removed, even if their ids are in the list.
			string poyx = "select YX_Spic from YX_Product where YX_ID in (" + id + ") and yx_userid=" + userid;
			SqlDataAdapter myCommand = new SqlDataAdapter(poyx, Exc_sql.con); // 创建SqlDataAdapter类的类实例。
			SqlCommand mycom = new SqlCommand(poyx);
			DataSet YX_ds;
			YX_ds = new DataSet();
			myCommand.Fill(YX_ds, "tbl");
			for (int i = 0; i < YX_ds.Tables[0].Rows.Count; i++)
			{
				string picurl = YX_ds.Tables[0].Rows[i][0].ToString();
				// Stored paths are relative to the folder above this page, e.g. upload/a.jpg maps
				// to that folder's upload\a.jpg; missing files are skipped so the row delete still
				// goes on.
				string imgurl = Server.MapPath("..\\") + picurl;
				if (System.IO.File.Exists(imgurl))
				{
					System.IO.File.Delete(imgurl);
				}
			}

			// Image files go first because their paths are read from the same rows that
			// Deleteproduct then handles with the same id list and member id.
			SolsaLio_DB delpic = new SolsaLio_DB();
			delpic.Deleteproduct(id, userid);
		}
		// This also runs on postbacks, so the grid is rebuilt on every request.
		manage_band();
	}
	//查询数据
    private void manage_band()
    {
        try
        {
            string dc_name;
            dc_name = "";
            int iorder, Repeatorder;
            iorder = 0;
            Repeatorder = 0;
            string cj_name;
            cj_name = "";
            string tablestr, strFld, wherestr;
            int isdesc;
            tablestr = "YX_product";
            strFld = "yx_id,YX_Spic,YX_ProductName,YX_progmfs,YX_Proyxq,YX_addtime,YX_ProPrice,YX_ViewNum,YX_KcNum,yx_comity";
            wherestr = "";
            //判断排序函数
            if (Request["iorder"] != "")
            {
                // A missing parameter gives null, which Convert.ToInt32 turns into 0; non-numeric
                // text throws and lands in the catch below, which writes the message instead of
                // the grid.
                iorder = Convert.ToInt32(Request["iorder"]);
            }

            if (Request["Repeat"] != "")
            {
                Repeatorder = Convert.ToInt32(Request["Repeat"]);
            }
            //开始判断搜索框是否输入
            if (Request["sTitle"] != null)
            {
                // Quotes are doubled so a title like O'Neil stays inside the LIKE literal; each
                // fragment starts with "and" because it is appended to the fixed filter passed to
                // Pager.Paging.
                wherestr = wherestr + " and yx_productname like '%" + Request["sTitle"].ToString().Replace("'", "''") + "%'";
            }
            //判断是否搜索重复内容
            if (Repeatorder != 0)
            {
                // Duplicate names are counted over the whole table, not just this member's rows;
                // the base filter then keeps only this member's products.
                wherestr += " and [YX_productname] in(select yx_productname from YX_product GROUP BY YX_productname HAVING (COUNT(*)>1))";
            }

            //开始判断下拉框排序
            if (iorder != 0)
            {
                // Odd codes set isdesc 1 and even codes 0 on the same column, e.g. iorder=4 gives
                // YX_proprice with 0; codes outside 1–8, and 0, fall back to YX_addtime with 1.
                switch (iorder)
                {
                    case 1://开始对发布日期小到大排序
                        cj_name = "YX_addtime";
                        isdesc = 1;
                        break;
                    case 2://开始对发布日期大到小排序
                        cj_name = "YX_addtime";
                        isdesc = 0;
                        break;
                    case 3://开始对价格小到大排序
                        cj_name = "YX_proprice";
                        isdesc = 1;
                        break;
                    case 4://开始对价格大到小排序
                        cj_name = "YX_proprice";
                        isdesc = 0;
                        break;
                    case 5://开始对浏览量小到大排序
                        cj_name = "YX_viewNum";
                        isdesc = 1;
                        break;
                    case 6://开始对浏览量大到小排序
                        cj_name = "YX_viewNum";
                        isdesc = 0;
                        break;
                    case 7://开始对库存小到大排序
                        cj_name = "YX_kcNum";
                        isdesc = 1;
                        break;
                    case 8://开始对库存大到小排序
                        cj_name = "YX_kcnum";
                        isdesc = 0;
                        break;
                    default:
                        cj_name = "YX_addtime";
                        isdesc = 1;
                        break;
                }
            }
            else
            {
                cj_name = "YX_addtime";
                isdesc = 1;
            }
            // The base filter keeps this member's rows with yx_zt 0, stock above zero and the time
            // since yx_addtime no longer than yx_proyxq; cj_name fills both sort slots.
            Pager.Paging(this.dg1, WebPager1, tablestr, cj_name, isdesc, cj_name, "getdate()-yx_addtime<=yx_proyxq and yx_userid=" + top_vip1.user_id + " and yx_zt=0 and yx_kcnum>0" + "" + wherestr + "", WebPager1.PageSize, WebPager1.CurrentPageIndex, strFld);

        }
        catch (Exception Err_sql)
        {
            Response.Write(Err_sql.Message);
        }
        finally
        {
            // The connection is closed after both success and error.
            this.Exc_sql.Close();

        }

	}

	private static bool IsIdList(string ids)
	{
		// Accepts one or more digit runs separated by commas with optional spaces, e.g. "3,
		// 17,42", and rejects empty text, trailing commas, signs or any other character.
		return ids != null && Regex.IsMatch(ids, @"^\s*\d+(\s*,\s*\d+)*\s*$");
	}

	//进行alter置顶设置
	protected void dg1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		//判断是否为标题
		if (e.Item.ItemIndex == -1) return;
		// Only data rows reach here. Each pair renders as name="value", so the last two become
		// onMouseOver=this.style.backgroundColor="#EDEBEF", a hover script.
		e.Item.Attributes.Add("bgcolor", "#EFFFDA");
		e.Item.Attributes.Add("style", "cursor:hand");
		e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
		e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

	}

	protected void Button1_Click(object sender, System.EventArgs e)
	{
		//顶部替换按钮动作
		if (Request["YX_CH"] == null)
		{
			DrabeTra_fc.Show_Msg("请选择要推荐的商品");
			Response.End();
		}
		string id = Request["YX_CH"];
		if (!IsIdList(id))
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
			return;
		}
		string upstr;
		// Marks the checked products as recommended with YX_sptj 1; Button5 writes 0 with the same
		// checks.
		upstr="update yx_product set YX_sptj=1 where yx_id in ("+id+") and yx_userid="+top_vip1.user_id+"";
		try
		{
			Exc_sql.YX_ExecSql(upstr);
			DrabeTra_fc.Show_Msg("设置成功","?");
		}
		catch
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
		}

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
		if (!IsIdList(id))
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
			return;
		}
		string upstr;
		// Setting YX_zt to 1 drops the items from this list, whose filter needs yx_zt 0.
		upstr="update yx_product set YX_zt=1 where yx_id in ("+id+") and yx_userid="+top_vip1.user_id+"";
		try
		{
			Exc_sql.YX_ExecSql(upstr);
			DrabeTra_fc.Show_Msg("设置成功","?");
		}
		catch
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
		}

	}
	public string dispic(string url)
	{
		string ur;
		ur = "";
		if (url != null && url != "")
		{
			// Paths get a ../ prefix, matching the folder layout used when deleting files; null or
			// empty gives the placeholder.
			ur = "<img src=../" + url.ToString() + " align=absmiddle  width=60 height=60>";
		}
		else
		{
			ur = "<img src='../images/nopic.gif' align=absmiddle width=60 height=60>";
		}
		return ur;
	}
	public string gmfs(int gm)
	{
		// Only the value 1 gets the auction label; any other value renders nothing.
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
		// The new index must be set before rebinding, since manage_band reads CurrentPageIndex.
		WebPager1.CurrentPageIndex = e.NewPageIndex;
		manage_band();
	}

	protected void Button5_Click(object sender, System.EventArgs e)
	{
		//顶部替换按钮动作
		if (Request["YX_CH"] == null)
		{
			DrabeTra_fc.Show_Msg("请选择要推荐的商品");
			Response.End();
		}
		string id = Request["YX_CH"];
		if (!IsIdList(id))
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
			return;
		}
		string upstr;
		upstr="update yx_product set YX_sptj=0 where yx_id in ("+id+") and yx_userid="+top_vip1.user_id+"";
		try
		{
			Exc_sql.YX_ExecSql(upstr);
			DrabeTra_fc.Show_Msg("设置成功","?");
		}
		catch
		{
			DrabeTra_fc.Show_Msg("参数错误","?");
		}

	}
	//这些方法用来共享主题的头
	public string SetUrl()
	{
		SolsaLio_DB pic = new SolsaLio_DB();
		string url;
		// Returns whatever System_Title gives, unchanged.
		url = pic.System_Title();
		return url;
	}
}
