/*
 * Renders the product review administration page as hand-built HTML written straight to the
 * response. Page_Load first deletes any reviews named in the delid parameter. BindData then reads
 * every Yx_PingLun row into a list of one-row tables, and ShowPingLun prints the slice between two
 * inclusive indices, a and b, with paging links. The embedded script collects the ticked delid
 * checkboxes into a comma-led list and reloads the page with it, which is the input Page_Load
 * expects.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DrabeTra;
using System.Data.SqlClient;

public class Admin_Yx_Pinglun : System.Web.UI.Page
{
    protected Admin_YX_CheckLogin chk1;
    protected HtmlForm form1;

    int pernum = 9; 
    YX_sql exsql = new YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Deletion runs before BindData so the list written below no longer contains the removed
        // reviews.
        if (Request.Params["delid"] != null)
        {
            string delid = Request.Params["delid"].ToString();
            int leng = delid.Length;
            // The client script builds delid as ",3,7", so dropping the first character leaves
            // "3,7". An empty delid value makes Substring throw.
            delid = delid.Substring(1, leng - 1);
            DeletePinLuns(delid);
        }
        BindData();
    }
    private void BindData()
    {

        // perco is the inclusive index of the last row to show: by default rows 0 through 9, which
        // is ten rows. That is why the footer prints pernum + 1 per page.
        int perco = pernum;

        int listnum = 0;

        if (Request.QueryString["a"] != null)
            listnum = Convert.ToInt32(Request.QueryString["a"].ToString());
        // b is read only when a is present.
        if (Request.QueryString["a"] != null)
            perco = Convert.ToInt32(Request.QueryString["b"].ToString());

        string ttt = "";
        ttt = " <link href='images/style.CSS' rel='stylesheet' type='text/css'><script>function deltrue(){var dt=confirm('你确定要删除吗?');if(dt){getva();}else{return false;}} function getva(){var a = document.getElementsByName('delid'); var n = a.length;var str='';for (var i=0; i<n; i++) {if(a[i].checked){ str+=','+a[i].value;}}if(str!=''){location.href='?delid='+str;}else{alert('请选择要删除的评论！');} }function senoall(){var a = document.getElementsByName('delid');var n = a.length;for (var i=0; i<n; i++) {if(a[i].checked){ a[i].checked=false;}else{a[i].checked=true;}} } function seall(){var a = document.getElementsByName('delid');var n = a.length;for (var i=0; i<n; i++) a[i].checked = true; }function sss(){var ii=confirm('你确定要删除吗?');if(ii){return true;}else{return false;}}</script><table border=0 cellpadding=0 cellspacing=0 width=100% ><tr><td height=30 bgcolor=#006600> <b><font style='font-size:14px;' color=white>&nbsp;商品评论管理：</font></b> </td></tr><tr><td height=20> </td></tr></table>";
        ttt += "<table border=2 cellpadding=0 cellspacing=0 width=100%  bordercolor=#eff5ff><tr bgcolor=#eaf2ff><td width=10 height=25>ID</td><td width=100 >商品名称</td><td width=350>评论内容(点击回复)</td><td width=40>评分</td><td width=100>评论人</td><td width=90>时间</td><td width=80>是否回复</td></tr><tr><td colspan=7> ";

        try
        {

            exsql.Open();

        }
        catch (Exception ex1)
        {
            Response.Write("数据库连接失败！" + ex1.Message);
        }


        string myexesql = "SELECT * FROM Yx_PingLun";
        SqlDataReader myexedr = null;
        // If Open failed above, its message has already been written and execution continues here.
        // The reader then fails and is reported by the catch below.
        SqlCommand mycom = new SqlCommand(myexesql, exsql.con);
        // num is one more than the number of rows read. It numbers each row and shades
        // even-numbered rows, and it still equals 1 afterwards only when no rows were read.
        int num = 1;

        ArrayList arr = new ArrayList();
        arr.Clear();
        try
        {

            myexedr = mycom.ExecuteReader();
            while (myexedr.Read())
            {

                string reply = "";
                if (myexedr["Yx_Reply"].ToString() != "")
                {
                    reply = "<font color=red>是</font>";
                }
                else
                {
                    reply = "否";
                }
                string yanse = "";
                if (num % 2 == 0)
                {
                    yanse = "bgcolor= #eff5ff";
                }


                arr.Add(
"<table border=0 width=100% cellpadding=0 cellspacing=0 " + yanse + "><tr><td width=10 height=25><input type=checkbox name=delid value=" + myexedr["YX_ID"].ToString() + ">" + num + ".</td><td style='word-break:break-all' width=100>" + HttpUtility.HtmlEncode(myexedr["Yx_ProName"].ToString()) + "</td><td style='word-break:break-all' width=350><a href=Yx_Reply.aspx?b=" + perco + "&id=" + myexedr["YX_ID"].ToString() + ">" + HttpUtility.HtmlEncode(myexedr["Yx_Content"].ToString()) + "</a></td><td style='word-break:break-all' width=50>" + HttpUtility.HtmlEncode(myexedr["Yx_Number"].ToString()) + "</td><td style='word-break:break-all'  width=100> " + HttpUtility.HtmlEncode(myexedr["Yx_UserName"].ToString()) + "</td><td style='word-break:break-all' width=120>" + myexedr["Yx_Time"] + "</td><td width=60> " + reply + "</td></tr></table>");

                num++;

            }

        }
        catch (Exception ex2)
        {

            Response.Write("查询商品评论时出错！" + ex2.Message);

        }
        if (num == 1)
        {
            ttt += "<font color=red>暂无任何评论！</font>";
        }

        int leng2 = Convert.ToInt32(arr.Count.ToString());
        // Out-of-range indices are clamped: with 15 rows, a=20 becomes 0 and b=30 becomes 14. With
        // no rows b becomes -1, so ShowPingLun's loop prints nothing.
        if (listnum > leng2 || listnum < 0)
        {
            listnum = 0;
        }

        if (perco >= leng2 || perco < 0)
        {
            perco = leng2 - 1;
        }

        ttt += ShowPingLun(listnum, perco, arr, leng2);
        ttt += "<input type=button  name=seall onclick='seall()' value=全选> &nbsp;<input type=button name=senoall onclick='senoall()' value=反选>&nbsp;&nbsp;&nbsp;<input type=button name=getva onclick='deltrue()' value=删除所选项> <br></td></tr></table><br>";
        Response.Write(ttt);

        if (myexedr != null)
        {
            myexedr.Close();
        }
        exsql.Close();
    }

    private string ShowPingLun(int listnum, int perco, ArrayList arr, int leng)
    {
        string strshow = "";
        for (int i = listnum; i <= perco; i++)
        {
            strshow += arr[i].ToString();
        }
        strshow += "<br> ";
        if (leng > 0)       //首页
        {

            strshow += "&nbsp;&nbsp;&nbsp;&nbsp;<a href=?a=0&b=" + pernum + ">首页</a>&nbsp;&nbsp;";
        }
        // For example a=18, b=27 links back to a=9, b=18, while a=9 gets no previous link because
        // 9 - 9 is not above 0.
        if (listnum - pernum > 0)  //页面序号减去每页数大于0显示上一页
        {

            strshow += "<a href=?a=" + (listnum - pernum) + "&b=" + (perco - pernum) + ">上一页</a>&nbsp;&nbsp;";
        }
        // With 15 rows on the default page (b=9), 9 + 9 < 14 fails, so no next link appears, while
        // the last-page link below still does.
        if (perco + pernum < leng - 1)  //当前页面加每页数小于总数 显示下一页
        {

            strshow += "<a href=?a=" + (listnum + pernum) + "&b=" + (perco + pernum) + ">下一页</a>&nbsp;&nbsp;";
        }
        if (leng - 1 > perco)
        {

            // The last-page link covers indices leng - pernum - 1 through leng - 1; for 15 rows
            // that is a=5, b=14, which is ten rows.
            strshow += "<a href=?a=" + (leng - pernum - 1) + "&b=" + (leng - 1) + ">尾页</a>&nbsp;&nbsp;";
        }
        // The page count uses integer division by pernum, so 15 rows reports 1 page.
        strshow += "每页显示<font color=red>" + (pernum + 1) + "</font>条评论,一共<font color=red>" + (leng / pernum) + "</font>页，当前是第<font color=red>" + (listnum + 1) + "</font>条至第<font color=red>" + (perco + 1) + "</font>条";
        return strshow + "<br><br>";
    }

    private void DeletePinLuns(string delid)
    {
        string yuan = delid;
        string[] strid = yuan.Split(',');
        // Each id gets its own open, parameterised DELETE and close. A failure is written to the
        // response, and the loop moves on to the next id.
        for (int i = 0; i < strid.Length; i++)
        {
            try
            {
                exsql.Open();
            }
            catch (Exception ex1)
            {
                Response.Write("数据库连接失败！" + ex1.Message);
            }

            string myexesql = "DELETE FROM Yx_PingLun WHERE YX_ID=@id";
            SqlCommand mycom = new SqlCommand(myexesql, exsql.con);
            mycom.Parameters.AddWithValue("@id", strid[i]);

            try
            {
                mycom.ExecuteNonQuery();

            }
            catch (Exception ex2)
            {
                Response.Write("删除商品评论时出错！" + ex2.Message);

            }
            exsql.Close();
        }
    }
}
