/*
 * Renders the skin chooser: one SkinStyle radio button per YX_proskin row, valued by yx_id and
 * labelled by yx_skinname, with rows whose yx_default is 1 pre-checked.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;

public partial class VipUser_YX_proskin : System.Web.UI.UserControl
{
    YX_sql Ex_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
    }
     public string proskin()
    {
        string strsql = "select * from YX_proskin";
        System.Data.SqlClient.SqlDataReader dr = Ex_sql.Re_dr(strsql);
        string tes = "";
        string tep = "";
        while (dr.Read())
        {
            // Convert.ToInt32 throws if yx_default is DBNull, so the column must be filled.
            if (Convert.ToInt32(dr["yx_default"]) == 1)
            {
                tep = "checked";
            }
            else
            {
                tep = "";
            }
            // Buttons are joined with no separator, and an empty table yields an empty string.
            tes = tes + "<input name=SkinStyle type=radio value=" + dr["yx_id"] + " " + tep + ">" + dr["yx_skinname"] ;
        }
        dr.Close();
        return tes;
    }
}
