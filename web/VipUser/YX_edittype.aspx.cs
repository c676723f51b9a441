using ASP;
using System;
using System.Web.UI;
using System.Web.SessionState;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Data.Common;
using DrabeTra;

using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class VipUser_YX_edittype : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
	protected VipUser_Top_vip top_vip1;
	protected System.Web.UI.WebControls.Label Label1;
	protected System.Web.UI.WebControls.Label Label2;
	YX_sql Exc_sql=new YX_sql();
	protected System.Web.UI.WebControls.HiddenField HiddenField1;
	protected System.Web.UI.WebControls.TextBox TextBox2;
	protected System.Web.UI.WebControls.TextBox TextBox1;
	protected System.Web.UI.WebControls.TextBox TextBox3;
	protected System.Web.UI.WebControls.Image Image1;
	protected System.Web.UI.WebControls.Label Label3;
	protected System.Web.UI.WebControls.Label Label4;
	protected System.Web.UI.WebControls.Button Button1;
	protected System.Web.UI.WebControls.Panel insertpro;
	protected System.Web.UI.WebControls.HyperLink HyperLink2;
	protected System.Web.UI.WebControls.Panel panel3;
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	protected VipUser_Foot_vip foot_vip3;
		public string userid;
		public string dis="";
		public int typeid;
		protected new System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		
		protected new ASP.global_asax ApplicationInstance {
			get {
				return ((ASP.global_asax)(this.Context.ApplicationInstance));
			}
		}
		
	protected void Page_Load(object sender, System.EventArgs e)
	{
		string YX_ID=Request["YX_ID"].ToString();
		if(!IsPostBack)
		{			
			string sqlstr="select YX_Class,YX_productName,YX_ProPrice,YX_Userid,YX_Spic,YX_Kcnum from YX_product where yx_id='"+YX_ID.Replace("'","''")+"'";
			SqlDataReader dr=Exc_sql.Re_dr(sqlstr);
			if(dr.Read ())
			{
				Label1.Text=HttpUtility.HtmlEncode(dr["YX_productName"].ToString());
				typeid=Convert.ToInt32(dr["YX_Class"].ToString());
				TextBox1.Text=dr["YX_ProPrice"].ToString();
				userid=dr["YX_Userid"].ToString();
				HiddenField1.Value=YX_ID;
				Image1.ImageUrl="../"+dr["YX_Spic"].ToString();
				Label3.Text="<br><br>商品名称："+HttpUtility.HtmlEncode(dr["YX_productName"].ToString())+"<br>商品价格："+dr["YX_ProPrice"].ToString()+"<br>商品数量："+dr["YX_Kcnum"].ToString()+"";
			}
			dr.Close();
			Label2.Text=display_root(typeid);
		}
	}
	
	private string display_root(int id)
	{
	  string sqlstr="select YX_ID,YX_classname,YX_parentpath,YX_depath from YX_productclass where YX_id="+id+"";
		SqlDataReader dr=Exc_sql.Re_dr(sqlstr);
		string str="";
		string str2="";
		string path="";
		int level=0;
		string sid="";
		string classname="";
		if (dr.Read())
		{
			path=dr["YX_parentpath"].ToString();
			str=str+dr["YX_classname"].ToString();
			level=Convert.ToInt32(dr["YX_depath"].ToString());
		}
		dr.Close();
		if(level>0)
		{
			string[] pathArr;
			pathArr=path.Split(',');
			for(int i=0;i<pathArr.Length;i++)
			{
				Exc_sql.Open();
				sqlstr="select yx_id,yx_classname from YX_productclass where yx_id="+pathArr[i]+"";
				dr=Exc_sql.Re_dr(sqlstr);
				if(dr.Read())
				{
					str2=str2+dr["YX_classname"].ToString()+">>";
					if(i==1)
						this.dis=dis+"商品"+i+"级类目：<input type=radio name=classid checked value="+dr["YX_ID"].ToString()+">"+dr["YX_classname"].ToString()+"<br>";
					if(i==2)
						this.dis=dis+"商品"+i+"级类目：<input type=radio name=classid value="+dr["YX_ID"].ToString()+">"+dr["YX_classname"].ToString()+"<br>";
					if(i==3)
						this.dis=dis+"商品"+i+"级类目：<input type=radio name=classid value="+dr["YX_ID"].ToString()+">"+dr["YX_classname"].ToString()+"<br>";
					
					
				}			
				dr.Close();
			}	
			this.dis=dis+"商品"+pathArr.Length+"级类目：<input type=radio name=classid value="+id+">"+str+"<br>";
		}
		str=str2+str;	
		return str;
	}

	public string disclass()
	{
		return this.dis;
	}

	protected void Button1_Click(object sender, System.EventArgs e)
	{
		Exc_sql.Open();
		try
		{
		  string classid=Request["classid"].ToString();
		  string dwValidDuration=Request["dwValidDuration"].ToString();
		  string sql="";		  
		  sql="select count(yx_userid) from YX_commend where yx_productid=@productid";
		  SqlCommand cmd=new SqlCommand(sql,Exc_sql.con);
		  cmd.Parameters.AddWithValue("@productid",HiddenField1.Value.ToString());
		  int rs=Convert.ToInt32(cmd.ExecuteScalar());
		  if(rs==1)
		  {
		  sql="update YX_commend set yx_classid=@classid,yx_days=@days,yx_name=@name,yx_price=@price,yx_special=@special where yx_productid=@productid";
		  }
		  else
		  {
		  sql="insert into YX_commend (yx_userid,yx_productid,yx_classid,yx_days,yx_name,yx_price,yx_special) values(@userid,@productid,@classid,@days,@name,@price,@special)";
		  }
		  cmd=new SqlCommand(sql,Exc_sql.con);
		  cmd.Parameters.AddWithValue("@userid",top_vip1.user_id.ToString());
		  cmd.Parameters.AddWithValue("@productid",HiddenField1.Value.ToString());
		  cmd.Parameters.AddWithValue("@classid",classid.ToString());
		  cmd.Parameters.AddWithValue("@days",dwValidDuration.ToString());
		  cmd.Parameters.AddWithValue("@name",TextBox2.Text.Trim().ToString());
		  cmd.Parameters.AddWithValue("@price",TextBox1.Text.ToString());
		  cmd.Parameters.AddWithValue("@special",TextBox3.Text.Trim().ToString());
		  cmd.ExecuteNonQuery();
		  insertpro.Visible=false;
		  panel3.Visible=true;
		}
		catch(Exception)
		{
			Response.Write("<script>alert('网页过期');document.location.href='selling_commodity.aspx';</script>");
		}
		finally
		{
			Exc_sql.Close();
		}
	}

	public string SetUrl()
	{
          DrabeTra.SolsaLio_DB chdb=new DrabeTra.SolsaLio_DB();
		  string url=chdb.System_Title();
		  return url;
	}
	
}
