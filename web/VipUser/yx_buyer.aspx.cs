/*
 * Lists the current member's buy-request products in a paged grid, lets the member change a row's
 * stock quantity inline and delete checked rows. manage_band builds the table, columns, filter and
 * sort order and hands them to Pager.Paging. Every grid and pager handler first sets edit or page
 * state and then calls manage_band again to rebind. The remaining public methods return HTML,
 * script, a title or an expiry time for display.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Web.Security;
using System.Data.SqlClient;
using DrabeTra;
using System.Collections.Generic;
using System.Web.UI.WebControls.WebParts;
using Standny.WebControls;

public partial class VipUser_yx_buyer : System.Web.UI.Page
{
    public VipUser_yx_buyer()
    {

    }

    /// <summary>
    /// Shared SQL helper: manage_band closes it after each bind, and the update and delete handlers
    /// run their statements through it.
    /// </summary>
    YX_sql Exc_sql = new DrabeTra.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the first request binds here; postbacks rebind from the event handlers after they
        // change edit row or page.
        if (IsPostBack == false)
        {
            manage_band();      
        }
      
    }

    /// <summary>
    /// Rebuilds the filter from the query string on every call, so search text and type survive
    /// postbacks via the URL. Rows are sorted by YX_addtime.
    /// </summary>
    private void manage_band()
    {
        try
        {
            string txseek = "";

            if (Request.QueryString["sTitle"] != null && Request.QueryString["sTitle"] != "")
            {
                txseek = Server.UrlDecode(Request["sTitle"].ToString());
            }

            string strId = "";
            string strTable;
            string strField;
            int strOrder;

            int ptype = 1;
            string sWhere;

            strOrder = 1;
            strTable = "yx_buyproduct";

            strField = "YX_ID,YX_spic,YX_ProductName,YX_Proyxq,YX_ProPrice,YX_ViewNum,YX_KcNum,YX_addtime";

            // Limits the list to the logged-in member's rows.
            sWhere = "yx_userid=" + top_vip1.user_id + "";

            if (Request["type"] != null)
            {
                // A non-numeric type throws and lands in the catch below; values other than 1 or 2
                // add no validity filter, so all rows are listed.
                ptype = Convert.ToInt32(Request["type"]);
            }


            if (ptype == 1)
            {
                // The time elapsed since yx_addtime is compared with yx_proyxq as days: a row
                // added 10 days ago with yx_proyxq 15 gives 10 <= 15, so it appears under type 1.
                sWhere += " and getdate()-yx_addtime<=yx_proyxq";
            }
            else
                if (ptype == 2)
            {
                sWhere += " and getdate()-yx_addtime>yx_proyxq";
            }

            if (txseek != "")
            {
                // Doubling single quotes keeps the search text inside the LIKE literal.
                sWhere = sWhere + " and yx_productname like '%" + txseek.Replace("'", "''") + "%'";
            }

            strId = "YX_addtime";
            strOrder = 1;

            //分页执行的SQL过程
            Pager.Paging(this.dg1, this.WebPager1, strTable, strId, strOrder, strId, sWhere, WebPager1.PageSize, WebPager1.CurrentPageIndex, strField);
        }
        catch (Exception err)
        {
            // Errors are written to the page as text instead of propagating.
            Response.Write(err.Message);
        }
        finally
        {
            Exc_sql.Close();
        }
    }


    public string dispic(string url)
    {
        string imgurl = "";
        if (url != null && url != "")
        {
            // The stored path is prefixed with ../ to reach the site root; a null or empty url
            // gets the placeholder image.
            imgurl = "<img src=../" + url.ToString() + " align=absmiddle  width=60 height=60>";
        }
        else
        {
            imgurl = "<img src='../images/nopic.gif' align=absmiddle width=60 height=60>"; ;
        }

        return imgurl;


    }

    /// <summary>
    /// Type 1 highlights top1 and LinkButton3, type 2 highlights top2 and LinkButton4; any other
    /// type returns an empty string.
    /// </summary>
    public string skin()
    {
        int ptype = 1;

        string str = "";
        if (Request["type"] != null)
        {
            ptype = Convert.ToInt32(Request["type"]);
        }

        if (ptype == 1)
        {
            str = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton3').className='toptitlehover';document.getElementById('LinkButton4').className='toptitle';</script>";

        }
        else
            if (ptype == 2)
        {
            str = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton3').className='toptitle';document.getElementById('LinkButton4').className='toptitlehover';</script>";

        }
        return str;
    }

    protected void dg1_EditCommand(object source, DataGridCommandEventArgs e)
    {

        // Setting the edit row and rebinding makes that row render its edit template.
        dg1.EditItemIndex = e.Item.ItemIndex;
        manage_band();
    }
    protected void dg1_CancelCommand(object source, DataGridCommandEventArgs e)
    {
        dg1.EditItemIndex = -1;
        manage_band();
    }

    protected void dg1_UpdateCommand(object source, DataGridCommandEventArgs e)
    {
        int txt_num = 0;
        TextBox TextBox1 = (TextBox)e.Item.FindControl("TextBox1");

        if (TextBox1.Text == "" || !int.TryParse(TextBox1.Text, out txt_num))
        {
            DrabeTra_fc.Show_Msg("请输入数正确的数量");
            return;
        }
        txt_num = Convert.ToInt32(TextBox1.Text);

        // Zero is rejected.
        if (txt_num == 0)
        {
            DrabeTra_fc.Show_Msg("数量不能为0,请填写正确");
            return;
        }

        // The row id is read from the first control of the second cell, so this depends on the
        // grid's column layout.
        int id = Convert.ToInt32(((DataBoundLiteralControl)e.Item.Cells[1].Controls[0]).Text);

        try
        {
            // The user id condition confines the update to the member's own rows.
            string strsql = "update yx_buyproduct set yx_kcnum=" + txt_num + " where yx_userid=" + top_vip1.user_id + " and yx_id=" + id + "";
            Exc_sql.YX_ExecSql(strsql);
            DrabeTra_fc.Show_Msg("修改成功！", "#");
        }
        catch
        {
            DrabeTra_fc.Show_Msg("参数错误");
        }

        // Edit mode is left and the grid rebound even after a failed update.
        dg1.EditItemIndex = -1;
        manage_band();
    }

    protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
    {
        // manage_band reads CurrentPageIndex, so it must be set before rebinding.
        WebPager1.CurrentPageIndex = e.NewPageIndex;
        manage_band();
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    public string SetUrl()
    {
        SolsaLio_DB ch = new SolsaLio_DB();
        string litel;
        litel = ch.System_Title();

        return litel;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Checked boxes sharing the name YX_CH arrive as one comma-joined value.
        if (Request.Form["YX_CH"] == null)
        {
            DrabeTra_fc.Show_Msg("请选择要删除的商品");
            return;
        }

        string fid = Request.Form["YX_CH"];
        int userid = top_vip1.user_id;

        List<string> ids = new List<string>();
        if (fid != null)
        {
            // Each part is parsed and re-rendered as an integer, and non-numeric parts are
            // dropped: "3, x,7" becomes "3,7".
            foreach (string part in fid.Split(','))
            {
                int idValue;
                if (int.TryParse(part.Trim(), out idValue))
                {
                    ids.Add(idValue.ToString());
                }
            }
        }
        fid = string.Join(",", ids.ToArray());

        string strsql = "delete from yx_buyproduct where yx_id in (" + fid + ") and yx_userid=" + userid + "";

        Exc_sql.Executesql(strsql);
        manage_band();
    }
    //显示失效时间
    protected DateTime sytime(object var, object var1)
    {
        // Expiry is the add time (var1) plus var days, for example the add time plus 15 days when
        // var is 15.
        return Convert.ToDateTime(var1).AddDays(Convert.ToInt32(var));
    }

}
