/*
 * On every load, sends one fixed message through DrabeTramail.sendmail with a hard-coded SMTP
 * host, sender and recipient. The password is read from the TestMailPassword app setting.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class sendemall : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTraEmail.DrabeTramail xy = new DrabeTraEmail.DrabeTramail();
        xy.sendmail("smtp.163.com", "sender@mail.example", System.Configuration.ConfigurationManager.AppSettings["TestMailPassword"], "recipient@mail.example", "拷", "OK");

    }
}
