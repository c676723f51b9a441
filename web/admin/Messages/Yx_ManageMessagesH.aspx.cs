/*
 * Edits the reply to one Yx_Messages row picked by the id query string. On the first request
 * BindContent loads that row's existing Yx_Back into TextBox2. On Button1, UpdateHf cleans the
 * text with ClearInputString, stores it, sets Yx_Hf to '1' and redirects to
 * Yx_ManageMessages.aspx. Text that cleans to an empty string is rejected with an alert instead of
 * being saved.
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
using System.Text;
using DrabeTra;

public partial class Admin_Messages_Yx_ManageMessagesH : System.Web.UI.Page
{
    YX_sql Exc_sql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (Request.QueryString["id"] == null)
            {
                Response.Write("<script>alert('参数传递错误！');history.back(-1);</script>");
                Response.End();
            }
            else
            {
                BindContent(Request.QueryString["id"].ToString());
            }
        }
    }


    /// <summary>
    /// 绑定要回复的留言
    /// </summary>
    private void BindContent(string str)
    {
        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string sql = "SELECT * FROM Yx_Messages WHERE Yx_ID=@id";
        SqlCommand comm = new SqlCommand(sql, Exc_sql.con);
        comm.Parameters.AddWithValue("@id", str);
        SqlDataReader dr = null;
        try
        {
           // With CommandBehavior.CloseConnection, closing the reader also closes the connection,
           // which is why the success path ends with dr.Close() and no Exsql.Close().
           dr = comm.ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch (Exception ex)
        {
            Response.Write("查询记录时出错！<br>" + ex.Message);
            Exc_sql.Close();
            return;
        }
        // Only the first matching row is read; when the id matches nothing the box is cleared.
        if (dr.Read())
        {
            TextBox2.Text = dr["Yx_Back"].ToString();
        }
        else
        {
            TextBox2.Text = "";
        }
        dr.Close();

    }
    private void UpdateHf(string id)
    {
        // The text is cleaned once for this emptiness check and again for the parameter; input
        // made only of spaces, quotes or angle brackets cleans to an empty string and falls to the
        // alert branch.
        if (ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length) != "")
        {
            try
            {
                Exc_sql.Open();
            }
            catch (Exception ex)
            {
                Response.Write("数据库连接失败！<br>" + ex.Message);
            }
            // Writing '1' into Yx_Hf gives the value that StateShow on the list page renders as
            // the red label.
            string sql = "UPDATE Yx_Messages SET Yx_Back=@back,Yx_Hf='1' WHERE Yx_ID=@id";
            SqlCommand comm = new SqlCommand(sql, Exc_sql.con);
            comm.Parameters.AddWithValue("@back", ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length));
            comm.Parameters.AddWithValue("@id", id);
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Response.Write("回复在线留言时出错！<br>" + ex.Message);
            }
            Exc_sql.Close();
            Response.Write("<script>alert('回复成功！');location.href='Yx_ManageMessages.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script>alert('请输入回复的内容！');history.back(-1);</script>");
            Response.End();
        }
    }
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retstring = new StringBuilder();

        // Null or empty input skips all work and returns an empty string.
        if (!(inputstring == null || inputstring == string.Empty))
        {
            inputstring = inputstring.Trim();

            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }

            // Worked example: "  a <b> 'c' " trims to "a <b> 'c'", the loop drops the spaces and
            // angle brackets to give "ab'c'", and the Replace below removes the single quotes,
            // giving "abc".
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retstring.Append("");
                        break;

                    case '"':
                        retstring.Append("");
                        break;

                    case '>':
                        retstring.Append("");
                        break;

                    case '<':
                        retstring.Append("");
                        break;

                    default:
                        retstring.Append(inputstring[i]);
                        break;
                }
            }
            retstring.Replace("'", "");
        }
        return retstring.ToString();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Postbacks do not run BindContent, so the id is read again from the query string of the
        // posted-back request.
        UpdateHf(Request.QueryString["id"].ToString());
    }
}
