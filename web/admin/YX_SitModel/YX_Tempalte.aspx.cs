/*
 * Admin page for the template schemes in YX_Template, switched by the Flag query value: "Admin"
 * lists all schemes, "Add" shows the new-scheme form and "Edit" loads the scheme with ID YX_FX
 * into the edit form. A bulk action on checked rows either makes them the selected schemes or
 * deletes them along with their rows in the dependent model, style and content tables. After a
 * change, a script reloads the frame named left in the top window, and Show_Msg is given the list
 * URL. Each handler opens the shared Exsql connection itself.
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

public partial class Admin_YX_SitModel_YX_Tempalte : System.Web.UI.Page
{
    /// <summary>
    /// Shared by every handler; its con property supplies the connection for the adapters and
    /// commands.
    /// </summary>
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Any other Flag value, or none, leaves every panel at its markup default.
            if (Request["Flag"] == "Admin")
            {
                BindTemplate();
                Panel1.Visible = true;
                Panel2.Visible = false;
                panel4.Visible = false;
            }
            else if (Request["Flag"] == "Add")
            {
                Panel2.Visible = true;
                Panel1.Visible = false;
                panel4.Visible = false;
            }
            else if (Request["Flag"] == "Edit")
            {
                Exsql.Open();
                // YX_FX goes through Convert.ToInt16 before it is joined into the SQL, so a
                // non-numeric value throws rather than reaching the query.
                string YX_Str = "select * from YX_Template where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
                SqlDataReader dr = Exsql.Re_dr(YX_Str);
                if (dr.Read())
                {
                    et1.Text = dr["YX_Template_Name"].ToString();
                    et2.Text = dr["YX_Template_Dir"].ToString();
                    et3.Text = dr["YX_Template_Desc"].ToString();
                }
                dr.Close();
                Exsql.Close();
                panel4.Visible = true;
                Panel2.Visible = false;
                Panel1.Visible = false;
            }
        }
    }
    #region 按钮事件

    /// <summary>
    /// Applies the action chosen in DropDownList1 to the scheme IDs checked in YX_CH: value "1"
    /// marks them selected, "2" deletes them, and any other value only shows a message.
    /// </summary>
    protected void Button2_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
            string YX_CH = Request.Form["YX_CH"];//选择Checkbox的值
            string strse = ""; //update 要执行的SQL 语句
            if ((YX_CH == null) || (YX_CH == ""))
            {
                DrabeTra_fc.Show_Msg("请至少选择一种模板方案！");
                // Response.End stops the request by raising an exception; the runtime raises it
                // again after the empty catch, and the finally block still closes the connection.
                Response.End();
            }
            // Reduces the posted list to integers, so a value like "2, 5" becomes "2,5", and a
            // non-numeric part throws into the catch.
            YX_CH = SafeIdList(YX_CH);
            if (DropDownList1.SelectedValue == "1")
            {
                //先把数据库里面的已选模版清0
                strse = "Update YX_Template set YX_Template_SelectedFlag=0";
                // Clearing every flag first makes the checked schemes the only selected ones;
                // running the two updates the other way round would leave none selected.
                Exsql.YX_ExecSql(strse);
                strse = "Update YX_Template set YX_Template_SelectedFlag=1 where YX_ID in (" + YX_CH + ")";
                Exsql.YX_ExecSql(strse);
            }
            else if (DropDownList1.SelectedValue == "2")
            {
                string checkselect = "select max(YX_Template_SelectedFlag) from YX_Template where YX_ID in (" + YX_CH + ")";
                // For checked schemes with flags 0 and 1 the maximum is 1, so the whole batch is
                // refused even though one of the schemes is unselected.
                int check = Convert.ToInt16(Exsql.YX_Execint(checkselect));
                // The highest flag among the chosen schemes is tested. Deletion stops when it
                // equals 1, the active flag.
                if (check == 1)
                {
                    DrabeTra_fc.Show_Msg("选中状态的模板不能删除！");
                    Response.End();
                }
                Exsql.Open();

                //删除相应模板的CMS内容
                //删除相应模板的CSS内容
                strse = "delete from YX_CMSModel where YX_TemplateType in (" + YX_CH + ")";
                // All five deletes use the same integer ID list: rows linked by YX_TemplateType in
                // YX_CMSModel, YX_CMSCSS and YX_ModCms go first, then the schemes themselves, then
                // their YX_CMS tags.
                Exsql.YX_ExecSql(strse);
                strse = "delete from YX_CMSCSS where YX_TemplateType in (" + YX_CH + ")";
                Exsql.YX_ExecSql(strse);
                strse = "delete from YX_ModCms where YX_TemplateType in (" + YX_CH + ")";
                Exsql.YX_ExecSql(strse);
                strse = "delete from YX_Template where YX_ID in (" + YX_CH + ")";
                Exsql.YX_ExecSql(strse);
                strse = "delete from YX_CMS where YX_TemplateType in (" + YX_CH + ")";
                Exsql.YX_ExecSql(strse);
            }
            else
            {
                DrabeTra_fc.Show_Msg("请选择模版！");
            }
            // Runs after either branch and reloads the frame named left in the top window, so it
            // shows the changed schemes.
            Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
            DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");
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
    /// Fills dg1 with every YX_Template row, with no filter and no ordering.
    /// </summary>
    private void BindTemplate()
    {
        Exsql.Open();
        string YX_Str = "Select * from YX_Template";
        DataSet ds = new DataSet();
        SqlDataAdapter da = new SqlDataAdapter(YX_Str, Exsql.con);
        da.Fill(ds, "Temptab");
        dg1.DataSource = ds.Tables[0].DefaultView;
        dg1.DataBind();
        Exsql.Close();
    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // ItemIndex is -1 for header, footer and pager rows, which keep their own styling.
        if (e.Item.ItemIndex == -1) return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The script sits in the attribute name, so the row renders
        // onMouseOver=this.style.backgroundColor="#EDEBEF" as an inline hover handler.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Builds the two-label status shown for a scheme: Code 1 colours the first label red and
    /// leaves the second grey, and any other code, such as 0, greys both.
    /// </summary>
    public string Stat(int Code)
    {
        string St;
        if (Code == 1)
        {
            St = "<font color=red>选中状态</font>&nbsp<font color=#cccccc>未选种</font>";
        }
        else
        {
            St = "<font color=#cccccc>选中状态</font>&nbsp<font color=#cccccc>未选种</font>";
        }
        return St;
    }
    /// <summary>
    /// Inserts a scheme from the add form, passing each value through a VarChar(50) parameter.
    /// YX_Template_SelectedFlag is not set here, so its value for a new scheme is left to the
    /// table.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        string YX_str = "insert into YX_Template (YX_Template_Name,YX_Template_Dir,YX_Template_Desc) values (@YX_Template_Name,@YX_Template_Dir,@YX_Template_Desc)";
        SqlCommand cmd = new SqlCommand(YX_str, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Name", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Dir", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Desc", SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = t1.Text.ToString();
        cmd.Parameters[1].Value = t2.Text.ToString();
        cmd.Parameters[2].Value = t3.Text.ToString();
        cmd.ExecuteNonQuery();
        Exsql.Close();
        Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
        DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        // Only the ID is joined into the SQL text, after Convert.ToInt16; the three edited fields
        // are sent as parameters.
        string YX_Str = "update YX_Template set YX_Template_Name=@YX_Template_Name,YX_Template_Dir=@YX_Template_Dir,YX_Template_Desc=@YX_Template_Desc where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
        SqlCommand cmd = new SqlCommand(YX_Str, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Name", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Dir", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_Template_Desc", SqlDbType.VarChar, 50));
        cmd.Parameters[0].Value = et1.Text.ToString();
        cmd.Parameters[1].Value = et2.Text.ToString();
        cmd.Parameters[2].Value = et3.Text.ToString();
        cmd.ExecuteNonQuery();
        Exsql.Close();
        Response.Write("<script language=javascript>window.top.left.location.reload();</script>");
        DrabeTra_fc.Show_Msg("操作成功！", "YX_Tempalte.aspx?Flag=Admin");
    }

    /// <summary>
    /// Trims each comma-separated part, parses it as Int32 and rejoins the parts, so " 8 ,9"
    /// becomes "8,9". A non-numeric or out-of-range part throws, and null or empty input is
    /// returned as is.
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
