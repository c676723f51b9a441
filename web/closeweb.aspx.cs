/*
 * Reads yx_webname and yx_jackclose from the first yx_webinfo row into the public webname and
 * webclose fields, which stay empty strings when the table has no rows.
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

public partial class closeweb : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string webname = "";
    public string webclose = "";
    protected void Page_Load(object sender, EventArgs e)
    {
         string sql = "select top 1 yx_webname,yx_jackclose from yx_webinfo";
         SqlDataReader dr = Exsql.Re_dr(sql);
         if (dr.Read())
         {
             webname = dr["yx_webname"].ToString();
             webclose = dr["yx_jackclose"].ToString();

         }
         // The reader is closed after at most one row has been read.
         dr.Close();
    }
}
