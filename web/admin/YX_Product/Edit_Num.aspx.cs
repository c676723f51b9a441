/*
 * Shows and saves a product's stock number, and deletes a product, depending on the query-string
 * values YX_FS and YX_MID. On the first request with YX_FS=Admin_KC, it reads the product through
 * SolsaLio_Product and puts YXKcNum into the Edit_Num text box. With YX_FS=Del, it reads the
 * YX_Spic path from the row, deletes that file if it exists, removes the row through YX_Del and
 * redirects to AddProduct.aspx. Button3_Click later writes the typed value back as YX_KcNum for
 * the same YX_MID, so YX_MID must still be in the query string on postback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_Product_Edit_Num : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The load and delete run only on the first request, so on postback the text box keeps
        // what the user typed for Button3_Click.
        if (!IsPostBack)
        {
            //如果操作为编辑库存：
            if (Request.QueryString["YX_FS"] == "Admin_KC")
            {
                //如果是从编辑产品进入的话，进行判断取相应的值
                if (DrabeTra_fc.RteNum(Request.QueryString["YX_MID"]))
                {
                    SolsaLio_Product ClassManage = new SolsaLio_Product();
                    // Convert.ToInt16 throws an OverflowException for values outside
                    // -32768..32767, for example "40000".
                    int YX_id = Convert.ToInt16(Request.QueryString["YX_MID"]);
                    // Open must come before SelectPro, and YXKcNum is read before Close.
                    ClassManage.Open();
                    ClassManage.SelectPro(YX_id);
                    Edit_Num.Text = ClassManage.YXKcNum.ToString();
                    ClassManage.Close();
                }
                else
                {
                    // The script shows an alert and goes back in history, but the rest of the page
                    // still renders.
                    Response.Write("<script>alert('非法参数');history.back()</script>");
                }
            }
            //如果是删除的话：
            else if (Request.QueryString["YX_FS"] == "Del")
            {
                string id = Request.QueryString["YX_MID"];
                YX_sql Exsql = new YX_sql();
                /*-----------删除关联图片--------*/
                //链接SQL取出对应的要删除的图片路劲
                string sqlSmallPic = "select YX_Spic from YX_Product where YX_ID =@YX_ID";
                // The image path is read before the row is deleted, because afterwards it can no
                // longer be looked up.
                SqlDataAdapter myDapt = new SqlDataAdapter(sqlSmallPic, Exsql.con);
                myDapt.SelectCommand.Parameters.AddWithValue("@YX_ID", (object)id ?? DBNull.Value);
                SqlCommand myComm = new SqlCommand(sqlSmallPic);
                DataSet myDs = new DataSet();
                // Fill opens the connection itself when it is closed and closes it again, so no
                // Open call comes before it; when no row matches, Rows[0] below throws and nothing
                // is deleted.
                myDapt.Fill(myDs, "tbl");
                //删除相对应的图片 
                string imageSmallName = myDs.Tables[0].Rows[0][0].ToString();
                // The stored relative path is appended to the folder two levels above this page,
                // so a value such as YX_UpFile/Small/a.jpg maps below that folder.
                string imagePathSmall = Server.MapPath("..\\..\\") + imageSmallName;
                // A missing file is skipped, so the row is still deleted.
                if (System.IO.File.Exists(imagePathSmall))
                {
                    System.IO.File.Delete(imagePathSmall);
                }
                /*-----------删除产品--------*/
                SolsaLio_Product ClassManage = new SolsaLio_Product();
                ClassManage.Open();
                ClassManage.YX_Del("YX_Product", id);
                ClassManage.Close();
                Response.Redirect("AddProduct.aspx?YX_FS=Admin");
            }
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        int ip;
        int _id;
        string sqlstr;
        // An empty or non-numeric text box throws a FormatException here.
        ip = System.Convert.ToInt16(Edit_Num.Text);
        _id = Convert.ToInt16(Request.QueryString["YX_MID"]);
        // Both values are Int16 numbers at this point, so ip=15 and _id=7 give "update YX_Product
        // set YX_KcNum=15 where YX_ID=7".
        sqlstr = "update YX_Product set YX_KcNum=" + ip + " where YX_ID=" + _id + "";
        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        Exsql.Open();
        Exsql.YX_ExecSql(sqlstr);
        Response.Write("<script>alert('操作成功！');location.href='AddProduct.aspx?YX_FS=Admin';</script>");
        Exsql.Close();
    }
}
