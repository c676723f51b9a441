/*
 * Admin list for tags and their fields. Without a YX_FX query value, the page shows every
 * yx_labewrite tag in dg1 on Panel1. With one, it shows that tag's top-level yx_labeviwe fields in
 * DataGrid1 on Panel2. Public helpers turn type codes and ids into display text. Button2 and
 * Button3 delete the ids posted in YX_CH along with their dependent rows, and Button4 re-filters
 * dg1. One Exsql connection is shared by these methods, and each method that opens it closes it in
 * a finally block.
 */
using System; 
using System.Data; 
using System.Data.SqlClient; 
using System.Collections; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 
using DrabeTra;
public partial class Admin_YX_labe_yx_labeview: System.Web.UI.Page 
{
    DrabeTra.YX_sql Exsql = new YX_sql();
    DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();
    protected void Page_Load(object sender, EventArgs e)
    {
        string b = "";
        if (Request["YX_FX"]!=null)
        {
            b = Request["YX_FX"].ToString();
        }        
        if (!IsPostBack)
        {
            // Any non-empty YX_FX value switches the page to the field view for that tag id.
            if (b != "") 
            {
                Panel1.Visible = false;
                Panel2.Visible = true;
                this.bind2();
           }
           else
           {
                Panel1.Visible = true;
                this.bind();
           }
        }
    }
    private void bind()
    {
       try
        {
            Exsql.Open();
            
            string sqlStr = "";
            // Rows with higher yx_type values are listed first.
            sqlStr = "select * from yx_labewrite order by yx_type desc";
            SqlDataAdapter sqlda = new SqlDataAdapter(sqlStr, Exsql.con);
            DataSet ds = new DataSet();
            sqlda.Fill(ds, "Cms3");
     
            dg1.DataSource = ds.Tables["Cms3"].DefaultView;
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
    private void bind2()
    {
        try
        {
            Exsql.Open();

            string sqlStr = "";
            // Only top-level fields are listed; option rows carry a non-zero yx_paretid.
            sqlStr = "select * from yx_labeviwe where yx_bigid=@bigid and yx_paretid=0 order by yx_id desc";
            SqlDataAdapter sqlda = new SqlDataAdapter(sqlStr, Exsql.con);
            sqlda.SelectCommand.Parameters.AddWithValue("@bigid", Request["YX_FX"]);
            DataSet ds = new DataSet();
            sqlda.Fill(ds, "Cms3");

            DataGrid1.DataSource = ds.Tables["Cms3"].DefaultView;
            DataGrid1.DataBind();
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
    protected void Button1_Click(object sender, EventArgs e)
    {

    }
    protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {

        // ItemIndex is -1 for header and footer rows, so they keep their own style.
        if (e.Item.ItemIndex == -1)
            return;
        e.Item.Attributes.Add("bgcolor", "#EFFFDA");
        // The handler is carried in the attribute name, which renders as
        // onMouseOver=this.style.backgroundColor="#EDEBEF", an inline script that recolours the
        // row on hover. The next line sets #F6F6F6 on mouse out, not the starting #EFFFDA.
        e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");
        e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");
    }
    /// <summary>
    /// Type 1 maps to the dynamic-tag text; every other value, including 0, maps to the static-tag
    /// text.
    /// </summary>
    public string Cmstypename(int inc)
    {
        string typename="";
        if(inc==1)
        {
         typename="动态标签";   
        }
        else
        {
           typename="静态标签";  
        }    
    
        return typename;
    }
    /// <summary>
    /// Field type 1 maps to the selection-type text; any other value maps to the fill-in text
    /// without parameters.
    /// </summary>
    public string Cmstypename2(int inc)
    {
        string typename = "";        if (inc == 1)
        {
            typename = "选择类型";
        }
        else
        {
            typename = "填写类型(无参数)";
        }
        return typename;
    }
    /// <summary>
    /// For tpye 1, this joins the names of all yx_labeviwe rows whose yx_paretid is inc, each
    /// followed by a non-breaking space, a bold green bar and another space. For example, children
    /// A and B give "A | B | " in that markup. Any other tpye gives an empty string.
    /// </summary>
    public string Cmstypename3(int inc,int tpye)
    {
        string typename = "";
        if (tpye == 1)
        {
            string sql = "select yx_name from yx_labeviwe where yx_paretid="+inc+"";
            SqlDataReader spdr = Exsql.Re_dr(sql);             while (spdr.Read())
            {
                typename = typename+spdr[0].ToString()+"&nbsp;<span style='font-weight:bold;color:green'>|</span>&nbsp;";
            }
            spdr.Close();        }
        else
        {
            typename = "";
        }
        return typename;
    }
    /// <summary>
    /// Returns Page_Type from the first YX_PageType row whose Page_TypeValue equals typeclass. A
    /// null typeclass is searched as empty text, and either no row or a read error gives an empty
    /// string.
    /// </summary>
    public string RetStr(String typeclass)
    {
        string retstr = "";
        this.Exsql.Open();
        string sql = "select * from YX_PageType where Page_TypeValue=@typeclass";
        SqlCommand consql = new SqlCommand(sql, this.Exsql.con);
        consql.Parameters.AddWithValue("@typeclass", typeclass ?? "");
        SqlDataReader spdr = consql.ExecuteReader();
        try
        {
            if (spdr.Read())
            {
                retstr = spdr["Page_Type"].ToString();
            }
        }
        catch { }
        finally
        {
            spdr.Close();
            this.Exsql.Close();
        }
        return retstr;
    }
    /// <summary>
    /// Keeps only the comma-separated entries that parse as integers and rewrites them as plain
    /// digits. For example, " 3, x,12" gives "3,12", while null or no valid entry gives an empty
    /// string. The deletes below put this result into their IN lists.
    /// </summary>
    private static string IdList(string ids)
    {
        ArrayList list = new ArrayList();
        if (ids != null)
        {
            foreach (string item in ids.Split(','))
            {
                int id;
                if (int.TryParse(item.Trim(), out id))
                {
                    list.Add(id.ToString());
                }
            }
        }
        return string.Join(",", (string[])list.ToArray(typeof(string)));
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        this.Exsql.Open();
        try
        {
            // Request.Form joins repeated YX_CH fields with commas, so several ids arrive as one
            // list.
            string f = IdList(Request.Form["YX_CH"]);
            string s = "";
            s = "delete from yx_labewrite where YX_ID in (" + f + ")";
            this.Exsql.YX_ExecSql(s);
            // Removes every field and option row of the deleted tags, since all of them carry the
            // tag id in yx_bigid.
            s = "delete from yx_labeviwe where yx_bigid  in(" + f + ")";
            this.Exsql.YX_ExecSql(s);
            Response.Redirect("yx_labeview.aspx");
        }
        catch
        {
        }
        finally
        {
            this.Exsql.Close();
        }
    }
    protected void Button3_Click(object sender, EventArgs e)
    {
        this.Exsql.Open();
        try
        {
            string f = IdList(Request.Form["YX_CH"]);
            string s = "";
            s = "delete from yx_labeviwe where yx_id  in(" + f + ")";
            this.Exsql.YX_ExecSql(s);
            // Then removes the options whose parent is a deleted field; only this one level below
            // the fields is removed.
            s = "delete from yx_labeviwe where yx_paretid  in(" + f + ")";
            this.Exsql.YX_ExecSql(s);
            // Keeps YX_FX in the URL so the same tag's field list reloads.
            Response.Redirect("yx_labeview.aspx?YX_FX=" + Request["YX_FX"] + "");
        }
        catch
        {
        }
        finally
        {
            this.Exsql.Close();
        }    
        
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        // Builds the WHERE clause. lclass 1 keeps tags whose type is not 1, lclass 2 keeps only
        // type 1, and any other value keeps all. A non-empty sj adds, by sclass, an exact id match
        // or a substring match on name or value. For example, lclass 2, sclass 2 and sj ab give
        // where yx_type=1 and yx_name like '%' + @sj + '%'.
        string wh = "";
        switch (lclass.Value)
        {
            case "1":
                wh += " where yx_type<>1";
                break;
            case "2":
                wh += " where yx_type=1";
                break;            default:
                wh += " where 1=1";
                break;
        }
        if (sj.Text != "")
        {
            switch (sclass.Value)
            {
                case "1":
                    wh += " and yx_id=@sj";
                    break;
                case "2":
                    wh += " and yx_name like '%' + @sj + '%'";
                    break;
                case "3":
                    wh += " and yx_value like '%' + @sj + '%'";
                    break;                default:
                    break;
            }        
        
        }         try        {            
            Exsql.Open();            
            string sqlStr = "";            
            sqlStr = "select * from yx_labewrite "+wh+" order by yx_type desc";            
            SqlDataAdapter sqlda = new SqlDataAdapter(sqlStr, Exsql.con);            
            // @sj is always added, even when the built clause does not use it. With sclass 1, a
            // non-numeric sj makes the query fail, and the error message is written to the page.
            sqlda.SelectCommand.Parameters.AddWithValue("@sj", sj.Text);
            DataSet ds = new DataSet();            
            sqlda.Fill(ds, "Cms3"); 
            dg1.DataSource = ds.Tables["Cms3"].DefaultView;            
            dg1.DataBind();        
        }        
        catch (Exception ex)        
        {            
            Response.Write(ex.Message);        
        }        
        finally        { 
            Exsql.Close();        
        }    
    }
    protected void dg1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

}
