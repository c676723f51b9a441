/*
 * Builds the article category picker as an HTML select string from the YX_Article_CMSClass table.
 * Callers set SelectID to preselect a category and NOSet to lock the control, and then call ss. ss
 * opens its own connection and emits a fixed first option valued 0. It then adds one option per
 * category, with child rows indented by depth under their root.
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

public partial class Admin_NewsClass : System.Web.UI.UserControl
{
    /// <summary>
    /// Category ID that ss marks as selected; it holds 0 until SelectID is set.
    /// </summary>
    int YX_ID = 0;
    /// <summary>
    /// A value of 1 makes ss write a disabled select, which the browser shows but does not submit.
    /// </summary>
    int YX_Sel = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
      
    }


    public int SelectID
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
    /// <summary>
    /// Builds the article category dropdown as raw HTML. Rows are sorted by root and then by order, so
    /// each child appears after its root.
    /// </summary>
    public string ss()
    {
        YX_sql YX_db = new YX_sql();
        YX_db.Open();
        string YX_sqlSID = "select * from YX_Article_CMSClass order by YX_RootID,YX_OrderID ";
        SqlCommand YX_cmd = new SqlCommand(YX_sqlSID, YX_db.con);
        SqlDataReader YX_dr = YX_cmd.ExecuteReader();
        String YX_Html = "";

        if (YX_Sel == 1)
        {
            YX_Html = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";
        }
        else
        {
            YX_Html = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;所有新闻&nbsp;&nbsp;</option>";
        }

        while (YX_dr.Read())
        {
            string YX_classRootName = null;
            // IDs are read through Convert.ToInt16, so any ID above 32767 throws OverflowException
            // here.
            if (YX_ID == Convert.ToInt16(YX_dr["YX_ID"]))
            {
                YX_Html = YX_Html + "<option value=" + YX_dr["YX_ID"] + " selected=selected>";
            }
            else
            {
                YX_Html = YX_Html + "<option value=" + YX_dr["YX_ID"] + ">";
            }

            // A parent ID of 0 marks a top-level category, which is written with one &nbsp; and no
            // ├ mark.
            if ((Convert.ToInt16(YX_dr["YX_ParentID"]) == 0))
            {
                YX_Html = YX_Html + "&nbsp;" + YX_dr["YX_ClassName"].ToString();
            }
            else
            {
                // Each depth level adds two &nbsp;; for example, a row at YX_DePath 3 is written
                // as six &nbsp; followed by ├ and its name.
                int YX_Depath = Convert.ToInt16(YX_dr["YX_DePath"]);
                for (int i = 0; i < YX_Depath; i++)
                {
                    YX_classRootName = YX_classRootName + "&nbsp;&nbsp;";
                }
                YX_Html = YX_Html + YX_classRootName + "├" + YX_dr["YX_ClassName"].ToString();
            }
            YX_Html += "</option>";
        }
        // The reader is closed first so that the connection can then be released.
        YX_dr.Close();
        YX_db.Close();
        YX_Html += "</select>";
        return YX_Html;
    }
}
