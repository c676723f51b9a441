/*
 * Sends messages to users listed in YX_UserInfo by inserting rows into Yx_Messages. On the first
 * request BindUserName fills the username list, showing YX_User and carrying YX_UserID as each
 * item's value, and the kind selector toggles Panel1 and Panel2. Button1 sends title1 and content1
 * to the selected user through SendSingle, and Button2 sends title2 and content2 to every user in
 * the list through InsertAll. Both insert with Yx_Hf set to '1' and, on success, alert and reload
 * this page.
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

public partial class Admin_Messages_Yx_SendVip : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            BindUserName();
        }
    }
    /// <summary>
    /// 列出系统用户
    /// </summary>
    private void BindUserName()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string sql = "SELECT * FROM YX_UserInfo";
        DataSet ds = new DataSet();
        try
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, Exsql.con);
            da.Fill(ds, "users");
            username.DataSource = ds.Tables["users"].DefaultView;
            username.DataTextField = "YX_User";
            username.DataValueField = "YX_UserID";
            username.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write("数据绑定用户信息时出错！<br>" + ex.Message);
        }
        Exsql.Close();
    }
    protected void kind_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 shows Panel1 and hides Panel2, index 1 does the reverse, and any other index
        // changes nothing.
        if (kind.SelectedIndex == 0)
        {
            Panel1.Visible = true;
            Panel2.Visible = false;
        }
        if (kind.SelectedIndex == 1)
        {
            Panel2.Visible = true;
            Panel1.Visible = false;
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        SendSingle();
    }
    private void SendSingle()
    {
        // SelectedIndex is -1 when no item is selected, and that case gets the no-recipient alert.
        if (username.SelectedIndex !=-1)
        {
            // When either cleaned field is empty, no branch writes anything, so the postback
            // simply re-renders the form.
            if ((ClearInputString(title1.Text.ToString(), title1.Text.Length) != "") && (ClearInputString(content1.Text.ToString(), content1.Text.Length) != ""))
            {
                try
                {
                    Exsql.Open();
                }
                catch (Exception ex)
                {
                    Response.Write("数据库连接失败！" + ex.Message);
                }
                string sql = "INSERT INTO Yx_Messages(Yx_UserName,Yx_SendID,Yx_Title,Yx_Content,Yx_Hf) VALUES(@userName,@sendId,@title,@content,'1')";
                SqlCommand comm = new SqlCommand(sql, Exsql.con);
                // The item's display text is stored as Yx_UserName and its value, the YX_UserID
                // bound earlier, as Yx_SendID.
                comm.Parameters.AddWithValue("@userName", username.SelectedItem.Text.ToString());
                comm.Parameters.AddWithValue("@sendId", username.SelectedValue.ToString());
                comm.Parameters.AddWithValue("@title", ClearInputString(title1.Text.ToString(), title1.Text.Length));
                comm.Parameters.AddWithValue("@content", ClearInputString(content1.Text.ToString(), content1.Text.Length));
                try
                {
                    comm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    Response.Write("添加在线信息时出错！<br>" + ex.Message);
                    // On a failed insert the connection is closed and the method returns before
                    // the success script, leaving the error text as the response.
                    Exsql.Close();
                    return;
                }
                Exsql.Close();
                Response.Write("<script>alert('发送成功！');location.href='Yx_SendVip.aspx';</script>");
                Response.End();
            }
        }
        else
        {
            Response.Write("<script>alert('没有要发送信息的对象!');history.back(-1);</script>");
            Response.End();
        }
    }
    /// <summary>
    /// Trims, drops spaces, double quotes and angle brackets, then removes single quotes; null or
    /// empty input gives an empty string, so "  a &lt;b&gt; " becomes "ab".
    /// </summary>
    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retstring = new StringBuilder();

        if (!(inputstring == null || inputstring == string.Empty))
        {
            inputstring = inputstring.Trim();

            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }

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
    protected void Button2_Click(object sender, EventArgs e)
    {
        InsertAll();
    }
    private void InsertAll()
    {
        try
        {
            Exsql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        bool failed = false;
        // Each list item gets its own command and insert, with title and content cleaned anew on
        // every pass. A failure is recorded in failed but does not stop the loop, so with three
        // users and the second insert failing, rows go in for the first and third and one error
        // message is written.
        foreach (ListItem i in username.Items)
        {
            string sql = "INSERT INTO Yx_Messages(Yx_UserName,Yx_SendID,Yx_Title,Yx_Content,Yx_Hf) VALUES(@userName,@sendId,@title,@content,'1')";
            SqlCommand comm = new SqlCommand(sql, Exsql.con);
            comm.Parameters.AddWithValue("@userName", i.Text.ToString());
            comm.Parameters.AddWithValue("@sendId", i.Value.ToString());
            comm.Parameters.AddWithValue("@title", ClearInputString(title2.Text.ToString(), title2.Text.Length));
            comm.Parameters.AddWithValue("@content", ClearInputString(content2.Text.ToString(), content2.Text.Length));
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Response.Write("添加群发在线消息时出错！<br>" + ex.Message);
                failed = true;
            }
        }
        // With no items in the list the loop runs zero times, failed stays false, and the success
        // alert is still written.
        Exsql.Close();
        // The success alert is written once, after the whole loop, and only when every insert
        // went through.
        if (failed) return;
        Response.Write("<script>alert('发送成功！');location.href='Yx_SendVip.aspx';</script>");
        Response.End();
    }
}
