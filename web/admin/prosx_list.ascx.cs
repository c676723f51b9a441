/*
 * Renders an HTML select of the YX_prosx rows with YX_parentid 0 that belong to the class given by
 * Classid, headed by a value-0 option. SelectID picks the row to preselect and NOSet set to 1
 * disables the list. Classid, SelectID and NOSet are plain fields read when ss() runs, so all
 * three must be set before calling it.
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


public partial class Admin_prosx_list : System.Web.UI.UserControl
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
    public int Classid
    {
        get { return C_id; }
        set { C_id = value; }
    }
    public string ss()
    {
        YX_sql exsql = new YX_sql();
        exsql.Open();
        // C_id is an int, so it is inserted as digits. With the default of 0, only rows whose
        // yx_Classid is 0 are listed.
        string strSql = "select * from YX_prosx where yx_Classid=" + C_id + " and YX_parentid=0";
        SqlCommand myCommand = new SqlCommand(strSql, exsql.con);
        SqlDataReader sdr = myCommand.ExecuteReader();
        string nametemp;
        string option = "";//多次使用的字符串变量

        if (YX_Sel == 1)
        {
            option = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";
        }
        else
        {
            option = "<select id=classroot name=classroot runat=server ><option value=0>&nbsp;&nbsp;作为参数名称&nbsp;&nbsp;</option>";
        }
        while (sdr.Read())
        {
            nametemp = null;
            // Each row's YX_ID is narrowed with Convert.ToInt16, which throws for values above
            // 32767.
            if (YX_ID == Convert.ToInt16(sdr["YX_ID"]))
            {
                option = option + "<option value=" + sdr["YX_ID"] + " selected=selected>";
            }
            else
            {
                option = option + "<option value=" + sdr["YX_ID"] + ">";
            }
            option = option + "&nbsp;" + sdr["YX_name"].ToString() + "";

            option += "</option>";
        }
        sdr.Close();
        exsql.Close();
        option += "</select>";
        return option;
    }
    private int YX_ID = 0;
    private int YX_Sel = 0;
    private int C_id = 0;
}
