/*
 * Manages the YX_CMSModel rows of one channel, chosen by the ChannelID request value. Page_Load
 * shows one of three panels based on the YX_FS query value: Add shows the insert form, Edit loads
 * the YX_ID row into the edit form, and anything else lists the channel's rows for the current
 * template in dg1. Button1 inserts, Button3 updates and Button2 deletes the checked rows, all
 * through the shared Exc_sql connection field, and Button1 and Button3 then send the browser back
 * to the listing. bindDropdownlist fills either form's channel list from YX_Channel.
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

public partial class Admin_YX_SitModel_YX_channel_SitModel : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every handler in this request; each handler opens it and closes it again around
    /// its own statements.
    /// </summary>
    private DrabeTra.YX_sql Exc_sql = new DrabeTra.YX_sql();
    /// <summary>
    /// TemplateID() both filters the listing in bind and is stored on new rows by Button1, so rows
    /// added here appear in that listing.
    /// </summary>
    private DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {

        // These lines run on postbacks too. Convert.ToInt32 turns a missing ChannelID into 0 and
        // throws on non-numeric text, so the links only ever carry an integer.
        HyperLink1.NavigateUrl = "YX_Admin_SitModel.aspx?ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        HyperLink2.NavigateUrl = "YX_Admin_SitModel.aspx?YX_FS=Add&ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        string id = Request["YX_ID"];

        if (!IsPostBack)
        {
            // HiddenField1 carries the channel across postbacks for the redirect after a delete.
            HiddenField1.Value = Request["ChannelID"];
            HiddenField2.Value = Request["ChannelID"];
            if (Request.QueryString["YX_FS"] == "Add")
            {
                bindDropdownlist(DropDownList4);

                Panel1.Visible = false;
                Panel2.Visible = true;
                Panel3.Visible = false;

            }
            else if (Request.QueryString["YX_FS"] == "Edit")
            {
                HiddenField2.Value = Request["ChannelID"];
                bindDropdownlist(DropDownList5);

                DrabeTra.DrabeTra_fc.Check_num(id);
                Panel1.Visible = false;
                Panel2.Visible = false;
                Panel3.Visible = true;

                Exc_sql.Open();
                // Convert.ToInt16 turns a missing YX_ID into 0 and throws OverflowException for
                // values above 32767.
                string sql = "select * from YX_CMSModel where YX_ID=" + Convert.ToInt16(id);
                SqlDataReader dr = Exc_sql.Re_dr(sql);
                try
                {
                    if (dr.Read())
                    {
                        // Columns 2, 3 and 5 are read by position, so this depends on the column
                        // order that select * returns from YX_CMSModel.
                        this.TextBox1.Text = dr[2].ToString();
                        this.DropDownList3.SelectedValue = dr[3].ToString();

                        DropDownList5.SelectedValue = Request["ChannelID"];
                        this.TextBox5.Text = dr["YX_CMSSM"].ToString();
                        this.TextBox4.Text = dr[5].ToString();
                        DropDownList4.SelectedIndex = Convert.ToInt16(dr["ChannelID"]);

                    }
                }
                catch
                {
                }
                finally
                {
                    // The reader is closed before the connection it reads from, even when Read or
                    // a control assignment throws.
                    dr.Close();
                    Exc_sql.Close();
                }
            }
            else
            {
                // Any YX_FS other than Add or Edit, including none at all, shows the listing.
                Panel1.Visible = true;
                Panel2.Visible = false;
                Panel3.Visible = false;

                bind();
            }
        }

    }



    /// <summary>
    /// Lists this channel's models for the current template. Any exception is swallowed, leaving
    /// the grid unbound, and finally still closes the connection.
    /// </summary>
    private void bind()
    {
        try
        {
            Exc_sql.Open();
            string str_sql = "select * from YX_CMSModel where YX_TemplateType=" + Cms.TemplateID() + " and ChannelID=" + Convert.ToInt16(Request["ChannelID"]) + "";
            SqlDataAdapter dr_sql = new SqlDataAdapter(str_sql, Exc_sql.con);
            DataSet ds = new DataSet();
            dr_sql.Fill(ds, "CMS_1");
            dg1.DataSource = ds.Tables["CMS_1"].DefaultView;
            // Page-level DataBind binds dg1 along with every other data-binding expression on the
            // page.
            this.DataBind();
        }
        catch
        {
        }
        finally
        {
            Exc_sql.Close();
        }
    }

    /// <summary>
    /// Header, footer and pager items have ItemIndex -1, so only data rows get the colours.
    /// </summary>
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex == -1) return;

        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        e.Item.Attributes.Add("style", "cursor:hand");
        // The handler text sits in the attribute name, so it renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF", which the browser reads as a
        // mouse-over handler that sets that colour.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exc_sql.Open();
        string fch = Request.Form["YX_CH"];
        string sql;

        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        // YX_CH arrives as one comma-joined value. Each part is trimmed and kept only if it parses
        // as an int, so "3, 7,x" becomes "3,7" in the IN list. If nothing parses, the statement
        // ends in "in ()", which SQL Server rejects.
        foreach (string part in (fch ?? "").Split(','))
        {
            int n;
            if (int.TryParse(part.Trim(), out n)) ids.Add(n.ToString());
        }
        sql = "delete from YX_CMSModel where YX_ID in (" + string.Join(",", ids.ToArray()) + ")";
        Exc_sql.YX_ExecSql(sql);
        DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "?ChannelID=" + HiddenField1.Value + "");
        Exc_sql.Close();
    }
    /// <summary>
    /// Inserts a model from the Add panel fields. If ChannelID is missing, the ToString call
    /// throws, the empty catch swallows the exception, and nothing is written or shown.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        string a = YX_fcname.Text.ToString();
        string b = DropDownList2.SelectedValue.ToString();
        string c = TextBox2.Text;
        string d = content1.Value;
        try
        {
            string strSql = "insert into YX_CMSModel (YX_CMSModelName,YX_CMSType,YX_CMSSM,YX_CMSContent,YX_TemplateType,ChannelID) values (@YX_CMSModelName,@YX_CMSType,@YX_CMSSM,@YX_CMSContent,@YX_TemplateType,@ChannelID)";
            Exc_sql.Open();
            SqlCommand dr1 = new SqlCommand(strSql, Exc_sql.con);
            dr1.Parameters.Add(new SqlParameter("@YX_CMSModelName", System.Data.SqlDbType.VarChar, 50));
            dr1.Parameters["@YX_CMSModelName"].Value = a;
            dr1.Parameters.Add(new SqlParameter("@YX_CMSType", System.Data.SqlDbType.VarChar, 50));
            dr1.Parameters["@YX_CMSType"].Value = b;
            dr1.Parameters.Add(new SqlParameter("@YX_CMSSM", System.Data.SqlDbType.VarChar, 50));
            dr1.Parameters["@YX_CMSSM"].Value = c;
            dr1.Parameters.Add(new SqlParameter("@YX_CMSContent", System.Data.SqlDbType.Text, 50000));
            dr1.Parameters["@YX_CMSContent"].Value = d;
            dr1.Parameters.Add(new SqlParameter("@YX_TemplateType", System.Data.SqlDbType.SmallInt));
            dr1.Parameters["@YX_TemplateType"].Value = Cms.TemplateID();
            dr1.Parameters.Add(new SqlParameter("@ChannelID", System.Data.SqlDbType.SmallInt));
            // The string is converted to SmallInt when the command runs, so non-numeric text makes
            // ExecuteNonQuery throw.
            dr1.Parameters["@ChannelID"].Value = Request["ChannelID"].ToString();

            dr1.ExecuteNonQuery();
            // ChannelID is percent-encoded before it is placed in the redirect URL inside the
            // script.
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx?ChannelID=" + Uri.EscapeDataString(Request["ChannelID"].ToString()) + "'</script>");
        }
        catch
        {
        }
        finally
        {
            Exc_sql.Close();
        }

    }
    /// <summary>
    /// Updates the row named by YX_ID from the Edit panel fields and leaves YX_TemplateType
    /// unchanged; any failure shows an error message through Show_Msg.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        try
        {
            Exc_sql.Open();
            string dr_edit = "Update YX_CMSModel set YX_CMSModelName=@YX_CMSModelName,YX_CMSType=@YX_CMSType,YX_CMSSM=@YX_CMSSM,YX_CMSContent=@YX_CMSContent,ChannelID=@ChannelID where YX_Id=" + Convert.ToInt16(Request["YX_ID"]) + "";
            SqlCommand dr = new SqlCommand(dr_edit, Exc_sql.con);
            dr.Parameters.Add(new SqlParameter("@YX_CMSModelName", System.Data.SqlDbType.VarChar, 50));
            dr.Parameters["@YX_CMSModelName"].Value = TextBox1.Text;
            dr.Parameters.Add(new SqlParameter("@YX_CMSType", System.Data.SqlDbType.VarChar, 50));
            dr.Parameters["@YX_CMSType"].Value = DropDownList3.SelectedValue;
            dr.Parameters.Add(new SqlParameter("@YX_CMSSM", System.Data.SqlDbType.VarChar, 50));
            dr.Parameters["@YX_CMSSM"].Value = TextBox5.Text;
            dr.Parameters.Add(new SqlParameter("@YX_CMSContent", System.Data.SqlDbType.Text, 50000));
            dr.Parameters["@YX_CMSContent"].Value = TextBox4.Text;
            dr.Parameters.Add(new SqlParameter("@ChannelID", System.Data.SqlDbType.SmallInt));
            dr.Parameters["@ChannelID"].Value = Request["ChannelID"].ToString();
            dr.ExecuteNonQuery();
            Exc_sql.Close();
            Response.Write("<script>alert('操作成功！');location.href='YX_Admin_SitModel.aspx?ChannelID=" + Uri.EscapeDataString(Request["ChannelID"].ToString()) + "'</script>");
        }
        catch
        {
            DrabeTra.DrabeTra_fc.Show_Msg("系统发生错误！回滚操作");
        }
        finally
        {
            Exc_sql.Close();
        }


    }
    /// <summary>
    /// The parameter shadows the DropDownList4 field, so whichever list is passed gets channel
    /// names as text and YX_ID as values; Add passes DropDownList4 and Edit passes DropDownList5.
    /// </summary>
    private void bindDropdownlist(DropDownList DropDownList4)
    {
        Exc_sql.Open();
        string sql = "select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter dr_sql = new SqlDataAdapter();
        dr_sql.SelectCommand = new SqlCommand(sql, Exc_sql.con);
        DataSet ds = new DataSet();
        dr_sql.Fill(ds, "drop");
        DropDownList4.DataSource = ds;
        DropDownList4.DataTextField = "YX_ChannelName";
        DropDownList4.DataValueField = "YX_ID";
        DropDownList4.DataBind();
        Exc_sql.Close();
    }
}
