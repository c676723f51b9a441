/*
 * Lists, searches, adds and deletes YX_ModCms rows for the template that Cms.TemplateID() returns.
 * On first load the request value YX_FS picks the view: "AddCMS" shows Panel2 with the channel
 * list filled, "EditCMS" shows Panel2 filled from a YX_CMS row, and anything else shows Panel1
 * with dg1 bound by bind(). Button3 inserts a row, Button2 deletes the checked ids after ToIdList
 * filters them, and Button4 rebinds dg1 with an optional search condition. Every method opens
 * Exsql before building commands on Exsql.con.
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
using DrabeTra;

public partial class Admin_YX_SitModel_YX_Module : System.Web.UI.Page
{
    /// <summary>
    /// Shared connection wrapper; adapters and commands below are built on its con field, so Open
    /// has to run before Fill or ExecuteNonQuery.
    /// </summary>
    DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
    DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        //返回频道位置
        HyperLink1.NavigateUrl = "YX_Module.aspx?ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";
        // Convert.ToInt32 turns a missing ChannelID into 0 and throws FormatException on
        // non-numeric text, so both links always carry a number.
        HyperLink2.NavigateUrl = "YX_Module.aspx?YX_FS=AddCMS&ChannelID=" + Convert.ToInt32(Request["ChannelID"]) + "";


        // An absent YX_FS gives null, which matches neither action and falls through to the list
        // view.
        string actionName = Request["YX_FS"];
        string cms_type = "";
        // None of these branches runs on postbacks, so button handlers work with the controls as
        // they were restored from the previous render.
        if (!IsPostBack)
        {
            if (actionName == "EditCMS")//修改页面信息
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                Exsql.Open();
                // Convert.ToInt16 makes a missing YX_FX 0 and throws OverflowException above
                // 32767.
                string str = "Select* from YX_CMS where YX_ID=" + Convert.ToInt16(Request["YX_FX"]) + "";
                SqlDataReader sqldr = Exsql.Re_dr(str);
                // Only the first matching row is read; with no match the controls keep their
                // markup defaults.
                if (sqldr.Read())
                {
                    t1.Text = sqldr["YX_CMS_Name"].ToString();

                    t3.Text = sqldr["YX_CMS_SM"].ToString();

                    cms_type = sqldr["YX_CMS_Type"].ToString();

                    t4.Text = sqldr["YX_CMS_Code"].ToString();
                }

                // The reader must be closed before the adapter reuses the same connection, because
                // a SqlConnection without MARS allows only one open reader.
                sqldr.Close();
                //查询出所有模型里的通用字段
                try
                {
                    string sqlText = "select * from YX_PageType";
                    SqlDataAdapter sqladapter = new SqlDataAdapter(sqlText, Exsql.con);
                    DataSet ds11 = new DataSet();


                    sqladapter.Fill(ds11, "tab1");
                }
                catch
                {
                }
                finally
                {
                    Exsql.Close();
                }

            }
            else if (actionName == "AddCMS") //添加页面
            {
                // DropDownList2 is what Button3 later reads for ChannelType.
                bindDropdownlist(DropDownList2);//绑定频道
                Panel1.Visible = false;
                Panel2.Visible = true;
            }
            else
            {
                Panel1.Visible = true;
                Panel2.Visible = false;
                bind();
            }
        }

    }
    #region 绑定cms表到表格列表
    /// <summary>
    /// Without ChannelID the query keeps rows with ChannelType=0; with ChannelID=5 it keeps
    /// ChannelType=5; both also match the current template.
    /// </summary>
    private void bind()
    {
        try
        {
            Exsql.Open();
            string sql = "";
            if (Request["ChannelID"] == null)
            {
                //绑定无栏目的
                sql = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=0";
            }
            else
            {
                //绑定有栏目的
                sql = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID() + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "";

            }
            SqlDataAdapter sqladapter = new SqlDataAdapter(sql, Exsql.con);
            DataSet ds = new DataSet();


            sqladapter.Fill(ds, "Cms");

            dg1.DataSource = ds.Tables["Cms"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            // Query errors are written into the page rather than thrown, and the finally block
            // still closes the connection.
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }

    #endregion
    protected void Button1_Click(object sender, EventArgs e)
    {

    }

    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1, so only data rows are styled.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // ASP.NET renders this as onMouseOver=this.style.backgroundColor="#EDEBEF", which turns
        // the pair into an inline script that recolours the row on hover.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    //标签类别的判断
    public string Cmstypename(int inc)
    {
        string cmsname = "";
        // Only 1 maps to a label; every other value returns an empty string.
        if (inc == 1)
        {
            cmsname = "全局标签";
        }
        return cmsname;
    }


    //保存标签
    protected void Button3_Click(object sender, EventArgs e)
    {
        Exsql.Open();
        try
        {
        // Every value goes in through a parameter, so the text is stored as entered.
        string str = "Insert into YX_ModCms (YX_ModCMSName,YX_ModCMSSM,YX_ModCMSCode,YX_TemplateType," +
                    "ChannelType) values(@YX_ModCMSName,@YX_ModCMSSM,@YX_ModCMSCode,@YX_TemplateType,@ChannelType)";
        SqlCommand cmd = new SqlCommand(str, Exsql.con);
        cmd.Parameters.Add(new SqlParameter("@YX_ModCMSName", SqlDbType.VarChar, 100));
        cmd.Parameters.Add(new SqlParameter("@YX_ModCMSSM", SqlDbType.VarChar, 50));
        cmd.Parameters.Add(new SqlParameter("@YX_ModCMSCode", SqlDbType.Text, 30000));
        cmd.Parameters.Add(new SqlParameter("@YX_TemplateType", SqlDbType.SmallInt));
        cmd.Parameters.Add(new SqlParameter("@ChannelType", SqlDbType.SmallInt));
        cmd.Parameters[0].Value = t1.Text;
        cmd.Parameters[1].Value = t3.Text;
        cmd.Parameters[2].Value = t4.Text;
        cmd.Parameters[3].Value = Cms.TemplateID();
        // The selected value is a YX_Channel id, or "0" for the appended no-channel item.
        cmd.Parameters[4].Value = DropDownList2.SelectedValue;
        cmd.ExecuteNonQuery();
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功！", "YX_Module.aspx");
        }
        finally
        {
            Exsql.Close();
        }
    }

    //批量删除
    protected void Button2_Click(object sender, EventArgs e)
    {
        //判断请求
        Exsql.Open();
        try
        {
            // Keeps only integer entries, e.g. "3, x,7" becomes "3,7", so the IN list holds
            // nothing but numbers.
            string del = ToIdList(Request.Form["YX_CH"]);
            // With nothing checked, or nothing numeric, no delete runs.
            if (del != "")
            {
                string str = "";
                str = "delete from YX_ModCms where YX_ID in (" + del + ")";
                Exsql.YX_ExecSql(str);
                // The redirect ends the request, and the finally block still closes the
                // connection.
                Response.Redirect("YX_Module.aspx");
            }
        }
        catch
        {
        }
        finally
        {
            Exsql.Close();
        }

    }

    //只保留数字编号
    private static string ToIdList(string raw)
    {
        // Splits on commas, trims each part and keeps those int.TryParse accepts, re-formatted; "
        // 12,abc,007" gives "12,7", and null or empty input gives "".
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        foreach (string part in (raw ?? "").Split(','))
        {
            int id;
            if (int.TryParse(part.Trim(), out id))
                ids.Add(id.ToString());
        }
        return string.Join(",", ids.ToArray());
    }

    /// <summary>
    /// Fills DropDownList2 with YX_ChannelName as the text and YX_ID as the value.
    /// </summary>
    private void bindDropdownlist(DropDownList DropDownList)
    {
        Exsql.Open();
        string sqlStr = "select YX_ID,YX_ChannelName from YX_Channel";

        SqlDataAdapter sqladapter = new SqlDataAdapter();
        sqladapter.SelectCommand = new SqlCommand(sqlStr, Exsql.con);
        DataSet ds = new DataSet();
        sqladapter.Fill(ds, "drop");
        this.DropDownList2.DataSource = ds;
        this.DropDownList2.DataTextField = "YX_ChannelName";
        this.DropDownList2.DataValueField = "YX_ID";
        this.DropDownList2.DataBind();
        Exsql.Close();

        //追加
        this.DropDownList2.Items.Add(new ListItem("无频道", "0"));
        // The extra item is added after DataBind, which would otherwise clear it, and is
        // preselected so saving defaults to ChannelType 0.
        this.DropDownList2.SelectedValue = "0";
    }

    /// <summary>
    /// sclass picks the column: "1" matches yx_id exactly, "2" and "3" match a substring of name or
    /// description; any other value, or empty sj text, adds no condition.
    /// </summary>
    protected void Button4_Click(object sender, EventArgs e)
    {
        string sqllist = "";//定义初始化
        if (sj.Text != "")
        {
            switch (sclass.Value)
            {
                case "1":
                    sqllist = sqllist + " and yx_id=@sj";
                    break;
                case "2":
                    sqllist = sqllist + " and yx_modcmsname like '%'+@sj+'%'";
                    break;
                case "3":
                    sqllist = sqllist + " and yx_modcmssm like '%'+@sj+'%'";
                    break;
            }
        }//【end】
        try
        {
            Exsql.Open();
            string sql = "";
            if (Request["ChannelID"] == null)
            {
                //绑定无栏目的
                sql = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID()
                    + " and ChannelType=0" + sqllist;
            }
            else
            {
                //绑定有栏目的
                sql = "select * from YX_ModCms where YX_TemplateType=" + Cms.TemplateID()
                    + " and ChannelType=" + Convert.ToInt16(Request["ChannelID"]) + "" + sqllist;

            }
            SqlDataAdapter sqladapter = new SqlDataAdapter(sql, Exsql.con);
            // @sj is added only when the SQL mentions it; e.g. sclass "2" with "news" lists names
            // containing "news".
            if (sqllist != "")
                sqladapter.SelectCommand.Parameters.AddWithValue("@sj", sj.Text);
            DataSet ds = new DataSet();


            sqladapter.Fill(ds, "Cms");

            dg1.DataSource = ds.Tables["Cms"].DefaultView;
            dg1.DataBind();
        }
        catch (Exception ex)
        {
            Response.Write(ex.Message);
        }
        finally
        {
            Exsql.Close();
        }
    }
}
