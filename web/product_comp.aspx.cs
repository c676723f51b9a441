/*
 * Renders the product comparison page from the "Product_Comp" template on first load, rejecting
 * requests without a posted yx_id unless Action is DelColl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Text;

public class product_comp : System.Web.UI.Page
{
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this and write no output.
        if (IsPostBack == false)
        {
        if(Request["Action"] != "DelColl")
         {
        if(System.Web.HttpContext.Current.Request.Form["yx_id"] == "" || System.Web.HttpContext.Current.Request.Form["yx_id"] == null )
           {
            DrabeTra.DrabeTra_fc.Show_Msg("请选择要对比的商品");
            // Ending here keeps the template from rendering without a selection.
            Response.End();
          }
        }
        string MainCon = "";

        StringBuilder strReadPro = new StringBuilder();
        DrabeTra.DrabeTra_CMS CMs = new DrabeTra.DrabeTra_CMS();
        // Each tag pass works on the previous pass's output, so call order matters.
        MainCon = CMs.GetAllTag("Product_Comp");
        MainCon = CMs.GetUserTag(MainCon);
        MainCon = CMs.ReplaceHtmlTag(MainCon);
        MainCon = CMs.GetStaticTag(MainCon);
        strReadPro.Append(MainCon);
        // Runs after every tag pass, so skin placeholders those passes emit are also replaced.
        strReadPro.Replace("{$Hope_Skin$}", CMs.SitSkinName());
        Response.Write(strReadPro.ToString());

        }
}
}
