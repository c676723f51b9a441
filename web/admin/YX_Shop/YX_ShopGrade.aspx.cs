/*
 * Sets the grade of one shop. The page lists YX_Store rows as radio choices, preselects the shop's
 * current YX_Shopdj value on first load, and writes the chosen value back on submit. The shop id
 * comes from the shopid query value and is kept in shopId for both the read and the update.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
public partial class Admin_YX_shop_YX_ShopGrade : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    int shopId = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // If shopid is missing or not an integer, the parse error is shown and shopId stays 0.
            shopId = int.Parse(Request.QueryString["shopid"]);
        }
        catch (Exception ex)
        {
            DrabeTra_fc.Show_Msg(ex.ToString());
        }
        if (!IsPostBack)
        {
            BindData();
            // Setting Text selects the radio item whose value equals the stored grade.
            rblShopGrade.Text = GetShopGrade().ToString();
        }
    }

    private void BindData()
    {
        string sql = "Select YX_ID,YX_Name from YX_Store";
        SqlDataReader dr = Exc_sql.Re_dr(sql);
        // The reader is bound directly and is closed once binding is done.
        try
        {
            rblShopGrade.DataSource = dr;
            rblShopGrade.DataTextField = "YX_Name";
            rblShopGrade.DataValueField = "YX_ID";
            rblShopGrade.DataBind();
        }
        finally
        {
            dr.Close();
        }
    }

    private int GetShopGrade()
    {
        string sql = "select YX_Shopdj from YX_Shop where YX_SHOPID=" + shopId;
        return Exc_sql.YX_Execint(sql);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        string strSql;
        // The chosen item's value, a YX_Store id, becomes the shop's grade, and the admin is then
        // sent to the shop list.
        strSql = "Update YX_Shop set YX_Shopdj=" + int.Parse(rblShopGrade.Text) + " where YX_SHOPID=" + shopId;
        Exc_sql.Executesql(strSql);
        Response.Redirect("YX_AdminShop.aspx");
    }
}
