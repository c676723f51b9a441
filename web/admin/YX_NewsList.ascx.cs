/*
 * Builds an HTML select of every YX_NewsClass row, with non-root rows indented by depth to show
 * the tree. Rows are ordered by YX_RootID and then YX_OrderID, which keeps rows sharing a root
 * together. SelectID preselects the matching row and NOSet set to 1 disables the control. Both are
 * read when ss() runs, so they must be set before calling it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_NewsList : System.Web.UI.UserControl
{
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
    public int NOSet //取消选择联动

    {
        get { return YX_Sel; }
        set { YX_Sel = value; }
    }
    public string ss()
    {
        YX_sql exsql = new YX_sql();
        exsql.Open();
        string strSql = "select * from YX_NewsClass order by YX_RootID,YX_OrderID ";
        SqlCommand myCommand = new SqlCommand(strSql, exsql.con);
        SqlDataReader sdr = myCommand.ExecuteReader();
        string nametemp;
        string option = "";//多次使用的字符串变量
        int noid;//变量，表示循环执行主分类信息显示，使之固定
        if (YX_Sel == 1)
        {
            option = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        }
        else
        {
            option = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        }
        while (sdr.Read())
        {
            // nametemp is reset for each row so that indentation does not build up from one row to
            // the next.
            nametemp = null;
            if (YX_ID == Convert.ToInt16(sdr["YX_ID"]))
            {
                option = option + "<option value=" + sdr["YX_ID"] + " selected=selected>";
            }
            else
            {
                option = option + "<option value=" + sdr["YX_ID"] + ">";
            }
            // Rows with YX_ParentID 0 get a single space. Other rows get two non-breaking spaces
            // per YX_DePath level before a branch mark; for example, depth 2 gives four &nbsp;
            // followed by ├.
            if (Convert.ToInt16(sdr["YX_ParentID"]) == 0)
            {
                option = option + "&nbsp;" + sdr["YX_ClassName"].ToString() + "";
            }
            else
            {
                noid = Convert.ToInt16(sdr["YX_DePath"]);
                for (int i_sel = 0; i_sel < noid; i_sel++)
                {
                    nametemp += "&nbsp;&nbsp;";
                }
                option = option + nametemp + "├" + sdr["YX_ClassName"].ToString() + "";
            }
            option += "</option>";
        }
        sdr.Close();
        exsql.Close();
        // The closing tag is added after the loop, so an empty table still yields a complete list
        // holding only the value-0 option.
        option += "</select>";
        return option;
    }
    private int YX_ID = 0;
    private int YX_Sel = 0;
}
