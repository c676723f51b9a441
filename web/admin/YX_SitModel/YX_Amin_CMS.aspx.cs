/*
 * Admin page for the template tags stored in YX_CMS. With YX_FS=Admin it lists the tags of the
 * current template and channel. Otherwise it loads the tag chosen by YX_FX into an edit form with
 * a channel dropdown. Saving writes the form back by YX_ID and returns to the list with the same
 * ChannelID. Deleting removes the checked IDs posted in YX_CH, after SafeIdList has reduced them
 * to integers. Every handler shares the one Exsql connection wrapper and opens it before its
 * queries.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
using System.Data.SqlClient;

public partial class Admin_YX_SitModel_YX_Amin_CMS : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every handler and helper below, each of which opens it before querying; its con
    /// property feeds the adapters and commands built here.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    /// <summary>
    /// Used only by bind, to supply the template ID that filters the tag list.
    /// </summary>
    DrabeTra_CMS Cms = new DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        // YX_FS picks the mode; any value other than "Admin", including a missing one, falls
        // through to the edit form.
        string YX_FS = Request["YX_FS"];
        string YX_Cms_Type = ""; int ChannelType=0;
        if (!IsPostBack)
        {
            if (YX_FS == "Admin")
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind();
            }
            else
            {
                DrabeTra_fc.Check_num(Request["YX_FX"]);
                Panel1.Visible = false;
                Panel2.Visible = true;
                Exsql.Open();
                // YX_FX is converted to Int16 before it is joined into the SQL, so a non-numeric
                // value or an out-of-range one such as 40000 throws here instead of reaching the
                // query.
                string strse = "Select* from YX_CMS where YX_ID=" + Convert.ToInt16(Request["YX_FX"]);
                SqlDataReader dr = Exsql.Re_dr(strse);
                // When no row matches, the text boxes stay empty and ChannelType stays 0, so the
                // dropdown then selects the no-channel item.
                if (dr.Read())
                {
                    t1.Text = dr["YX_CMS_Name"].ToString();
                    t3.Text = dr["YX_CMS_SM"].ToString();
                    YX_Cms_Type = dr["YX_CMS_Type"].ToString();
                    t4.Text = dr["YX_CMS_Code"].ToString();
                    ChannelType = Convert.ToInt16(dr["ChannelType"]);
                }
                // The reader is closed before bindDropdownlist runs its own query on the same
                // connection.
                dr.Close();
                try
                {
                    // A stored ChannelType that matches no channel row selects the no-channel item.
                    // The empty catch leaves the dropdown as is, and the finally
                    // block closes the connection.
                    this.bindDropdownlist(DropDownList2,ChannelType);
                }
                catch
                {
                }
                finally { Exsql.Close(); }
            }
        }
    }

    /// <summary>
    /// Fills dg1 with tags whose YX_CMS_Type is not '1', for the template ID from Cms.TemplateID().
    /// It uses the channel in the ChannelID query value, or channel 0 when that value is absent.
    /// Any failure is written to the response as plain text, and the finally block closes the
    /// connection.
    /// </summary>
    private void bind()
    {
        try
        {
            Exsql.Open();
            string strse = "";
            if (Request["ChannelID"] == null)
            {
                strse = "select * from YX_CMS where YX_CMS_Type<>'1' and YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=0";
            }
            else
            {
                // ChannelID passes through Convert.ToInt16, so "3" yields ChannelType=3, and a
                // non-numeric value throws into the catch below.
                strse = "select * from YX_CMS where YX_CMS_Type<>'1' and YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "";
            }
            SqlDataAdapter da = new SqlDataAdapter(strse, Exsql.con);
            DataSet ds = new DataSet();
            da.Fill(ds, "Cms3");
            dg1.DataSource = ds.Tables["Cms3"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception t)
        {
            Response.Write(t.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }

    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    #region datagird的拉动分离事件
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header, footer and pager rows, so only data rows get the colours.
        if (e.Item.ItemIndex == -1) return;
        //鼠标移上去变色
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The attribute name carries the script, so the rendered pair reads
        // onMouseOver=this.style.backgroundColor="#EDEBEF", an inline handler that recolours the
        // row on hover; the next line restores #F6F6F6 on mouse out.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    #endregion
    /// <summary>
    /// Maps a tag type code to its label: 1 gives "全局标签", and every other value gives an empty
    /// string.
    /// </summary>
    public string Cmstypename(int inc)
    {
        string Inc_ode = "";
        if (inc == 1)
        {
            Inc_ode = "全局标签";
        }
        return Inc_ode;

    }
    /// <summary>
    /// Saves the edit form to the row whose YX_ID is the YX_FX query value. The dropdown's selected
    /// string value is sent as the Int ChannelType, so the no-channel item stores 0.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        string strse = "update YX_CMS set YX_CMS_Name=@YX_CMS_Name,YX_CMS_Code=@YX_CMS_Code,YX_CMS_SM=@YX_CMS_SM,ChannelType=@ChannelType where YX_ID=@YX_ID";
        SqlCommand cmd = new SqlCommand(strse, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_CMS_Name", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_CMS_Code", SqlDbType.Text, 50000));
        cmd.Parameters.Add(new SqlParameter("@YX_CMS_SM", SqlDbType.VarChar));
        cmd.Parameters.Add(new SqlParameter("@ChannelType", SqlDbType.Int));
        cmd.Parameters.Add(new SqlParameter("@YX_ID", SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = t1.Text;
        cmd.Parameters[1].Value = t4.Text;
        cmd.Parameters[2].Value = t3.Text;
        cmd.Parameters[3].Value = DropDownList2.SelectedValue;
        cmd.Parameters[4].Value = Request["YX_FX"];
        cmd.ExecuteNonQuery();
        // ChannelID is passed on so the list reopens filtered to the same channel.
        DrabeTra_fc.Show_Msg("操作成功", "YX_Amin_CMS.aspx?YX_FS=Admin&ChannelID=" + Request["ChannelID"] + "");
    }
    #region button2事件

    protected void Button2_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            // "4, 7" becomes "4,7"; a part such as "x" throws, the empty catch swallows it, and
            // nothing is deleted.
            string YX_CH = SafeIdList(Request.Form["YX_CH"]);
            string strse = "";
            strse = "delete from YX_CMS where YX_ID in (" + YX_CH + ")";
            Exsql.YX_ExecSql(strse);
            // Response.Redirect ends the request by raising an exception, which the runtime raises
            // again after the empty catch; the finally block still closes the connection.
            Response.Redirect("YX_Amin_CMS.aspx?YX_FS=Admin");
        }
        catch
        {
        }
        finally
        {
            Exsql.Close();
        }
    }
    #endregion
    /// <summary>
    /// Returns the Page_Type text of the first YX_PageType row whose Page_TypeValue equals
    /// typeclass, or an empty string when none matches; a null typeclass is sent as an empty
    /// string.
    /// </summary>
    public string RetStr(string typeclass)
    {
        string YX_FFilter = "";
        Exsql.Open();
        string strse = "select * from YX_PageType where Page_TypeValue=@Page_TypeValue";
        SqlCommand cmd = new SqlCommand(strse, Exsql.con);
        cmd.Parameters.AddWithValue("@Page_TypeValue", typeclass ?? "");
        // The reader is opened outside the try, so only errors while reading are swallowed; the
        // finally block closes both the reader and the connection.
        SqlDataReader dr = cmd.ExecuteReader();
        try
        {
            if (dr.Read())
            {
                YX_FFilter = dr["Page_Type"].ToString();
            }

        }
        catch
        {
        }
        finally
        {
            dr.Close();
            Exsql.Close();
        }
        return YX_FFilter;

    }
    /// <summary>
    /// Loads every YX_Channel row into DdLIST, with the channel name as text and YX_ID as value,
    /// then marks the item for id as selected.
    /// </summary>
    private void bindDropdownlist(DropDownList DdLIST,int id)
    {
        Exsql.Open();
        string SqlStr = "select YX_ID,YX_ChannelName from YX_Channel";
        SqlDataAdapter da = new SqlDataAdapter();
        da.SelectCommand = new SqlCommand(SqlStr, Exsql.con);
        DataSet ds = new DataSet();
        da.Fill(ds, "drop");
        DdLIST.DataSource = ds;
        DdLIST.DataTextField = "YX_ChannelName";
        DdLIST.DataValueField = "YX_ID";
        DdLIST.DataBind();
        Exsql.Close();
        // The stored channel is picked after DataBind, only when a matching item exists.
        bool found = id != 0 && DdLIST.Items.FindByValue(id.ToString()) != null;
        if (found)
        {
            DdLIST.SelectedValue = id.ToString();
        }
        // "无频道" (value 0) is added after binding, so it comes last in the list. It is pre-selected
        // only when the tag has no channel (id 0) or its channel is missing, which keeps ChannelType 0
        // round-tripping on save.
        ListItem li = new ListItem();
        // For id 5 with channel 5 present, found is true and the appended item stays unselected;
        // for id 0, or for a missing id 9, it is selected.
        if (!found)
        {
        li.Selected = true;
        }
        li.Text = "无频道";
        li.Value = "0";
        DropDownList2.Items.Add(li);
    }

    /// <summary>
    /// Rewrites a comma list of IDs as integers: each part is trimmed and parsed as Int32, so "
    /// 12,3 " becomes "12,3". A non-numeric or out-of-range part throws FormatException or
    /// OverflowException, and null or empty input is returned unchanged.
    /// </summary>
    private static string SafeIdList(string ids)
    {
        if (string.IsNullOrEmpty(ids)) return ids;
        string[] parts = ids.Split(',');
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = Convert.ToInt32(parts[i].Trim()).ToString();
        }
        return string.Join(",", parts);
    }
}
