/*
 * Guards admin pages in Page_Init. With no adminlogin cookie it shows a timeout message that
 * points at the login page. With the cookie it denies access when the permission flag for the
 * column set through _Column is "0".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;


public partial class Admin_YX_CheckLogin : System.Web.UI.UserControl
{
    SolsaLio_DB db = new SolsaLio_DB();
    int Column = 1;

    public int _Column
    {
        set { Column = value; }

    }
    protected void Page_Init(object sender, EventArgs e)
    {
        try
        {
            if (Request.Cookies["adminlogin"] == null)
            {
                DrabeTra_fc.Show_Msg("登录超时，将跳转到登录!", "" + db.System_Http() + "/admin/index.aspx");

            }

            if (Request.Cookies["adminlogin"] != null)
            {
                string a_diction = Request.Cookies["adminlogin"]["yx_diction"];
                string[] power_info = DrabeTra_fc.ret_Power(a_diction);
                // Column is 1-based, so the default of 1 reads power_info[0]. A Column past the
                // array's length throws, and the general catch turns that into a redirect to the
                // login page; the ThreadAbortException raised by Response.End is rethrown instead,
                // so a denial is not turned into a redirect.
                int ser = Column - 1;
                if (power_info[ser] == "0")
                {
                    Response.Write("<script>alert('你没有权限查看，请联系管理员');history.go(-1);</script>");
                    Response.End();

                }

            }
        }
        catch (System.Threading.ThreadAbortException) { throw; }
        catch (Exception)
        {
            Response.Redirect("~/Admin/index.aspx");

        }
       
    }
}
