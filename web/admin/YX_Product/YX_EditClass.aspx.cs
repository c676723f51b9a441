/*
 * Edits one product category, the YX_ProductClass row picked by YX_MID. On the first request it
 * sends invalid ids to an error page, sets the title from Application["http"], loads the row's
 * parent id and name, and then calls DataBind. Button1_Click saves the name, keywords and
 * description with a parameterized UPDATE. ss builds a disabled HTML select of every category,
 * indented by depth, with the loaded parent marked as selected. check_name tells whether another
 * category already uses a given name.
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
//修改栏目
public partial class Admin_YX_Product_YX_EditClaas : System.Web.UI.Page
{
    /// <summary>
    /// The field initializer runs when the page object is created; with no referrer,
    /// Convert.ToString returns an empty string.
    /// </summary>
    private string url = Convert.ToString(System.Web.HttpContext.Current.Request.UrlReferrer);
    /// <summary>
    /// The value is not kept in view state, so it is 0 again on every postback until the first-load
    /// path assigns it.
    /// </summary>
    private int YX_ParentID = 0;
    public void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            string YX_ClassID, sqlstr;
            // ToString throws a NullReferenceException when YX_MID is absent.
            YX_ClassID = Request.QueryString["YX_MID"].ToString();
            if (!DrabeTra_fc.RteNum(YX_ClassID))
            {
                // Server.Transfer ends this page's execution, so the row is not loaded for an id
                // that fails RteNum.
                Server.Transfer("../../erro.html", false);
            }
            //取得站点名称
            this.Page.Title = Application["http"].ToString();
            SolsaLio_DB myDb;
            myDb = new SolsaLio_DB();
            sqlstr = "select * from YX_ProductClass where YX_ID=" + Convert.ToInt16(YX_ClassID) + "";
            DataSet myds;
            myds = myDb.Db_ds(sqlstr, "temclass");
            // Row 0 must exist, so an id with no category throws here.
            YX_ParentID = Convert.ToInt16(myds.Tables["temclass"].Rows[0]["YX_ParentID"]);
            ClassName.Text = myds.Tables["temclass"].Rows[0]["YX_ClassName"].ToString();
            // DataBind runs after YX_ParentID is set, so binding expressions that call ss see the
            // loaded parent instead of 0.
            this.Page.DataBind();

        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        string YX_ClassID = Request.QueryString["YX_MID"].ToString();
        SolsaLio_DB myDb = new SolsaLio_DB();
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        // Only the id is concatenated, and it has already passed Convert.ToInt16; the user-entered
        // fields go in as parameters.
        string sqlstr = "update YX_ProductClass set YX_ClassName=@YX_ClassName,YX_KeysWord=@YX_KeysWord,YX_ClassTxt=@YX_ClassTxt where YX_ID=" + Convert.ToInt16(YX_ClassID) + "";
        SqlCommand myComm = new SqlCommand(sqlstr, Exsql.con);
        // Each VarChar parameter has a size (50, 200, 200), and longer strings are cut to that
        // length when they are sent.
        myComm.Parameters.Add(new SqlParameter("@YX_ClassName", SqlDbType.VarChar, 50));//所占空间
        myComm.Parameters.Add(new SqlParameter("@YX_KeysWord", SqlDbType.VarChar, 200));
        myComm.Parameters.Add(new SqlParameter("@YX_ClassTxt", SqlDbType.VarChar, 200));
        myComm.Parameters[0].Value = ClassName.Text;
        myComm.Parameters[1].Value = Keys_Words.Text;
        myComm.Parameters[2].Value = content1.Value;
        myComm.ExecuteNonQuery();
        Exsql.Close();
        // The alert runs in the browser after the connection is closed, and then the page goes to
        // add.aspx.
        Response.Write("<script>alert('操作成功！');location.href='add.aspx'</script>");

    }
    public string ss()
    {
        // Sorting by YX_RootID and then YX_OrderID keeps each root's categories together in their
        // stored order.
        string yxsql = "select * from YX_productClass order by YX_RootID,YX_OrderID ";
        YX_sql Exsql = new YX_sql();
        Exsql.Open();

        SqlCommand MyComm = new SqlCommand(yxsql, Exsql.con);
        System.Data.SqlClient.SqlDataReader MyReader = MyComm.ExecuteReader();
        string mystr = "";
        // The select is disabled, so the browser does not submit it; value 0 stands for a
        // top-level category.
        mystr = "<select id=classroot name=classroot runat=server disabled ><option value=0>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
        while (MyReader.Read())
        {
            string str = null;//str字符串用于管理栏目层
            // This branch runs only when both the parent id and the row's own YX_ID are 0, and it
            // adds a complete selected top-level option before the row's name.
            if (YX_ParentID == System.Convert.ToInt16(MyReader["YX_ID"]) && YX_ParentID == 0)
            {
                mystr = mystr + " <option value=0  selected>&nbsp;&nbsp;作为一级分类&nbsp;&nbsp;</option>";
            }
            else if (YX_ParentID == System.Convert.ToInt16(MyReader["YX_ID"]))
            {
                mystr = mystr + "<option value=" + MyReader["YX_ID"] + " selected>";
            }
            else
                mystr = mystr + "<option value=" + MyReader["YX_ID"] + ">";
            // Top-level rows get one &nbsp;, while the others get two per YX_DePath level plus ├,
            // so depth 2 gives four &nbsp; and then ├Name.
            if (System.Convert.ToInt16(MyReader["YX_ParentID"]) == 0)
                mystr = mystr + "&nbsp;" + MyReader["YX_ClassName"].ToString();
            else
            {
                int NowDepath = System.Convert.ToInt16(MyReader["YX_DePath"]);
                for (int i = 0; i < NowDepath; i++)
                {
                    str += "&nbsp;&nbsp;";
                }
                mystr = mystr + str + "├" + MyReader["YX_ClassName"].ToString();
            }
            mystr = mystr + "</option>";
        }
        // The reader is closed before its connection.
        MyReader.Close();
        Exsql.Close();
        mystr = mystr + "</select>";
        return mystr;
    }
    //判断分类名称是否重复
    public bool check_name(string classname, int classid)
    {
        // Returns true only when the count of other rows (YX_ID not equal to classid) with this
        // name is 0; a null name is sent as an empty string.
        YX_sql Exsql = new YX_sql();
        Exsql.Open();
        try
        {
            string yxsql = "select count(*) from YX_ProductClass where YX_ClassName=@YX_ClassName and YX_ID<>" + classid + "";
            SqlCommand MyComm = new SqlCommand(yxsql, Exsql.con);
            MyComm.Parameters.AddWithValue("@YX_ClassName", classname ?? "");
            int i = 0;
            i = System.Convert.ToInt16(MyComm.ExecuteScalar());
            if (i == 0)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        catch (Exception ex)
        {
            // On any error the message is written into the page, and the method returns false, the
            // same result as a duplicate name.
            Response.Write(ex.Message);
            return false;
        }
        finally
        {
            // finally closes the connection on every path, including the returns inside try.
            Exsql.Close();
        }
    }


}
