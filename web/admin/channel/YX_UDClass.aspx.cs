/*
 * Moves one class in YX_Article_CMSClass a place up or down among its siblings, picked by the
 * YX_MID and Dic query values. Siblings form a linked list through YX_PrevID and YX_NextID, and
 * YX_ParentPath holds each row's ancestor ids joined by commas. The arithmetic assumes YX_OrderID
 * numbers each subtree's rows consecutively right after its root. A move swaps the class with its
 * neighbour: each of the two, with its subtree, is renumbered by the other's subtree size plus
 * one, and then the links of both and of the outer neighbours are rewired. Each path ends by
 * writing an alert script that redirects to the class manager, then ending the response.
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

public partial class Admin_channel_YX_UDClass : System.Web.UI.Page
{
    /// <summary>
    /// Opened at the start of Page_Load. Every update below runs on its connection, while reads go
    /// through a separate SolsaLio_DB object.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
        // Application["http"] must be set, or ToString throws before any work is done.
        this.Page.Title = Application["http"].ToString();
        string dic = Request.QueryString["Dic"];
        string id = Request.QueryString["YX_MID"];
        // Nothing is moved unless RteNum accepts YX_MID.
        if (DrabeTra.DrabeTra_fc.RteNum(id))
        {
            //该类的信息
            DrabeTra.SolsaLio_List fch = new DrabeTra.SolsaLio_List();
            string str_sql = "select * from YX_Article_CMSClass where YX_ID=" + Convert.ToInt16(id) + "";

            // Every branch ends by alerting and redirecting here; a missing ChannelID becomes an
            // empty value.
            string ReturnStr = "YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + Uri.EscapeDataString(Request["ChannelID"] ?? "");

            //从数据库取出用于计算的数据
            DrabeTra.SolsaLio_DB db = new DrabeTra.SolsaLio_DB();
            // Db_ds returns the rows in a table under the given name, which the reads below look
            // up.
            DataSet myrs = db.Db_ds(str_sql, "temp1");
            int PrevID = 0;
            int NextID = 0;
            int mynum = 1;
            string ParentPath = "";
            int movenum = 0;
            int child = 0;
            // Rows[0] assumes the class exists. Values go through Convert.ToInt16, so any value
            // above 32767 throws OverflowException.
            PrevID = Convert.ToInt16(myrs.Tables["temp1"].Rows[0]["YX_PrevID"]);
            NextID = Convert.ToInt16(myrs.Tables["temp1"].Rows[0]["YX_NextID"]);
            // This is the path the class's descendants carry: its own path plus its id. For
            // example, YX_ParentPath "0,2" and id 5 give "0,2,5".
            ParentPath = myrs.Tables["temp1"].Rows[0]["YX_ParentPath"].ToString() + "," + id.ToString();
            mynum = Convert.ToInt16(myrs.Tables["temp1"].Rows[0]["YX_OrderID"]);
            child = Convert.ToInt16(myrs.Tables["temp1"].Rows[0]["YX_Child"]);
            if (child > 0)
            {
                // movenum counts all descendants. Adding a comma to both sides stops id 5 from
                // matching id 51: a child path "0,2,5" plus "," matches "0,2,5,%", while "0,2,51"
                // plus "," does not.
                str_sql = "select count(*) from YX_Article_CMSClass where YX_ParentPath+',' like '" + ParentPath + ",%'";
                DataSet temp = db.Db_ds(str_sql, "temp4");
                movenum = Convert.ToInt16(temp.Tables["temp4"].Rows[0][0]);
            }
            // The values are already copied into locals, so the DataSet is no longer needed.
            myrs.Clear();
            //向上移
            if (dic == "Up")
            {
                //取出上一个
                if (PrevID == 0)
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                    // Response.End stops the request here, so nothing after it in this page runs except the finally block.
                    Response.End();
                }
                else
                {
                    // Class C is last among its siblings and P is the sibling before it. C and its
                    // subtree move up to take the start of P's block of order numbers, and P and
                    // its subtree follow after them.
                    if (NextID == 0)
                    {
                        str_sql = "select * from YX_Article_CMSClass where YX_ID=" + PrevID + "";
                        DataSet myrs2 = db.Db_ds(str_sql, "temp2");
                        int OrderID = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_OrderID"]);
                        int child2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_Child"]);
                        int PrevID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_PrevID"]);
                        int NextID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_NextID"]);
                        string ParentPath2 = myrs2.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + PrevID.ToString();

                        int movenum2 = 0;
                        // movenum2 is the size of P's subtree, which is how far C's block shifts
                        // up beyond the one place P itself takes.
                        if (child2 > 0)
                        {
                            str_sql = "select count(*) from YX_Article_CMSClass where YX_ParentPath+',' like '" + ParentPath2 + ",%'";
                            DataSet temp = db.Db_ds(str_sql, "temp3");
                            movenum2 = Convert.ToInt16(temp.Tables["temp3"].Rows[0][0]);
                        }

                        SqlCommand myComm = new SqlCommand();

                        // Worked through: P at 10 with two descendants (movenum2 2) and C at 13
                        // with one (movenum 1) give C 13-1-2=10 and its descendant 14-3=11. P gets
                        // 10+1+1=12 and its descendants 13 and 14, so the five rows still fill 10
                        // to 14. C also takes P's old previous sibling and points forward to P.
                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (mynum - 1 - movenum2) + ",YX_PrevID=" + PrevID2 + ",YX_NextID=" + PrevID + " where YX_ID=" + id;   //变动下级
                        myComm.CommandText = str_sql;
                        // The updates run one at a time; if one throws, the earlier ones stay
                        // applied and the finally closes the connection.
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        if (child > 0)
                        {
                            // C's descendants shift up by the same amount as C: one for P plus P's
                            // subtree.
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID-1-" + movenum2 + " where YX_ParentPath+',' like '" + ParentPath + ",%'";   //变动上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }



                        // P becomes the last sibling, with C before it.
                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (OrderID + movenum + 1) + ",YX_PrevID=" + id + ",YX_NextID=0 where YX_ID=" + PrevID;
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        if (child2 > 0)
                        {
                            // P's descendants shift down by C's subtree size plus one for C
                            // itself.
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+ 1+" + movenum + " where YX_ParentPath+',' like '" + ParentPath2 + ",%'";    //变动上级的上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        // The sibling that was before P now points forward to C.
                        str_sql = "update YX_Article_CMSClass set YX_NextID=" + id + " where YX_ID=" + PrevID2;  //变动连接

                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                        Response.End();
                    }
                    else
                    {
                        //只有查询出上一个ID是才执行一下代码
                        str_sql = "select * from YX_Article_CMSClass where YX_ID=" + PrevID + "";
                        // C has siblings on both sides. The order numbers move as in the branch
                        // above, but P also takes C's old next sibling, and that sibling links
                        // back to P.
                        DataSet myrs2 = db.Db_ds(str_sql, "temp2");
                        int OrderID = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_OrderID"]);
                        int child2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_Child"]);
                        int PrevID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_PrevID"]);
                        int NextID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_NextID"]);
                        string ParentPath2 = myrs2.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + PrevID.ToString();
                        myrs2.Clear();


                        int movenum2 = 0;
                        if (child2 > 0)
                        {
                            str_sql = "select count(*) from YX_Article_CMSClass where YX_ParentPath+',' like '" + ParentPath2 + ",%'";
                            DataSet temp = db.Db_ds(str_sql, "temp3");
                            movenum2 = Convert.ToInt16(temp.Tables["temp3"].Rows[0][0]);
                            temp.Clear();
                        }

                        SqlCommand myComm = new SqlCommand();

                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (mynum - 1 - movenum2) + ",YX_PrevID=" + PrevID2 + ",YX_NextID=" + PrevID + " where YX_ID=" + id;   //变动下级
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        if (child > 0)
                        {
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID-1-" + movenum2 + " where YX_ParentPath+',' like '" + ParentPath + ",%'";   //变动上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (OrderID + movenum + 1) + ",YX_PrevID=" + id + ",YX_NextID=" + NextID + " where YX_ID=" + PrevID;
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        if (child2 > 0)
                        {
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+ 1+" + movenum + " where YX_ParentPath+',' like '" + ParentPath2 + ",%'";    //变动上级的上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        // This link is rewired only when P was not first; a first P has no earlier
                        // sibling to update.
                        if (PrevID2 != 0)
                        {
                            str_sql = "update YX_Article_CMSClass set YX_NextID=" + id + " where YX_ID=" + PrevID2;  //变动连接
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }



                        // C's old next sibling now has P before it.
                        str_sql = "update YX_Article_CMSClass set YX_PrevID=" + PrevID + " where YX_ID=" + NextID;  //变动连接
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                        Response.End();
                    }

                }
                Exsql.Close();
            }
            //向下移
            else if (dic == "Down")
            {
                //取出下一个
                if (NextID == 0)
                {
                    Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                    Response.End();
                }
                else
                {
                    // C is first and N is the sibling after it. N and its subtree move up into the
                    // start of C's block, and N becomes first with YX_PrevID 0.
                    if (PrevID == 0)
                    {

                        str_sql = "select * from YX_Article_CMSClass where YX_ID=" + NextID + "";
                        DataSet myrs2 = db.Db_ds(str_sql, "temp2");
                        int OrderID = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_OrderID"]);
                        int child2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_Child"]);
                        int PrevID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_PrevID"]);
                        int NextID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_NextID"]);
                        string ParentPath2 = myrs2.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + NextID.ToString();


                        int movenum2 = 0;
                        // movenum2 here is the size of N's subtree, which is how far C's block
                        // shifts down beyond the one place N itself takes.
                        if (child2 > 0)
                        {
                            str_sql = "select count(*) from YX_Article_CMSClass where YX_ParentPath+',' like '" + ParentPath2 + ",%'";
                            DataSet temp = db.Db_ds(str_sql, "temp3");
                            movenum2 = Convert.ToInt16(temp.Tables["temp3"].Rows[0][0]);
                        }

                        SqlCommand myComm = new SqlCommand();

                        // Worked through: C at 10 with two descendants (movenum 2) and N at 13
                        // with one (movenum2 1) give C 10+1+1=12 and its descendants 13 and 14. N
                        // gets 13-2-1=10 and its descendant 14-3=11, so the rows still fill 10 to
                        // 14. C now sits after N and before N's old next sibling.
                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (mynum + 1 + movenum2) + ",YX_PrevID=" + NextID + ",YX_NextID=" + NextID2 + " where YX_ID=" + id;   //变动下级
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        if (child > 0)
                        {
                            // C's descendants shift down by one for N plus N's subtree.
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+1+" + movenum2 + " where YX_ParentPath+',' like '" + ParentPath + ",%'";   //变动上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }



                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (OrderID - movenum - 1) + ",YX_PrevID=0,YX_NextID=" + id + " where YX_ID=" + NextID;
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        if (child2 > 0)
                        {
                            // N's descendants shift up by C's subtree size plus one for C.
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID- 1-" + movenum + " where YX_ParentPath+',' like '" + ParentPath2 + ",%'";    //变动上级的上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        // N's old next sibling now has C before it.
                        str_sql = "update YX_Article_CMSClass set YX_PrevID=" + id + " where YX_ID=" + NextID2;  //变动连接

                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                        Response.End();

                    }
                    else
                    {
                        // C has siblings on both sides. The order numbers move as in the branch
                        // above, and N inherits C's old previous sibling, which must now point
                        // forward to N.
                        str_sql = "select * from YX_Article_CMSClass where YX_ID=" + NextID + "";
                        DataSet myrs2 = db.Db_ds(str_sql, "temp2");
                        int OrderID = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_OrderID"]);
                        int child2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_Child"]);
                        int PrevID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_PrevID"]);
                        int NextID2 = Convert.ToInt16(myrs2.Tables["temp2"].Rows[0]["YX_NextID"]);
                        string ParentPath2 = myrs2.Tables["temp2"].Rows[0]["YX_ParentPath"].ToString() + "," + NextID.ToString();
                        myrs2.Clear();


                        int movenum2 = 0;
                        if (child2 > 0)
                        {
                            str_sql = "select count(*) from YX_Article_CMSClass where YX_ParentPath+',' like '" + ParentPath2 + ",%'";
                            DataSet temp = db.Db_ds(str_sql, "temp3");
                            movenum2 = Convert.ToInt16(temp.Tables["temp3"].Rows[0][0]);
                            temp.Clear();
                        }

                        SqlCommand myComm = new SqlCommand();

                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (mynum + 1 + movenum2) + ",YX_PrevID=" + NextID + ",YX_NextID=" + NextID2 + " where YX_ID=" + id;   //变动下级
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();
                        if (child > 0)
                        {
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID+1+" + movenum2 + " where YX_ParentPath+',' like '" + ParentPath + ",%'";   //变动上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        str_sql = "update YX_Article_CMSClass set YX_OrderID=" + (OrderID - movenum - 1) + ",YX_PrevID=" + PrevID + ",YX_NextID=" + id + " where YX_ID=" + NextID;
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        if (child2 > 0)
                        {
                            str_sql = "update YX_Article_CMSClass set YX_OrderID=YX_OrderID- 1-" + movenum + " where YX_ParentPath+',' like '" + ParentPath2 + ",%'";    //变动上级的上级的下级
                            myComm.CommandText = str_sql;
                            myComm.Connection = Exsql.con;
                            myComm.ExecuteNonQuery();
                        }

                        // C's old previous sibling now points forward to N.
                        str_sql = "update YX_Article_CMSClass set YX_NextID=" + NextID + " where YX_ID=" + PrevID;  //变动连接
                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        str_sql = "update YX_Article_CMSClass set YX_PrevID=" + id + " where YX_ID=" + NextID2;  //变动连接

                        myComm.CommandText = str_sql;
                        myComm.Connection = Exsql.con;
                        myComm.ExecuteNonQuery();

                        Exsql.Close();
                        Response.Write("<script>alert(\"操作成功！\");location.href=\"" + ReturnStr + "\"</script>");
                        Response.End();
                    }
                }
            }
        }
        }
        finally
        {
            // Closes Exsql on every exit, including exceptions thrown by a missing row or a failed
            // update.
            Exsql.Close();
        }
        
    }
}
