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


//上下排序
public partial class Admin_YX_Product_YX_UDClass : System.Web.UI.Page
{
    private YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
        //取得站点名称
        this.Page.Title = Application["http"].ToString();
        string YX_dic = Request.QueryString["Dic"];
        string YX_mid = Request.QueryString["YX_MID"];

        if (DrabeTra_fc.RteNum(YX_mid)) //是否为非法字符
        {
            SolsaLio_List MyList = new SolsaLio_List();
            string Sqlstr = "select * from YX_ProductClass where YX_ID=" + Convert.ToInt16(YX_mid) + "";
            string yx_url = JsString(Request.UrlReferrer == null ? "add.aspx" : Request.UrlReferrer.ToString());
            SolsaLio_DB myDb = new SolsaLio_DB();
            DataSet myds = myDb.Db_ds(Sqlstr, "temp1");

            int prevId = 0, nextId = 0, orderId = 1, rightchild = 0, rightcount = 0;
            string nowpath = "";
            prevId = System.Convert.ToInt16(myds.Tables["temp1"].Rows[0]["YX_PrevID"]);
            nextId = System.Convert.ToInt16(myds.Tables["temp1"].Rows[0]["YX_NextID"]);
            nowpath = myds.Tables["temp1"].Rows[0]["YX_ParentPath"].ToString() + "," + YX_mid.ToString();
            orderId = System.Convert.ToInt16(myds.Tables["temp1"].Rows[0]["YX_OrderID"]);
            rightchild = System.Convert.ToInt16(myds.Tables["temp1"].Rows[0]["YX_Child"]);
            if (rightchild > 0)
            {
                Sqlstr = "select count(*) from YX_ProductClass where YX_ParentPath+',' like '" + nowpath + ",%'";
                DataSet rightDs = myDb.Db_ds(Sqlstr, "temp4");
                rightcount = System.Convert.ToInt16(rightDs.Tables["temp4"].Rows[0][0]);
            }
            myds.Clear();
            if (YX_dic == "Up")//左侧侧页向上
            {
                if (prevId == 0)
                { //如果  当前的上一节点是0
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();
                }
                else if (nextId == 0)
                {
                    Sqlstr = "select * from YX_ProductClass where YX_ID=" + prevId + "";
                    DataSet myleft = myDb.Db_ds(Sqlstr, "temp2");
                    int leftOrderId = System.Convert.ToInt16(myleft.Tables["temp2"].Rows[0]["YX_OrderID"]); ;
                    int leftchild = System.Convert.ToInt16(myleft.Tables["temp2"].Rows[0]["YX_Child"]);
                    int leftPrevId = System.Convert.ToInt16(myleft.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int leftNextId = System.Convert.ToInt16(myleft.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string leftpath = myleft.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + prevId.ToString();
                    int leftcount = 0;
                    if (leftchild > 0)
                    {
                        Sqlstr = "select count(*) from YX_ProductClass where YX_ParentPath+',' like '" + leftpath + ",%'";
                        DataSet leftDs = myDb.Db_ds(Sqlstr, "temp3");
                        leftcount = System.Convert.ToInt16(leftDs.Tables["temp3"].Rows[0][0]);
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (orderId - 1 - leftcount) + ",YX_PrevID=" + leftPrevId + ",YX_NextID=" + prevId + " where YX_ID="
                             + YX_mid + "";
                    Exsql.Executesql(Sqlstr);
                    if (rightchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID-1-" + leftcount + " where YX_ParentPath+',' like '" + nowpath
                            + ",%'";
                        Exsql.Executesql(Sqlstr);
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (leftOrderId + rightcount + 1) + ",YX_PrevID=" + YX_mid + ",YX_NextID=0 where YX_ID=" + prevId + "";
                    Exsql.Executesql(Sqlstr);
                    if (leftchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+" + rightcount + " where YX_ParentPath+',' like '" + leftpath + ",%'";
                        Exsql.Executesql(Sqlstr);
                    }
                    Sqlstr = "update YX_ProductClass set YX_NextID=" + YX_mid + " where YX_ID=" + leftPrevId + "";
                    Exsql.Executesql(Sqlstr);
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();
                }
                else if (nextId != 0 && prevId != 0) // 如果  下一个不为0  并且 上一个也 不是为0
                {
                    Sqlstr = "select * from YX_ProductClass where YX_ID=" + prevId + "";
                    DataSet myleft = myDb.Db_ds(Sqlstr, "temp3");
                    int leftOrderId = System.Convert.ToInt16(myleft.Tables["temp3"].Rows[0]["YX_OrderID"]); ;
                    int leftchild = System.Convert.ToInt16(myleft.Tables["temp3"].Rows[0]["YX_Child"]);
                    int leftPrevId = System.Convert.ToInt16(myleft.Tables["temp3"].Rows[0]["YX_PrevID"]);
                    int leftNextId = System.Convert.ToInt16(myleft.Tables["temp3"].Rows[0]["YX_NextID"]);
                    string leftpath = myleft.Tables["temp3"].Rows[0]["YX_ParentPath"].ToString() + "," + prevId.ToString();
                    myleft.Clear();
                    int leftcount = 0;
                    if (leftchild > 0)
                    {
                        Sqlstr = "select count(*) from YX_ProductClass where YX_ParentPath+',' like '" + leftpath + ",%'";
                        DataSet ds_prv = myDb.Db_ds(Sqlstr, "temp_prv");
                        leftcount = System.Convert.ToInt16(ds_prv.Tables["temp_prv"].Rows[0][0]);
                        ds_prv.Clear();
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (orderId - 1 - leftcount) + ",YX_PrevID=" + leftPrevId + ",YX_NextID=" + prevId + " where YX_ID="
                             + YX_mid + "";
                    Exsql.Executesql(Sqlstr);
                    if (rightchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID-1-" + leftcount + " where YX_ParentPath+',' like '" + nowpath
                            + ",%'";
                        Exsql.Executesql(Sqlstr);
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (leftOrderId + rightcount + 1) + ",YX_PrevID=" + YX_mid + ",YX_NextID=" + nextId + " where YX_ID=" + prevId + "";
                    Exsql.Executesql(Sqlstr);
                    if (leftchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID+ 1+" + rightcount + " where YX_ParentPath+',' like '" + leftpath + ",%'";
                        Exsql.Executesql(Sqlstr);
                    }
                    Sqlstr = "update YX_ProductClass set YX_NextID=" + YX_mid + " where YX_ID=" + leftPrevId + "";
                    Exsql.Executesql(Sqlstr);

                    Sqlstr = "update YX_ProductClass set YX_PrevID=" + prevId + " where YX_ID=" + nextId + "";
                    Exsql.Executesql(Sqlstr);
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();

                }
            }
            else if (YX_dic == "Down")  //下移
            {
                if (nextId == 0)
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();
                }
                else if (prevId == 0)
                {
                    Sqlstr = "select * from YX_ProductClass where YX_ID=" + nextId + "";
                    DataSet myright = myDb.Db_ds(Sqlstr, "temp2");
                    int rightOrderId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int nextchild = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_Child"]);
                    int rightPrevId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int rightNextId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string rightpath = myright.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + nextId.ToString();
                    int nextcount = 0;
                    if (nextchild > 0)
                    {
                        Sqlstr = "select count(*) from YX_ProductClass where YX_ParentPath+',' like '" + rightpath + ",%'";
                        DataSet ds_right = myDb.Db_ds(Sqlstr, "temp3");
                        nextcount = System.Convert.ToInt16(ds_right.Tables["temp3"].Rows[0][0]);

                    }
                    SqlCommand myComm = new SqlCommand();
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (orderId + 1 + nextcount) + ",YX_PrevID=" + nextId + ",YX_NextID=" + rightNextId + " where YX_ID="
                              + YX_mid + "";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    if (rightchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID+1+" + nextcount + " where YX_ParentPath+',' like '" + nowpath
                            + ",%'";
                        myComm.CommandText = Sqlstr;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (rightOrderId - rightcount - 1) + ",YX_PrevID=0,YX_NextID=" + YX_mid + " where YX_ID=" + nextId + "";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    if (nextchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID- 1-" + rightcount + " where YX_ParentPath+',' like '" + rightpath + ",%'";
                        myComm.CommandText = Sqlstr;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                    }
                    Sqlstr = "update YX_ProductClass set YX_PrevID=" + YX_mid + " where YX_ID=" + rightNextId + " ";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();

                }
                else
                {
                    Sqlstr = "select * from YX_ProductClass where YX_ID=" + nextId + "";
                    DataSet myright = myDb.Db_ds(Sqlstr, "temp2");
                    int rightOrderId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_OrderID"]);
                    int nextchild = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_Child"]);
                    int rightPrevId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_PrevID"]);
                    int rightNextId = System.Convert.ToInt16(myright.Tables["temp2"].Rows[0]["YX_NextID"]);
                    string rightpath = myright.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + nextId.ToString();
                    myright.Clear();
                    int nextcount = 0;
                    if (nextchild > 0)
                    {
                        Sqlstr = "select count(*) from YX_ProductClass where YX_ParentPath+',' like '" + rightpath + ",%'";
                        DataSet ds_right = myDb.Db_ds(Sqlstr, "temp3");
                        nextcount = System.Convert.ToInt16(ds_right.Tables["temp3"].Rows[0][0]);
                        ds_right.Clear();
                    }
                    SqlCommand myComm = new SqlCommand();
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (orderId + 1 + nextcount) + ",YX_PrevID=" + nextId + ",YX_NextID=" + rightNextId + " where YX_ID="
                                + YX_mid + "";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    if (rightchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID+1+" + nextcount + " where YX_ParentPath+',' like '" + nowpath
                            + ",%'";
                        myComm.CommandText = Sqlstr;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                    }
                    Sqlstr = "update YX_ProductClass set YX_OrderID=" + (rightOrderId - rightcount - 1) + ",YX_PrevID=" + prevId + ",YX_NextID=" + YX_mid + " where YX_ID=" + nextId + "";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    if (nextchild > 0)
                    {
                        Sqlstr = "update YX_ProductClass set YX_OrderID=YX_OrderID- 1-" + rightcount + " where YX_ParentPath+',' like '" + rightpath + ",%'";
                        myComm.CommandText = Sqlstr;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                    }

                    Sqlstr = "update YX_ProductClass set YX_NextID=" + nextId + " where YX_ID=" + prevId + " ";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();

                    Sqlstr = "update YX_ProductClass set YX_PrevID=" + YX_mid + " where YX_ID=" + rightNextId + " ";
                    myComm.CommandText = Sqlstr;
                    myComm.Connection = Exsql.con;
                    myComm.ExecuteNonQuery();
                    Exsql.Close();
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + yx_url + "\"</script>");
                    Response.End();
                    Response.Write(nextcount);
                    Response.End();
                }
            }


        }
        }
        finally
        {
            Exsql.Close();
        }
    }

    //转换为脚本字符串内容
    private static string JsString(string value)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
        foreach (char c in value)
        {
            if (c == '\\' || c == '"' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                sb.AppendFormat("\\u{0:x4}", (int)c);
            else
                sb.Append(c);
        }
        return sb.ToString();
    }
}
