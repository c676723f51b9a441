/*
 * Reassigns product classes in bulk. Page_Load reads every xlbid listed under lbid 33 in table
 * xlb, and for each one, update moves the products in that class to class 252. Each page load
 * performs these updates and takes no request parameters.
 */
using DrabeTra;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class updatetype : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Both values are fixed in code, so every load takes the onelb branch with cid 33.
        string upestr = "onelb";
        int cid = 33;
        //服务器连接
        SqlConnection myConnection = null;
        //SqlDataAdapter类 用于建立数据集和数据源之间的桥梁，可以用来检索和保存数据。
        //SqlDataAdapter类的构造器有多个版本，它的Fill（）方法可以用于填充数据集。
        myConnection = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["PriterenPath"]);
        string sort = "";

        if (upestr == "onelb")
        {
            //只刷新列表内容
            string aStrSql = "select xlbid from xlb where lbid=" + cid + "";
            SqlDataAdapter myCommand = new SqlDataAdapter(aStrSql, myConnection);
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet, "table");
            DataTable aTable = myDataSet.Tables[0];
            // Each returned xlbid is passed to update in turn, one UPDATE statement per row.
            for (int j = 0; j < aTable.Rows.Count; j++)
            {
                DataRow aRow = aTable.Rows[j];
                update(Convert.ToInt32(aRow[0]));

            }
        }
        else if (upestr == "twolb")
        {
            sort = "select slbid from slb where xlbid=" + cid + "";
            update(cid);
        }

    }
    /// <summary>
    /// Sets yx_class to cidyg (252) on every product currently in classid, creating a new YX_sql
    /// instance on each call; classid 0 is skipped.
    /// </summary>
    public void update(int classid)
    {
        //变更信息
        int cidyg = 252;//变更后的类型
        YX_sql Exc_sql = new YX_sql();
        if (classid != 0)
        {
            Exc_sql.Executesql("update yx_product set yx_class=" + cidyg + " where yx_class=" + classid + "");


        }
    }
}
