/*
 * Serves a page whose Page_Load does nothing. Its only logic is SetUrl, which creates a
 * SolsaLio_DB and returns the title string from System_Title unchanged.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class VipUser_YX_Sell : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    /////////////////////////标题开始
    public string SetUrl()
    {
        SolsaLio_DB bll = new SolsaLio_DB();
        string tit = bll.System_Title();
        return tit;
    }
    /////////////////////////标题结束
}
