/*
 * Footer control that shows tt minus ss in Lab_time and exposes the site title from DrabeTra_CMS
 * as Websitname. Both values are set as strings through s_time and end_time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class Admin_Admin_Btm : System.Web.UI.UserControl
{
    public double ss = 1;
    public double tt = 1;


    public string s_time
    {
        get { return ss.ToString(); }
        set { ss = Convert.ToDouble(value); }
    }
    public string end_time
    {
        get { return tt.ToString(); }
        set { tt = Convert.ToDouble(value); }
    }
    public string Websitname = ""; //网站名称


    protected void Page_Load(object sender, EventArgs e)
    {

        Lab_time.Text = (tt - ss).ToString();
        //获取网站信息名
        DrabeTra_CMS yx_con = new DrabeTra_CMS();
        Websitname = yx_con.Hope_Title;
    }
}
