/*
 * Lists every YX_Manage row in the YX_Dlist data list on the first request, and sets the page
 * title from the "http" application value on every request. Ret_Condition turns a status code into
 * display text: 0 shows as normal, and any other value as frozen.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;

public class Admin_YX_SystemMaster : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected DataList YX_Dlist;
    protected HtmlForm form1;
    protected Admin_Admin_Btm chp1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // A null "http" entry makes ToString throw here, before anything is bound.
        this.Page.Title = Application["http"].ToString();
        if (!Page.IsPostBack)
        {
            SolsaLio_DB ch_db = new SolsaLio_DB();
            string strSQL = "select * from YX_Manage";
            DataSet dsUser = ch_db.Db_ds(strSQL, "YX_Manage");
            YX_Dlist.DataSource = dsUser.Tables[0].DefaultView;
            YX_Dlist.DataBind();
        }
    }
    public string Ret_Condition(int i)
    {
        if (i == 0)
        {
            return "正常";
        }
        else
        {
            return "冻结";
        }
    }
}
