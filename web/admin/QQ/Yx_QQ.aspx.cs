/*
 * Lists, deletes and adds entries of table Yx_QQ. Page_Load binds GridView1 on the first request
 * and deletes the row named by the "id" query value on any request, even a postback. Button1_Click
 * rejects the form if any field is empty after ClearInputString. Otherwise InsertQQ checks the QQ
 * number, title and phone field before inserting escaped values, and sets qqInserted, which
 * Button1_Click reads to show its success alert.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_QQ_Yx_QQ : System.Web.UI.Page
{
    /// <summary>
    /// Opened by DelQQ, InsertQQ and BindQQ; only BindQQ closes it, and DelQQ relies on the BindQQ
    /// call it makes after deleting.
    /// </summary>
    DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// Starts false on each request because each request gets a new page object; set true only
    /// after the INSERT runs.
    /// </summary>
    private bool qqInserted;


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            BindQQ();
        }
        // Checked outside the IsPostBack test, so a first request with an id binds, deletes, then
        // binds again inside DelQQ.
        if (Request.QueryString["id"] != null)
        {
            DelQQ(Request.QueryString["id"].ToString());
        }
    }
    private void DelQQ(string id)
    {
        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string sql = "DELETE FROM Yx_QQ WHERE Yx_ID=@Yx_ID";
        SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
        // AddWithValue sends the id as a string parameter.
        cmd.Parameters.AddWithValue("@Yx_ID", id);
        try
        {
            cmd.ExecuteNonQuery();
            BindQQ();
        }
        catch (Exception ex)
        {
            Response.Write("删除在线服务QQ时出错！<br>" + ex.Message);
        }
    }

    //添加在线服务QQ
    private void InsertQQ()
    {
        string txtcode = TextBox1.Text.Trim().ToString();
        string txttitle = TextBox2.Text.Trim().ToString();
        string texttel = TextBox3.Text.Trim().ToString();

        // ASCIIEncoding turns any non-ASCII character into '?' (63), which falls outside 48 to 57
        // and is rejected as a non-digit.
        System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
        byte[] byteArray = asciiEncoding.GetBytes(txtcode);
        byte[] byteArray2 = asciiEncoding.GetBytes(texttel);

        // Each byte must be a digit '0' to '9': "12a45" gets the alert, "1234" fails the length
        // rule, "12345" passes.
        foreach (byte c in byteArray)
        {
            if ((c < 48 || c > 57))
            {
                Response.Write("<script>alert('数据类型不正确');location.href='Yx_QQ.aspx';</script>");
                TextBox1.Text = null;
                return;
            }
            // The length rule shows no alert; it only clears TextBox1 and returns, leaving
            // qqInserted false.
            if (txtcode.Length < 5 || txtcode.Length > 9)
            {
                TextBox1.Text = null;
                return;
            }
        }
        // The title must be one or more characters in the range U+4E00 to U+9FA5, so a space or a
        // Latin letter fails.
        if (!Regex.IsMatch(txttitle, @"^[\u4e00-\u9fa5]+$"))
        {
            TextBox2.Text = null;
            Response.Write("<script>alert('请用中文输入');location.href='Yx_QQ.aspx';</script>");
        }
        else
        {
            // The phone field is checked for digits only, with no length limit.
            foreach (byte c in byteArray2)
            {
                if ((c < 48 || c > 57))
                {
                    Response.Write("<script>alert('数据类型不正确');location.href='Yx_QQ.aspx';</script>");
                    TextBox3.Text = null;
                    return;
                }
            }

            // After a failed open, ExecuteNonQuery below throws and its error is reported by the
            // later catch.
            try
            {
                Exc_sql.Open();
            }
            catch (Exception ex)
            {
                Response.Write("数据库连接失败！" + ex.Message);
            }
            string sql = "INSERT INTO Yx_QQ(Yx_QQ,Yx_Title,Yx_Tel,Yx_Email) VALUES(@Yx_QQ,@Yx_Title,@Yx_Tel,@Yx_Email)";
            SqlCommand cmd = new SqlCommand(sql, Exc_sql.con);
            // Each maxlength is the raw text length, never shorter than the trimmed text, so
            // ClearInputString trims and escapes but does not cut.
            cmd.Parameters.AddWithValue("@Yx_QQ", ClearInputString(TextBox1.Text.ToString(), TextBox1.Text.Length));
            cmd.Parameters.AddWithValue("@Yx_Title", ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length));
            cmd.Parameters.AddWithValue("@Yx_Tel", ClearInputString(TextBox3.Text.ToString(), TextBox3.Text.Length));
            // TextBox4 gets no format check, only the escaping done by ClearInputString.
            cmd.Parameters.AddWithValue("@Yx_Email", ClearInputString(TextBox4.Text.ToString(), TextBox4.Text.Length));
            try
            {
                cmd.ExecuteNonQuery();
                qqInserted = true;
            }
            catch (Exception ex)
            {
                Response.Write("添加在线服务时出错！<br>" + ex.Message);
            }
        }
    }

    //绑定在线服务QQ
    private void BindQQ()
    {

        try
        {
            Exc_sql.Open();
        }
        catch (Exception ex)
        {
            Response.Write("数据库连接失败！<br>" + ex.Message);
        }
        string SqlStr = "SELECT * FROM Yx_QQ";

        SqlDataAdapter da = new SqlDataAdapter(SqlStr, Exc_sql.con);
        DataSet ds = new DataSet();
        try
        {
            da.Fill(ds, "qq");
            GridView1.DataSource = ds.Tables["qq"].DefaultView;
            GridView1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write("数据绑定在线服务QQ时出错！<br>" + ex.Message);
        }
        // Both catches swallow their errors, so this close runs whether or not the fill worked.
        Exc_sql.Close();
    }

    //过滤特殊字符
    string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();
        // A null or empty input returns an empty string.
        if ((inputstring != null) && (inputstring != string.Empty))
        {
            inputstring = inputstring.Trim();
            if (inputstring.Length > maxlength)
                inputstring = inputstring.Substring(0, maxlength);
            for (int i = 0; i < inputstring.Length; i++)
            {
                // Each character is copied with four replacements, so the trimmed input "a <b"
                // becomes "a&nbsp;&lt;b".
                switch (inputstring[i])
                {
                    case '"':
                        retVal.Append("&quot;");
                        break;
                    case '<':
                        retVal.Append("&lt;");
                        break;
                    case '>':
                        retVal.Append("&gt;");
                        break;
                    case ' ':
                        retVal.Append("&nbsp;");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            // Single quotes are dropped after escaping, so "O'Neil" becomes "ONeil"; none of the
            // inserted entities contain one.
            retVal.Replace("'", "");//单引号 
        }
        return retVal.ToString();
    }

    protected void Button1_Click(object sender, EventArgs e)
    {
        // A whitespace-only field, or one made only of single quotes, comes back as "" and counts
        // as missing.
        if (ClearInputString(TextBox1.Text.ToString(), TextBox1.Text.Length) == "" || ClearInputString(TextBox2.Text.ToString(), TextBox2.Text.Length) == "" || ClearInputString(TextBox3.Text.ToString(), TextBox3.Text.Length) == "" || ClearInputString(TextBox4.Text.ToString(), TextBox4.Text.Length) == "")
        {
            Response.Write("<script>alert('请填写完整所有数据！');history.back(-1);</script>");
            Response.End();
        }
        else
        {
            InsertQQ();
            // A failed check or a failed insert leaves this false, so no success alert follows the
            // error output.
            if (qqInserted)
                Response.Write("<script>alert('在线服务QQ添加成功！');location.href='Yx_QQ.aspx';</script>");
            // Ends the response after every insert attempt, whether or not it succeeded.
            Response.End();
        }
    }
}
