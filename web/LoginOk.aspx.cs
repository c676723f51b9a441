/*
 * Has an empty load handler, so the page adds no server-side behaviour of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class LoginOK : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
