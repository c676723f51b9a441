/*
 * Deletes the YX_Manage record whose number arrives in the YX_MId query value, then transfers to
 * YX_Success.html. An empty value goes back to YX_SystemMaster.aspx, and a value rejected by
 * DrabeTra_fc.RteNum gets an alert and a step back in history. Every exception is swallowed.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;


public class Admin_YX_DelMaster : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        SolsaLio_DB ch_db = new SolsaLio_DB();
        try
        {
            if (Request.QueryString["YX_MId"] == "")
            {
                Server.Transfer("YX_SystemMaster.aspx", false);
                Response.End();
            }
            if (!DrabeTra_fc.RteNum(Request.QueryString["YX_MId"]))
            {
                Response.Write("<script>alert('有非法字符！');history.back();</script>");
                Response.End();
            }
            // Reached only after both checks pass, because Server.Transfer and Response.End stop
            // the request.
            ch_db.YX_Del("YX_Manage", Convert.ToInt32(Request.QueryString["YX_MId"]));
            Server.Transfer("YX_Success.html");
        }
        catch (Exception ex)
        {
        }
    }
}
