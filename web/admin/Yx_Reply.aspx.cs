/*
 * Shows one product comment from Yx_PingLun, chosen by the id request value, in a form whose
 * textarea holds the current reply, and saves a posted reply back to that row. With no id,
 * Page_Load redirects to the comment list. Otherwise it renders the form first. Then, if both the
 * reply button and replycontent were posted, it cleans the text with ClearInputString and runs the
 * update, which ends the response. The b query value and pernum carry the list's paging window
 * into the back link.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;
using System.Text;

public partial class Admin_Yx_Reply : System.Web.UI.Page
{
    YX_sql exsql = new YX_sql();
    public int pernum = 9;
    /// <summary>
    /// Read when the page object is created, from either the query string or the form, so the
    /// hidden id field in the posted form keeps the same row in use when replying.
    /// </summary>
    public string idno = HttpContext.Current.Request["id"];
    protected void Page_Load(object sender, EventArgs e)
    {
        int bno = pernum;
        if (Request.QueryString["b"] != null)
        {
            // b defaults to pernum, so without it the back link is a=0&b=9; with b=18 the link
            // becomes a=9&b=18.
            bno = Convert.ToInt32(Request.QueryString["b"].ToString());
        }

        if (idno != null)
        {
            BindData(idno.ToString(), bno);
            if (Request.Form["reply"] != null)
            {
                if (Request["replycontent"] != null)
                {
                    // maxlength is the text's own length, and trimming can only shorten it, so the
                    // cut in ClearInputString never applies here.
                    UpdateReply(idno.ToString(), ClearInputString(Request["replycontent"].ToString(), Request["replycontent"].ToString().Length));
                }
            }

        }
        else
        {
            Response.Redirect("Yx_Pinglun.aspx");
        }
    }


    //具体产品的文章用户评论
    private void BindData(string id, int bno)
    {
        
        string info = "<link href='images/style.CSS' rel='stylesheet' type='text/css'><table border=0 cellpadding=0 cellspacing=0 width=100% ><tr><td height=30 bgcolor=#006600> <b><font style='font-size:14px;' color=white>&nbsp;商品评论管理：</font></b> </td></tr><tr><td height=20> </td></tr></table>";
        try
        {
            exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！" + e.Message);
        }
        string sqlstr = "SELECT * FROM Yx_PingLun WHERE YX_ID=@YX_ID";
        SqlDataReader sdr = null;
        SqlCommand mySqlCommand = new SqlCommand(sqlstr, exsql.con);
        mySqlCommand.Parameters.AddWithValue("@YX_ID", id);
        try
        {
            sdr = mySqlCommand.ExecuteReader();
            // Only the first matching row is used. With no matching row, the output holds just the
            // header table.
            if (sdr.Read())
            {
                info = info + "<form name=formreply method=post action=?><table border=0 align=center cellpadding=0 cellspacing=0 bgcolor=aliceblue><tr><td width=100 height=25   bgcolor=whitesmoke>&nbsp;&nbsp;商品名称：<input type=hidden name=id value=" + idno.ToString() + "></td><td width=400 style='word-break:break-all' bgcolor=whitesmoke><font color=red>" + sdr["Yx_ProName"].ToString() + "</font></td></tr><tr><td height=25>&nbsp;&nbsp;评论内容：</td><td style='word-break:break-all' width=400>" + sdr["Yx_Content"].ToString() + "</td></tr><tr><td>&nbsp;&nbsp;回复内容：</td><td><textarea name='replycontent' cols='68' rows='8'>" + sdr["Yx_Reply"].ToString() + "</textarea></td></tr><tr><td colspan=2 align=center><input type=submit value=回复 name=reply>&nbsp;&nbsp;&nbsp;&nbsp;<a href='Yx_Pinglun.aspx?a=" + (bno - pernum) + "&b=" + bno + "'>返回评论列表</a></td></tr></table></form>";
            }
        }
        catch (Exception e)
        {
            Response.Write("查询具体产品评论时出错！" + e.Message);
        }
        if (sdr != null)
        {
            sdr.Close();
        }
        exsql.Close();
        Response.Write(info);
    }

    //更新回复
    private void UpdateReply(string id, string replycontent)
    {

        try
        {
            exsql.Open();
        }
        catch (Exception e)
        {
            Response.Write("数据库连接失败！" + e.Message);
        }
        string sqlstr = "UPDATE Yx_PingLun SET Yx_Reply=@Yx_Reply WHERE YX_ID=@YX_ID";
        SqlCommand mySqlCommand = new SqlCommand(sqlstr, exsql.con);
        mySqlCommand.Parameters.AddWithValue("@Yx_Reply", replycontent);
        mySqlCommand.Parameters.AddWithValue("@YX_ID", id);
        try
        {
            mySqlCommand.ExecuteNonQuery();
        }
        catch (Exception e)
        {
            Response.Write("修改回复信息时出错！" + e.Message);
        }
        // Response.End stops the page after the alert, so nothing renders beyond the form already
        // written.
        Response.Write("<script>alert('回复成功!');history.back(-1);</script>");
        Response.End();
    }

    //清除字符串中包含的不安全字符串
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder builder = new StringBuilder();
        // Null or empty input returns an empty string.
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            // Double quotes, angle brackets and spaces are dropped one character at a time, and
            // single quotes are removed afterwards; for example, He said <hi> becomes Hesaidhi.
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case '"':
                        builder.Append("");
                        break;

                    case '<':
                        builder.Append("");
                        break;

                    case '>':
                        builder.Append("");
                        break;

                    case ' ':
                        builder.Append("");
                        break;

                    default:
                        builder.Append(inputstring[i]);
                        break;
                }
            }
            builder.Replace("'", "");
        }
        return builder.ToString();
    }
}
