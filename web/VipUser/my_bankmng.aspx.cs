using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class VipUser_my_bankmng : System.Web.UI.Page
{
    YX_sql Ex_sql = new DrabeTra.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.pnl1.Visible = true;
            this.pnl2.Visible = false;
            bind();
        }
        if (Request["action"] != null)
        {
            string action = Request["action"].ToString();
           
            switch (action)
            {
                case "admin": 
                    this.pnl1.Visible = true;
                    this.pnl2.Visible = false;
                    break;
                case "add":
                    this.pnl1.Visible = false;
                    this.pnl2.Visible = true;
                    break;
              
               
            }
        }
    }
    protected void bind()
    {
        string sql = "select a.*,b.yx_user from yx_bankcard a,yx_userinfo b where a.yx_userid=b.yx_userid and a.yx_userid=" + top_vip1.user_id.ToString();
        DataSet ds = new DataSet();
        SqlDataAdapter da = new SqlDataAdapter(sql, Ex_sql.con);
        try { da.Fill(ds, "bankcard"); }
        catch { }

        dg1.DataSource = ds.Tables["bankcard"];
        dg1.DataBind();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Request.Form["YX_CH"] == null)
        {
            DrabeTra_fc.Show_Msg("请选择要删除的银行账号");

        }
        string i_CH = Request.Form["YX_CH"];

        int userid = top_vip1.user_id;
        string ids = "";
        if (i_CH != null)
        {
            foreach (string item in i_CH.Split(','))
            {
                int id;
                if (int.TryParse(item.Trim(), out id))
                { ids += (ids == "" ? "" : ",") + id; }
            }
        }
        if (ids != "")
        {
            string sql = "delete from yx_bankcard where yx_id in (" + ids + ") and yx_userid=" + userid;
            Ex_sql.Executesql(sql);
        }
        bind();
    }
    //添加账户
    protected void add_click(object sender, EventArgs e)
    {
        //ddl1为开户行、account为银行账户、Text_name为开户人
        string sql = "insert into yx_bankcard (yx_bankname,yx_cardno,yx_name,yx_userid) values (@yx_bankname,@yx_cardno,@yx_name,@yx_userid)";
        SqlCommand cmd = new SqlCommand(sql, Ex_sql.con);
        cmd.Parameters.Add("@yx_bankname", SqlDbType.VarChar).Value = this.ddl1.SelectedItem.Text;
        cmd.Parameters.Add("@yx_cardno", SqlDbType.VarChar).Value = this.account.Text;
        cmd.Parameters.Add("@yx_name", SqlDbType.VarChar).Value = this.Text_name.Text;
        cmd.Parameters.Add("@yx_userid", SqlDbType.Int).Value =top_vip1.user_id;
        Ex_sql.Open();
        try
        {
            cmd.ExecuteNonQuery();
            Ex_sql.Close();
            bind();
            DrabeTra_fc.Show_Msg("银行账号添加成功！", "?action=admin");
        }
        catch
        {
            Response.Write("<script>alert('添加失败！银行账号不允许重复！请重填！');</script>");
        }
        finally 
        {
            Ex_sql.Close();
        }

    }
    public string SetUrl()
    {
        SolsaLio_DB u = new SolsaLio_DB();
        string url = u.System_Title();
        return url;
    }
    public string skin()
    {
        string action = "admin";
        string sql = "";
        if (Request["action"] != null)
        {
            action = Request["action"].ToString();
        }
        if (action == "admin") { sql = "<script language=javascript>document.getElementById('top1').className='menuHere';document.getElementById('top2').className='menuWill';document.getElementById('LinkButton1').className='toptitlehover';document.getElementById('LinkButton2').className='toptitle';</script>"; }
        else if (action == "add") { sql = "<script language=javascript>document.getElementById('top1').className='menuWill';document.getElementById('top2').className='menuHere';document.getElementById('LinkButton1').className='toptitle';document.getElementById('LinkButton2').className='toptitlehover';</script>"; }

        return sql;
    }
}
