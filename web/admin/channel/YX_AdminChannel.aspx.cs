/*
 * Shows every YX_Channel row in the dg1 grid and offers public helpers that the grid can call to
 * turn stored codes into labels. bind opens a DrabeTra.YX_sql connection, fills a DataSet and
 * binds it to the grid, and Page_Load calls it only on the first request.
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

public partial class Admin_channel_YX_AdminChannel : System.Web.UI.Page
{
  
    protected void Page_Load(object sender, EventArgs e)
    {
        if ( !IsPostBack)
        {
            bind();
        }
        
    }
    private void bind()
    {
        DrabeTra.YX_sql exc_sql = new DrabeTra.YX_sql();
        exc_sql.Open();
        string sql = "select * from YX_Channel";
        SqlCommand dr_sql = new SqlCommand(sql, exc_sql.con);
        SqlDataAdapter dr_ada = new SqlDataAdapter();
        dr_ada.SelectCommand = dr_sql;
        DataSet ds = new DataSet();
        dr_ada.Fill(ds, "tab2");
        dg1.DataSource = ds.Tables["tab2"].DefaultView;
        dg1.DataBind();
        exc_sql.Close();
    }

    /// <summary>
    /// type chooses the label pair: 0 gives the first pair and 1 gives the second. Within a pair,
    /// TypeID 1 takes the first label and any other TypeID takes the second, so (3,1) gives the
    /// second pair's second label. Any type other than 0 or 1 returns an empty string.
    /// </summary>
    public string ChannelTypeName(int TypeID, int type)
    {
        string a = "";
        if (type == 0)
        {
            if (TypeID == 1)
            {
                a = "内部频道";
            }
            else
            {
                a = "外部频道";
            }
        }
        else
        {
            if (type == 1)
            {
                if (TypeID == 1)
                {
                    a = "开启";
                }
                else
                    a = "关闭";
            }
        }
        return a;
    }
    /// <summary>
    /// Codes other than 1 and 2 return an empty string.
    /// </summary>
    public string ChannelModel_Name(int TypeID)
    {
        string a = "";
        switch (TypeID)
        {
        case 1:
            a = "文章频道";
            break;
        case 2:
            a = "商品频道";
            break;

        }
        return a;
    }
    /// <summary>
    /// Returns the template name for yx_id, or an empty string when YX_GetObj yields null.
    /// </summary>
    public string dis(int id)
    {
        DrabeTra.YX_sql exc_sql = new DrabeTra.YX_sql();
        string a = "";
        object b = exc_sql.YX_GetObj("select yx_template_name from yx_template where yx_id=" + id + "");
        if (b != null)
        {
            a = b.ToString();
        }
        return a;
    }
}
