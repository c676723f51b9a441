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

public class VipUser_yx_cerdpj : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

		YX_sql Exc_sql = new YX_sql();
		public string sgoodage;
		public string sporage;
		public string goodage;
		public string poage;
		public int sgoodida = 0;
		public int smiida = 0;
		public int sporida = 0;
		public int goodida = 0;
		public int miida = 0;
		public int porida = 0;
		public float sum1,sum2,sum3,sum4,sum5,sum6,sum7,sum8,sum9,sum10,sum11,sum12,sum13,sum14=0;
		public int ysgoodida=0;
		public int ysmiida=0;
		public int ysporida=0;
		public int ygoodida=0;
		public int ymiida=0;
		public int yporida=0;
		public int lsgoodida=0;
		public int lsmiida=0;
		public int lsporida=0;
		public int lgoodida=0;
		public int lmiida=0;
		public int lporida=0;
		public int cerdit=0;
		public int bcredit=0;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected VipUser_Top_vip top_vip1;
		protected VipUser_Left_vip left_vip2;
		protected System.Web.UI.WebControls.DataGrid dg1;
		protected Standny.WebControls.WebPager WebPager1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected Standny.WebControls.WebPager WebPager2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.HtmlControls.HtmlForm formsp;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected VipUser_Foot_vip foot_vip3;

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
		if(!IsPostBack)
		{
			string action="";
			if(Request["action"]!=null)
				action=Request["action"].ToString();
			if(action=="")
			{
				
				Panel1.Visible=true;
				Panel3.Visible=true;
				manage_band();
				manage_band2();
			}
			else if(action=="pj")
			{
				Panel2.Visible=true;
			}
			else if(action=="pj2")
			{
				Panel4.Visible=true;
			}
			else if(action=="insert")
			{
				insert();
			}
			else if(action=="insert2")
			{
				insert2();
			}
		}
	}
	
	public string addssband()
	{
		int YX_orderid=0;
		if(Request["orderid"]!=null)
		{
			YX_orderid=Convert.ToInt32(Request["orderid"]);
		}
		else
		{
			DrabeTra_fc.Show_Msg("参数错误");
		}
		
		string YX_proand;
		YX_proand="select yx_id,yx_proid,yx_proname,yx_userid from yx_orderform where yx_id="+YX_orderid+" and yx_ispj<>1";
		string tyb;
		tyb="";
		int user_id = 0;
		try
		{
			SqlDataReader dr;
			dr=Exc_sql.Re_dr(YX_proand);
			if(dr.Read())
			{
				tyb=tyb+"<input type=hidden value="+dr["yx_id"].ToString()+" name=yx_orderid><input type=hidden value="+dr["yx_userid"].ToString()+" name=yx_userid><input type=hidden value="+dr["yx_proid"].ToString()+" name=YX_proid><input type=hidden value="+dr["yx_userid"].ToString()+" name=yx_id>";
				user_id=Convert.ToInt32(dr["yx_userid"].ToString());
				Label2.Text="<a href=../showProduct.aspx?YX_MID="+dr["yx_proid"]+" target=_blank>"+HttpUtility.HtmlEncode(dr["yx_proname"].ToString())+"</a>";
			}
			dr.Close();
			dr.Dispose();
			Label1.Text=Exc_sql.YX_GetObj("select yx_user from YX_UserInfo where yx_userid = "+user_id+"").ToString();
			Exc_sql.Close();
		}
		catch(Exception e)
		{
			throw new Exception(e.Message);
		}
		finally
		{
			Exc_sql.Close();
		}
		return tyb.ToString();
	}
	
	public string addssband2()
	{
		int YX_orderid=0;
		if(Request["orderid"]!=null)
		{
			YX_orderid=Convert.ToInt32(Request["orderid"]);
		}
		else
		{
			DrabeTra_fc.Show_Msg("参数错误");
		}
		
		string YX_proand;
		YX_proand="select yx_id,yx_proid,yx_proname,yx_reuserid  from yx_orderform where yx_id="+YX_orderid+" and yx_ispj2<>1";
		string tyb;
		tyb="";
		try
		{
			SqlDataReader dr;
			dr=Exc_sql.Re_dr(YX_proand);
			if(dr.Read())
			{
				tyb=tyb+"<input type=hidden value="+dr["yx_id"].ToString()+" name=yx_orderid><input type=hidden value="+dr["yx_reuserid"].ToString()+" name=yx_userid><input type=hidden value="+dr["yx_proid"].ToString()+" name=YX_proid><input type=hidden value="+dr["yx_reuserid"].ToString()+" name=yx_id>";
				Label3.Text=dr["yx_reuserid"].ToString();
				Label4.Text="<a href=../showProduct.aspx?YX_MID="+dr["yx_proid"]+" target=_blank>"+HttpUtility.HtmlEncode(dr["yx_proname"].ToString())+"</a>";
			}
			dr.Close();
			dr.Dispose();
			Exc_sql.Close();
		}
		catch(Exception e)
		{
			throw new Exception(e.Message);
		}
		finally
		{
			Exc_sql.Close();
		}
		return tyb.ToString();
	}
	

	private void manage_band()
	{
	 
	   try
		{
		
		  string strand = "";
		  int pagenumber = 0;
		  int middlenumber=0;
		  int orderType = 1;
		  string orderfield = "yx_orderdate";
		  string fieldvar = "yx_id,yx_proid,yx_proname,yx_userid"; // 需要选的字段
		  string condiation=" yx_reuserid="+top_vip1.user_id+" and yx_orderstart=5 and yx_ispj<>1";		  
		  orderfield="yx_orderdate";  
		  orderType = 1;
		  Pager.Paging(dg1,WebPager1,"yx_orderform",orderfield,orderType,orderfield,condiation,WebPager1.PageSize,WebPager1.CurrentPageIndex, fieldvar);
		}
		catch(Exception e)
		{
		   Response.Write(e.Message);
		}
		finally
		{
			Exc_sql.Close();
		}
	}
	protected void WebPager1_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs e)
	{
	   WebPager1.CurrentPageIndex = e.NewPageIndex;
	   manage_band();
	}
	
	private void manage_band2()
	{
	 
	   try
		{
		
		  string strand = "";
		  int pagenumber = 0;
		  int middlenumber=0;
		  int orderType = 1;
		  string orderfield = "yx_orderdate";
		  string fieldvar = "yx_id,yx_proid,yx_proname,yx_reuserid"; // 需要选的字段
		  string condiation=" yx_userid="+top_vip1.user_id+" and yx_orderstart=5 and yx_ispj2<>1";		  
		  orderfield="yx_orderdate";
		  orderType = 1;
		  Pager.Paging(DataGrid1,WebPager2,"yx_orderform",orderfield,orderType,orderfield,condiation,WebPager2.PageSize,WebPager2.CurrentPageIndex, fieldvar);
		}
		catch(Exception e)
		{
		   Response.Write(e.Message);
		}
		finally
		{
			Exc_sql.Close();
		}
	}
	protected void WebPager2_PageChanged(object src, Standny.WebControls.WebPager.PageChangedEventArgs ee)
	{
	   WebPager2.CurrentPageIndex = ee.NewPageIndex;
	   manage_band2();
	}
	
	//卖家评价成功
	protected void insert()
	{
	   
	    string YX_lxfs="N/A";
		string YX_fhsj="N/A";
		string YX_xfcd="N/A";
		string YX_ddzt="N/A";
		string YX_thfw="N/A";		
		string YX_sellcontent="";
		string YX_pjtype="";
		int YX_proid=0;
		int YX_selluserid=0;		
		int yx_id=0;	
		if(Request["yx_orderid"]!="" && Request["yx_orderid"]!=null)
		{
			yx_id=Convert.ToInt32(Request["yx_orderid"]);
		}
		
		if(Request["yx_lxfs"]!="" && Request["yx_lxfs"]!=null)
		{
			YX_lxfs=Request["yx_lxfs"].ToString();
		}
			
		if(Request["yx_fhsj"]!="" && Request["yx_fhsj"]!=null)
		{
			YX_fhsj=Request["yx_fhsj"].ToString();
		}
		
		if(Request["yx_xfcd"]!="" && Request["yx_xfcd"]!=null)
		{
			YX_xfcd=Request["yx_xfcd"].ToString();
		}
		
		if(Request["yx_ddzt"]!="" && Request["yx_ddzt"]!=null)
		{
			YX_ddzt=Request["yx_ddzt"].ToString();
		}
		
		if(Request["yx_thfw"]!="" && Request["yx_thfw"]!=null)
		{
			YX_thfw=Request["yx_thfw"].ToString();
		}
			
		if(Request["YX_sellcontent"]!="" && Request["YX_sellcontent"]!=null)
		{
			YX_sellcontent=Request["YX_sellcontent"].ToString();
		}
		
		if(Request["YX_pjtype"]!="" && Request["YX_pjtype"]!=null)
		{
			YX_pjtype=Request["YX_pjtype"].ToString();
		}
		
		if(Request["YX_proid"]!="" && Request["YX_proid"]!=null)
		{
			YX_proid=Convert.ToInt32(Request["YX_proid"]);
		}
		
		if(Request["yx_userid"]!="" && Request["yx_userid"]!=null)
		{
			YX_selluserid=Convert.ToInt32(Request["yx_userid"]);
		}
		
		Exc_sql.Open();		
		System.Text.StringBuilder sb=new System.Text.StringBuilder();
		sb.Append("insert into yx_sell(");
		
		sb.Append("YX_userid,YX_proid,YX_selluserid,YX_sellcontent,YX_selltype,YX_pjtype,");		
		sb.Append("yx_lxfs,yx_fhsj,yx_xfcd,yx_ddzt,yx_thfw)");
		sb.Append(" values(");
	
		sb.Append("@YX_userid,@YX_proid,@YX_selluserid,@YX_sellcontent,@YX_selltype,@YX_pjtype,@yx_lxfs,@yx_fhsj,@yx_xfcd,@yx_ddzt,@yx_thfw)");
		SqlCommand check=new SqlCommand("select count(yx_id) from yx_orderform where yx_id=@yx_id and yx_reuserid=@me and yx_userid=@other and yx_ispj<>1", Exc_sql.con);
		check.Parameters.AddWithValue("@yx_id", yx_id);
		check.Parameters.AddWithValue("@me", top_vip1.user_id);
		check.Parameters.AddWithValue("@other", YX_selluserid);
		if(Convert.ToInt32(check.ExecuteScalar())==0)
		{
			Exc_sql.Close();
			DrabeTra_fc.Show_Msg("参数错误");
			return;
		}
		SqlCommand cmd = new SqlCommand(sb.ToString(), Exc_sql.con);
		
		cmd.Parameters.Add(new SqlParameter("@YX_userid", SqlDbType.Int));
		cmd.Parameters["@YX_userid"].Value=top_vip1.user_id;
		cmd.Parameters.Add(new SqlParameter("@YX_proid", SqlDbType.Int));
		cmd.Parameters["@YX_proid"].Value=YX_proid;
		cmd.Parameters.Add(new SqlParameter("@YX_selluserid", SqlDbType.Int));
		cmd.Parameters["@YX_selluserid"].Value=YX_selluserid;
		cmd.Parameters.Add(new SqlParameter("@YX_sellcontent", SqlDbType.VarChar,200));
		cmd.Parameters["@YX_sellcontent"].Value=YX_sellcontent;
		cmd.Parameters.Add(new SqlParameter("@YX_selltype",SqlDbType.Int));
		cmd.Parameters["@YX_selltype"].Value=2;
		cmd.Parameters.Add(new SqlParameter("@YX_pjtype", SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_pjtype"].Value=YX_pjtype;
		cmd.Parameters.Add(new SqlParameter("@yx_lxfs", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_lxfs"].Value=YX_lxfs;
		cmd.Parameters.Add(new SqlParameter("@yx_fhsj", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_fhsj"].Value=YX_fhsj;
		cmd.Parameters.Add(new SqlParameter("@yx_xfcd", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_xfcd"].Value=YX_xfcd;
		cmd.Parameters.Add(new SqlParameter("@yx_ddzt", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_ddzt"].Value=YX_ddzt;
		cmd.Parameters.Add(new SqlParameter("@yx_thfw", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_thfw"].Value=YX_thfw;
		
	
		cmd.ExecuteNonQuery();
		cmd.Parameters.Clear();	
		string sql="update yx_orderform set yx_ispj=1 where yx_id="+yx_id+"";	
		Exc_sql.YX_ExecSql(sql);
		int thisratcred=0;
		if(YX_pjtype=="好评")
		{
			thisratcred=1;
		}
		else if(YX_pjtype=="差评")
		{
			thisratcred=-1;
		}
		else
		{
			thisratcred=0;
		}
		sql="update yx_userinfo set yx_credit=yx_credit+"+thisratcred+" where yx_userid="+YX_selluserid+"";
		Exc_sql.YX_ExecSql(sql);		
		Exc_sql.Close();
		Exc_sql.Dispose();
		DrabeTra_fc.Show_Msg("评价成功!","yx_cerditedit.aspx");
	}
	
	
	//买家评价成功
	protected void insert2()
	{
	    string YX_lxfs="N/A";
		string YX_fhsj="N/A";
		string YX_sellcontent="";
		string YX_pjtype="";
		int YX_proid=0;
		int YX_selluserid=0;
		int yx_id=0;		
		if(Request["yx_orderid"]!="" && Request["yx_orderid"]!=null)
		{
			yx_id=Convert.ToInt32(Request["yx_orderid"]);
		}
		
		if(Request["yx_lxfs"]!="" && Request["yx_lxfs"]!=null)
		{
			YX_lxfs=Request["yx_lxfs"].ToString();
		}
			
		if(Request["yx_fhsj"]!="" && Request["yx_fhsj"]!=null)
		{
			YX_fhsj=Request["yx_fhsj"].ToString();
		}
		
		if(Request["YX_sellcontent"]!="" && Request["YX_sellcontent"]!=null)
		{
			YX_sellcontent=Request["YX_sellcontent"].ToString();
		}
		
		if(Request["YX_pjtype"]!="" && Request["YX_pjtype"]!=null)
		{
			YX_pjtype=Request["YX_pjtype"].ToString();
		}
		
		if(Request["YX_proid"]!="" && Request["YX_proid"]!=null)
		{
			YX_proid=Convert.ToInt32(Request["YX_proid"]);
		}
		
		if(Request["yx_userid"]!="" && Request["yx_userid"]!=null)
		{
			YX_selluserid=Convert.ToInt32(Request["yx_userid"]);
		}
		
		Exc_sql.Open();		
		System.Text.StringBuilder sb=new System.Text.StringBuilder();
		sb.Append("insert into yx_sell(");
		
		sb.Append("YX_userid,YX_proid,YX_selluserid,YX_sellcontent,YX_selltype,YX_pjtype,");		
		sb.Append("yx_lxfs,yx_fhsj)");
		sb.Append(" values(");
	
		sb.Append("@YX_userid,@YX_proid,@YX_selluserid,@YX_sellcontent,@YX_selltype,@YX_pjtype,@yx_lxfs,@yx_fhsj)");
		SqlCommand check=new SqlCommand("select count(yx_id) from yx_orderform where yx_id=@yx_id and yx_userid=@me and yx_reuserid=@other and yx_ispj2<>1", Exc_sql.con);
		check.Parameters.AddWithValue("@yx_id", yx_id);
		check.Parameters.AddWithValue("@me", top_vip1.user_id);
		check.Parameters.AddWithValue("@other", YX_selluserid);
		if(Convert.ToInt32(check.ExecuteScalar())==0)
		{
			Exc_sql.Close();
			DrabeTra_fc.Show_Msg("参数错误");
			return;
		}
		SqlCommand cmd = new SqlCommand(sb.ToString(), Exc_sql.con);
		
		cmd.Parameters.Add(new SqlParameter("@YX_userid", SqlDbType.Int));
		cmd.Parameters["@YX_userid"].Value=top_vip1.user_id;
		cmd.Parameters.Add(new SqlParameter("@YX_proid", SqlDbType.Int));
		cmd.Parameters["@YX_proid"].Value=YX_proid;
		cmd.Parameters.Add(new SqlParameter("@YX_selluserid", SqlDbType.Int));
		cmd.Parameters["@YX_selluserid"].Value=YX_selluserid;
		cmd.Parameters.Add(new SqlParameter("@YX_sellcontent", SqlDbType.VarChar,200));
		cmd.Parameters["@YX_sellcontent"].Value=YX_sellcontent;
		cmd.Parameters.Add(new SqlParameter("@YX_selltype",SqlDbType.Int));
		cmd.Parameters["@YX_selltype"].Value=1;
		cmd.Parameters.Add(new SqlParameter("@YX_pjtype", SqlDbType.VarChar, 50));
		cmd.Parameters["@YX_pjtype"].Value=YX_pjtype;
		cmd.Parameters.Add(new SqlParameter("@yx_lxfs", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_lxfs"].Value=YX_lxfs;
		cmd.Parameters.Add(new SqlParameter("@yx_fhsj", SqlDbType.VarChar, 200));
		cmd.Parameters["@yx_fhsj"].Value=YX_fhsj;
		
		cmd.ExecuteNonQuery();
		cmd.Parameters.Clear();		
		string sql="update yx_orderform set yx_ispj2=1 where yx_id="+yx_id+"";	
		Exc_sql.YX_ExecSql(sql);
		int thisratcred=0;
		if(YX_pjtype=="好评")
		{
			thisratcred=1;
		}
		else if(YX_pjtype=="差评")
		{
			thisratcred=-1;
		}
		else
		{
			thisratcred=0;
		}
		sql="update yx_userinfo set YX_bcredit=YX_bcredit+"+thisratcred+" where yx_userid="+YX_selluserid+"";
		Exc_sql.YX_ExecSql(sql);		
		Exc_sql.Close();
		Exc_sql.Dispose();
		DrabeTra_fc.Show_Msg("评价成功!","yx_cerditedit.aspx");
	}

	public string SetUrl()
	{
          DrabeTra.SolsaLio_DB chdb=new DrabeTra.SolsaLio_DB();
		  string url=chdb.System_Title();
		  return url;
	}
}
