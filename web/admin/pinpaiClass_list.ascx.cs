/*
 * Renders product categories as an HTML select that can preselect several IDs at once. SelectID
 * takes a comma-separated ID list, NOSet disables the control and selectmore picks the layout. ss
 * reads the category table sorted by root and then by order, and marks every row whose ID appears
 * in the list. Unlike the single-value pickers, it writes no leading option valued 0.
 */
using System;
using DrabeTra;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_pinpaiClass_list : System.Web.UI.UserControl
{
    /// <summary>
    /// Comma-separated category IDs such as "3,7"; an empty string means no row is preselected.
    /// </summary>
    string YX_ID = "";
    int YX_Sel = 0;
	/// <summary>
	/// When this is 1, ss renders a plain single-choice select; any other value, including the
	/// default 0, renders an eight-row, 300px-wide multiple select.
	/// </summary>
	private int YX_selectmore;
    protected void Page_Load(object sender, EventArgs e)
    {
		
    }


    public string SelectID
    {
        set
        {
            YX_ID = value;
        }
    }

    public int NOSet
    {
        get
        {
            return YX_Sel;
        }
        set
        {
            YX_Sel = value;
        }
    }
	
	public int selectmore
    {
        get
        {
            return YX_selectmore;
        }
        set
        {
            YX_selectmore = value;
        }
    }
    public string ss()
    {
        YX_sql YX_db = new YX_sql();
        YX_db.Open();
        string YX_sqlSID = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        SqlCommand YX_cmd = new SqlCommand(YX_sqlSID, YX_db.con);
        SqlDataReader YX_dr = YX_cmd.ExecuteReader();
        String YX_Html = "";

		if (YX_selectmore == 1)
        {
       if (YX_Sel == 1)
        {
            YX_Html = "<select id=classroot name=classroot runat=server disabled >";
        }
        else
        {
            YX_Html = "<select id=classroot name=classroot runat=server >";
        }
        }
		else
		{
		  if (YX_Sel == 1)
        {
            YX_Html = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server disabled >";
        }
        else
        {
            YX_Html = "<select size=8 style='width:300px' multiple id=classroot name=classroot runat=server >";
        }
		}
        while (YX_dr.Read())
        {
            string YX_classRootName = null;
			// Each piece must parse with Convert.ToInt32, so a trailing comma such as "3,7,"
			// leaves an empty piece that throws FormatException.
			string[] YX_IDt = YX_ID.Split(',');
            YX_Html = YX_Html + "<option value=" + YX_dr["YX_ID"];
            // Splitting an empty string yields one empty piece that Convert.ToInt32 would reject,
            // so the match step is skipped when no IDs were given.
            if (YX_ID != "")
            {
			
			 foreach (string i in YX_IDt)
                {
                    // For SelectID "3,7" and a row with YX_ID 7, the loop reaches the second
                    // piece, appends selected and breaks, so the attribute is written only once.
                    if (Convert.ToInt32(i) == Convert.ToInt32(YX_dr["YX_ID"]))
                    {
                        YX_Html = YX_Html + "  selected=selected " ;
                        break;
                    }
                }
				}
				// The opening tag is closed here in both cases, after any selected attribute has
				// been added.
				YX_Html = YX_Html + " >";
            

            if ((Convert.ToInt16(YX_dr["YX_ParentID"]) == 0))
            {
                YX_Html = YX_Html + "&nbsp;" + YX_dr["YX_ClassName"].ToString();
            }
            else
            {
                // Depth sets the indent at two &nbsp; per level; for example, YX_DePath 1 gives
                // two &nbsp; before ├.
                int YX_Depath = Convert.ToInt16(YX_dr["YX_DePath"]);
                for (int i = 0; i < YX_Depath; i++)
                {
                    YX_classRootName = YX_classRootName + "&nbsp;&nbsp;";
                }
                YX_Html = YX_Html + YX_classRootName + "├" + YX_dr["YX_ClassName"].ToString();
            }
            YX_Html += "</option>";
        }
        // The reader and then the connection are closed once all rows have been written.
        YX_dr.Close();
        YX_db.Close();
        YX_Html += "</select>";
        return YX_Html;
    }
}
