/*
 * Checks that the shop owner named by the "username" request value has an active shop (yx_stat=1)
 * and redirects to the stored server address when none is found. Url and shopname hand that owner
 * name out to the page.
 */
using System;

using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public class VipUser_YX_SecondArea : System.Web.UI.Page
{
    SolsaLio_DB db = new SolsaLio_DB();
    YX_sql Exc_sql = new YX_sql();
    string sql = "";
    string username = "";//店铺用户名

    protected void Page_Load(object sender, EventArgs e)
    {
        username = HttpContext.Current.Request["username"];

        if(!this.Page.IsPostBack)
        {
        sql = "select yx_shopid from YX_Shop where yx_shopuser=@shopuser and yx_stat=1";
        Exc_sql.Open();
        SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
        cmd.Parameters.AddWithValue("@shopuser", (object)username ?? DBNull.Value);
        int E = Convert.ToInt32(cmd.ExecuteScalar());
        Exc_sql.Close();

        // A missing shop gives a null scalar, which Convert.ToInt32 turns into 0, so both "no
        // shop" and shop id 0 redirect.
        if (E == 0)
        {
            string address = Application["Server_name"].ToString();
            HttpContext.Current.Response.Redirect(address);
        }
        }

    }


 
    public string Url()
    {
        string url = "";
        // Builds the shop link from the site base address, e.g. base + "showshop.aspx?uin=" +
        // owner name.
        url = db.System_Http() + "showshop.aspx?uin=" + username + "";
        return url;
    }
 
    public string shopname()
    {
        string xx = "";
        xx = username;
        return xx;
     }
}
