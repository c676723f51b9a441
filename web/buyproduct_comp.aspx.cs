/*
 * Renders the "BuyProduct_Comp" comparison page on first load. Unless Action is DelColl, a posted
 * yx_id field is required. An empty or absent one produces a prompt to choose products, with
 * default.aspx as target, and ends the request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;

public partial class buyproduct_comp : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Request["Action"] may come from the query string or the form, whereas yx_id is
            // checked only in the posted form.
            if (Request["Action"] != "DelColl")
            {
                if (System.Web.HttpContext.Current.Request.Form["yx_id"] == "" || System.Web.HttpContext.Current.Request.Form["yx_id"] == null)
                {
                    global::DrabeTra.DrabeTra_fc.Show_Msg("请选择要对比的商品", "default.aspx");
                    Response.End();
                }
            }
            string MyPageTemplate = "";
            StringBuilder debug_htmlout = new StringBuilder();
            DrabeTra.DrabeTra_CMS DrabeTra = new DrabeTra.DrabeTra_CMS();
            MyPageTemplate = DrabeTra.GetAllTag("BuyProduct_Comp");
            MyPageTemplate = DrabeTra.GetUserTag(MyPageTemplate);
            MyPageTemplate = DrabeTra.ReplaceHtmlTag(MyPageTemplate);
            MyPageTemplate = DrabeTra.GetStaticTag(MyPageTemplate);
            debug_htmlout.Append(MyPageTemplate);
            // Shared placeholders are cleared and the page type label is set to the comparison
            // title before the skin name is filled in.
            debug_htmlout.Replace("{$Hope_Context$}", "");
            debug_htmlout.Replace("{$Hope_Brand$}", "");
            debug_htmlout.Replace("{$Hope_Type$}", "商品对比-");
            debug_htmlout.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
            Response.Write(debug_htmlout.ToString());
        }
    }
}
