/*
 * Shows and accepts comments for one product, chosen by the YX_MID query value, which
 * DrabeTra_fc.Check_num checks before rendering. On a first request with flag=Add, the product
 * name is loaded into the shared proname field and then a comment row built from request values is
 * inserted, so BindProName must run before InsertPingLun. The page then fills the Pinglun template
 * with the encoded product name, the comment list markup and the encoded id. When YX_MID is
 * absent, the request is redirected to the product list instead. Each data method opens the shared
 * YX_sql connection itself and reports database errors by writing their message into the response.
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

public partial class Pinglun : System.Web.UI.Page
{
    /// <summary>
    /// Read when the page object is constructed, so it holds this request's YX_MID query value, or
    /// null when that parameter is missing.
    /// </summary>
    public string id = System.Web.HttpContext.Current.Request.QueryString["YX_MID"];
    /// <summary>
    /// Filled by BindProName and read by InsertPingLun and the template fill; stays empty when no
    /// product row matches.
    /// </summary>
    public string proname = "";
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["flag"] == "Add")
            {
                BindProName(id);
                InsertPingLun(id);
            }
            // Runs on every first request, not only for flag=Add, and writes the HTML-encoded flag
            // value ahead of the page markup.
            Response.Write(HttpUtility.HtmlEncode(Request.QueryString["flag"]));
        }
        if (Request.QueryString["YX_MID"] != null)
        {
            #region 检测提交数据类型
            DrabeTra_fc.Check_num(Request.QueryString["YX_MID"]);
            #endregion
            BindPingLun(Request.QueryString["YX_MID"].ToString());
            BindProName(Request.QueryString["YX_MID"].ToString());
            StringBuilder StrHTML = new StringBuilder();
            String stem = "";
            DrabeTra_CMS YX_CMS = new DrabeTra_CMS();
            stem = YX_CMS.GetAllTag("Pinglun");
            stem = YX_CMS.GetUserTag(stem);
            stem = YX_CMS.ReplaceHtmlTag(stem);
            stem = YX_CMS.GetStaticTag(stem);
            // The product name and id are HTML-encoded here, while the comment list arrives from
            // BindPingLun already built as markup.
            stem = stem.Replace("{$Hope_Show_ProName$}", HttpUtility.HtmlEncode(proname));
            stem = stem.Replace("{$Hope_ProPingLun$}", BindPingLun(id));
            stem = stem.Replace("{$Hope_Show_ProID$}", HttpUtility.HtmlEncode(id));
            StrHTML.Append(stem);
            StrHTML.Replace("{$Hope_Skin$}", YX_CMS.SitSkinName());
            Response.Write(StrHTML.ToString());
        }
        else
        {
            // Without YX_MID there is no product to show, so the browser is sent to the product
            // list and no template is rendered.
            Response.Redirect("Productlist.aspx");
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
    }
    #region 绑定商品名称
    /// <summary>
    /// Loads the product name into proname. If opening the connection or running the query fails,
    /// the error text is written and the name is left as it was.
    /// </summary>
    private void BindProName(string id)
    {

        #region 打开数据库连接错误
        // A failed open is only reported; the method still goes on to the query, whose own try
        // below handles any error from it.
        try
        {
            Exsql.Open();
        }
        catch (Exception exception)
        {
            Response.Write("数据库连接时出错!" + exception.Message);
        }
        #endregion
        #region 准备查询存储过程传递参数
        String sql = "select YX_ProductName from YX_Product where YX_ID=@id";

        SqlCommand cmd = new SqlCommand(sql, Exsql.con);
        // A null id is passed as DBNull rather than null, because SqlCommand treats a parameter
        // with a null value as not supplied.
        cmd.Parameters.AddWithValue("@id", (object)id ?? DBNull.Value);
        #endregion
        #region  定义DataReader型变量
        SqlDataReader myreader = null;
        #endregion
        #region 执行查询产品错误捕获
        try
        {
            myreader = cmd.ExecuteReader();

        }
        catch (Exception exception)
        {
            Response.Write("查询产品时出错!" + exception.Message);
            Exsql.Close();
            return;
        }
        #endregion
        // Only the first matching row is read; with no row, proname keeps whatever value it
        // already had.
        if (myreader.Read())
        {
            proname = myreader[0].ToString();
        }
        if (myreader != null)
        {
            myreader.Close();
        }
        Exsql.Close();
    }
    #endregion
    #region 绑定评论信息
    /// <summary>
    /// Builds one HTML table per comment row for the product and returns the joined markup, or a
    /// no-comments message when no row is read.
    /// </summary>
    private string BindPingLun(string id)
    {
        string strProPingLun = "";
        #region 打开数据库连接错误
        try
        {
            Exsql.Open();

        }
        catch (Exception exception)
        {
            Response.Write("数据库连接时出错！" + exception.Message);
        }
        #endregion
        String sql = "SELECT * FROM Yx_PingLun WHERE YX_MID=@id";
        SqlDataReader myreader = null;
        SqlCommand mycmd = new SqlCommand(sql, Exsql.con);
        // A null id becomes an empty string, so the parameter always carries a value.
        mycmd.Parameters.AddWithValue("@id", id ?? "");
        #region  执行查询并呈现错误捕获
        try
        {
            myreader = mycmd.ExecuteReader();
            // flag numbers the comments from 1 and also counts the rows: after two rows it is 3,
            // and if it is still 1 after the loop, no row was read.
            int flag = 1;
            while (myreader.Read())
            {
                // Each row adds a two-row table holding the numbered comment line and the shop
                // owner's reply; content, email and score pass through HtmlEncode first.
                strProPingLun = strProPingLun
                              + "<table border=0 width=100% cellpadding=0 cellspacing=0 ><tr><td width=80 align=right height=25 style='word-break:break-all'><font color=#6699cc>"
                              + flag + ".网友评论：</font></td><td align=left style='word-break:break-all'>" + myreader["Yx_Time"].ToString()
                              + "&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(myreader["Yx_Content"].ToString()) + "&nbsp;&nbsp;&nbsp;&nbsp;Email："
                              + HttpUtility.HtmlEncode(myreader["Yx_Email"].ToString()) + "&nbsp;&nbsp;&nbsp;&nbsp;评分："
                              + HttpUtility.HtmlEncode(myreader["Yx_Number"].ToString()) + "分</td></tr><tr><td align=right bgcolor=WhiteSmoke height=25><font color=#6699cc>店主回复："
                              + "</font></td><td style='word-break:break-all' align=left bgcolor=WhiteSmoke><font color=#999999>" + myreader["Yx_Reply"].ToString() + "</font></td></tr></table>";
                                
                flag = flag + 1;
            }
            if (flag == 1)
            {
                strProPingLun = "<font color=#6699cc>暂无任何评论！</font>";
            }
        }
        catch (Exception exception)
        {
            // On a failure the markup built so far is kept, and it is still returned after the
            // reader and connection are closed below.
            Response.Write("查询商品评论时出错！" + exception.Message);
        }
        #endregion
        if (myreader != null)
        {
            myreader.Close();
        }
        Exsql.Close();
        return strProPingLun;
    }
    #endregion
    #region 用户做评论时，执行添加
    /// <summary>
    /// Inserts one comment from request values read by name, plus the product name BindProName
    /// stored in proname. On success it writes a script that shows a thank-you alert and reloads
    /// this page for the same product.
    /// </summary>
    private void InsertPingLun(string id)
    {
        #region  打开数据库连接错误
        try
        {
            Exsql.Open();
        }
        catch (Exception exception)
        {
            Response.Write("数据库连接失败！" + exception.Message);
        }
        #endregion
        #region 准备添加存储过程传递参数
        String insertstr = "INSERT INTO Yx_PingLun(Yx_UserName,Yx_Email,Yx_Number,Yx_Content,YX_MID,Yx_ProName) VALUES(@Yx_UserName,@Yx_Email,@Yx_Number,@Yx_Content,@YX_MID,@Yx_ProName)";
        SqlCommand insertcmd = new SqlCommand(insertstr, Exsql.con);
        // Parameters are filled by position below, so their order here must match indexes 0 to 5.
        insertcmd.Parameters.Add(new SqlParameter("@Yx_UserName", SqlDbType.VarChar, 50));
        insertcmd.Parameters.Add(new SqlParameter("@Yx_Email", SqlDbType.VarChar, 50));
        insertcmd.Parameters.Add(new SqlParameter("@Yx_Number", SqlDbType.VarChar, 10));
        insertcmd.Parameters.Add(new SqlParameter("@Yx_Content", SqlDbType.VarChar, 500));
        insertcmd.Parameters.Add(new SqlParameter("@YX_MID", SqlDbType.VarChar, 10));
        insertcmd.Parameters.Add(new SqlParameter("@Yx_ProName", SqlDbType.VarChar, 50));
        // Request[...] looks the name up across the query string, form, cookies and server
        // variables, so these fields may arrive by GET or POST.
        insertcmd.Parameters[0].Value = Request["pname"];
        insertcmd.Parameters[1].Value = Request["pemail"];
        insertcmd.Parameters[2].Value = Request["pnumber"];
        insertcmd.Parameters[3].Value = Request["pcontent"];
        insertcmd.Parameters[4].Value = Request["YX_MID"];
        insertcmd.Parameters[5].Value = proname;
        #endregion
        #region  执行添加存储过程错误捕获
        try
        {
            insertcmd.ExecuteNonQuery();
            // The id is URL-encoded for the query string and then JavaScript-encoded, because it
            // sits inside a single-quoted script string.
            Response.Write("<script>alert('商品评论发表成功！谢谢你发表的评论！');location.href='Pinglun.aspx?YX_MID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["YX_MID"].ToString())) + "';</script>");
        }
        catch (Exception exception)
        {
            Response.Write("添加商品评论是出错！" + exception.Message);
        }
        #endregion
    }
    #endregion
    #region 关键字过滤
    /// <summary>
    /// Trims the input, cuts it to maxlength characters, and drops spaces, double quotes, angle
    /// brackets and single quotes; null or empty input gives an empty string. For example, "  a
    /// &lt;b&gt; 'c' " with maxlength 10 trims to "a &lt;b&gt; 'c'". The loop removes the spaces
    /// and brackets to give "ab'c'", and the final pass leaves "abc".
    /// </summary>
    string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retval = new StringBuilder();
        // Verify that a string has been passed 
        if ((inputstring != null) && (inputstring != String.Empty))
        {
            inputstring = inputstring.Trim();
            // Truncation happens before filtering, so the result can be shorter than maxlength
            // once characters are dropped.
            if (inputstring.Length > maxlength)
            {
                inputstring = inputstring.Substring(0, maxlength);
            }
            // Replace troublesome characters 
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retval.Append("");
                        break;
                    case '"':
                        retval.Append("");
                        break;
                    case '>':
                        retval.Append("");
                        break;
                    case '<':
                        retval.Append("");
                        break;
                    default:
                        retval.Append(inputstring[i]);
                        break;
                }
            }
            // Single quotes are removed in a separate pass over the already filtered text.
            retval.Replace("'", "");
        }
        return retval.ToString();
    }
    #endregion
}
