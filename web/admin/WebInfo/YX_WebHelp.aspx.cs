/*
 * Manages help entries of type 1 in the YX_WebHelp table: a paged list, adding, editing, single
 * and bulk delete. On first load, Page_Load dispatches on the YX_FS query value. Edit loads record
 * YX_MID into the edit panel, Del and JJ change a row and then redirect, Add shows the add form,
 * and no value shows the list through bind. The shared Exc_sql field is opened and closed around
 * each database step within one request. The page number travels either in the iPage query value
 * or in the iPage drop-down.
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
using System.Text;
public partial class Admin_WebInfo_YX_WebHelp: System.Web.UI.Page
{
	/// <summary>
	/// A new instance is made for each page object, so it lives for one request only.
	/// </summary>
	DrabeTra.YX_sql Exc_sql=new DrabeTra.YX_sql();

    protected void Page_Load(object sender, EventArgs e)
    {

		string YX_FS = Request.QueryString["YX_FS"];
		string YX_MID = Request.QueryString["YX_MID"];
		string sql="";
		SqlDataReader Dr;
        if (!IsPostBack)
        {
			// A missing YX_FS is null, which is not "", so this block is entered but no branch
			// matches; the null check below then shows the list.
			if(YX_FS!="")
			{
				if(YX_FS=="Edit")
				{
					Panel2.Visible=false;
					Panel1.Visible=false;
					Panel3.Visible=true;
					Exc_sql.Open();
					// Convert.ToInt16 turns a missing YX_MID into 0 and throws on non-numeric text
					// or values above 32767; only the first row read is used.
					Dr=Exc_sql.Re_dr(Convert.ToInt16(YX_MID),"YX_WebHelp");
					if(Dr.Read())
					{
						// Column 4 fills the rich-text editor and column 3 fills the title box.
						content2.Value=Dr[4].ToString();
						TextBox1.Text=Dr[3].ToString();
					}
					Dr.Close();
					Exc_sql.Close();
				}
				if(YX_FS=="JJ")
				{
					Exc_sql.Open();
					// This branch updates YX_UserRank rather than YX_WebHelp, then leaves for the
					// rank page.
					sql="Update YX_UserRank set YX_SFSJ=0 where YX_ID='"+Convert.ToInt16(YX_MID)+"'";
					Exc_sql.YX_ExecSql(sql);
					Exc_sql.Close();
					Response.Redirect("YX_UserRank.aspx");
				}
				if(YX_FS=="Del")
				{
					Exc_sql.Open();
					sql="delete from YX_WebHelp where YX_ID='"+Convert.ToInt16(YX_MID)+"'";
					Exc_sql.YX_ExecSql(sql);
					Exc_sql.Close();
					Response.Redirect("YX_WebHelp.aspx");
				}
				if(YX_FS=="Add")
				{
					Panel2.Visible=true;
					Panel1.Visible=false;
					Panel3.Visible=false;
				}
			
			}
			if(YX_FS==null)
			{
				Panel2.Visible=false;
				Panel1.Visible=true;
				Panel3.Visible=false;
				bind();
			}
		}
    }
	private void bind()
	{
		try
		{
			Exc_sql.Open();
			string myselect="select * from YX_WebHelp where YX_TypeID=1 order by YX_ID desc";
			// The rows come from a separate SolsaLio_DB object, not from the Exc_sql connection
			// opened above.
			DrabeTra.SolsaLio_DB dbconn = new DrabeTra.SolsaLio_DB();
			System.Data.DataSet ds=dbconn.Db_ds(myselect,"YX_Prodect");
			dg1.DataSource= datalistbind(ds);
 			dg1.DataBind();
			
		}

		catch(Exception e) 
		{
			// Errors are written into the page instead of being thrown, and finally still closes
			// Exc_sql.
			Response.Write(e.Message);
		}
 
		finally 
		{
			Exc_sql.Close();

		}
	}
	/*数据集显示和分页函数 下面页面可以直接调用设置分页时,按20记录一页设置*/
	private PagedDataSource datalistbind(DataSet dst)
	{
		
		// Shows 20 rows per page; the page comes from the iPage request value and defaults to 1.
		// For example, 45 rows give PageCount 3, and iPage=2 sets CurrentPageIndex 1, showing rows
		// 21 to 40.
		PagedDataSource pds =new PagedDataSource();
		pds.DataSource=dst.Tables[0].DefaultView;
		pds.AllowPaging = true;
		pds.PageSize=20;
		int CurPage;
		if(Request["iPage"]!= null)
		{
			CurPage=Convert.ToInt32(Request["iPage"]);
		}
		else
		{
			CurPage=1;
		}
		//翻页
   		pds.CurrentPageIndex=CurPage-1;
   		//打印
   		Label1.Text="当前页："+"第"+CurPage+"/"+pds.PageCount+"页";
   		Label2.Text="共有"+pds.DataSourceCount+"条记录"+"　"+pds.PageSize+"/页";
   		// The previous link is set only off the first page and the next link only off the last
   		// one, so at an edge that link keeps its markup URL.
   		if (pds.IsFirstPage==false)
   		{
   		   prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1).ToString();
		}
   		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage=1";
		if (pds.IsLastPage==false)
		{
   		 next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1).ToString();
		}
   		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount;
   		// The page drop-down is filled only on the first request, so a postback does not add its
   		// items a second time.
   		if(IsPostBack==false)
   		{
			for (int i=1;i<pds.PageCount+1;i++) 
			{
			   iPage.Items.Add(new ListItem (i.ToString()+"页",i.ToString()));
			}
		}
	    return pds;
	}

	/// <summary>
	/// Rebuilds the list with the same query and link logic as bind and datalistbind, but takes the
	/// page from the iPage drop-down instead of the query string.
	/// </summary>
	protected void sic(Object sender,EventArgs e)
	{
		string myselect="select * from YX_WebHelp where YX_TypeID=1 order by YX_ID desc";
		DrabeTra.SolsaLio_DB dbconn = new DrabeTra.SolsaLio_DB();
		System.Data.DataSet ds=dbconn.Db_ds(myselect,"loginfo");
		PagedDataSource pds =new PagedDataSource();
		pds.DataSource=ds.Tables[0].DefaultView;
		pds.AllowPaging = true;
		pds.PageSize=20;
		int CurPage;
		if(iPage.SelectedValue!= null)
		{
			CurPage=Convert.ToInt32(iPage.SelectedValue);
		}
		else
		{
			CurPage=1;
		}
		//翻页
   		pds.CurrentPageIndex=CurPage-1;
   		//打印
   		Label1.Text="当前页："+"第"+CurPage+"/"+pds.PageCount+"页";
   		Label2.Text="共有"+pds.DataSourceCount+"条记录"+"　"+pds.PageSize+"/页";
   		if (pds.IsFirstPage==false)
   		{
   		   prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1).ToString();
		}
   		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage=1";
		if (pds.IsLastPage==false)
		{
   		 next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1).ToString();
		}
   		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+pds.PageCount;
   		if(IsPostBack==false)
   		{
			for (int i=1;i<pds.PageCount+1;i++) 
			{
			   iPage.Items.Add(new ListItem (i.ToString()+"页",i.ToString()));
			}
		}
	    dg1.DataSource= pds;
 		dg1.DataBind();
	}
	protected void dg1_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		// ItemIndex is -1 for header and footer rows, so only data rows get the colors and hover
		// script.
		if (e.Item.ItemIndex==-1) return;
		e.Item.Attributes.Add("bgcolor","#EFFFDA");
		e.Item.Attributes.Add("style","cursor:hand"); 
		// The attribute is rendered as name="value", so this name yields
		// onMouseOver=this.style.backgroundColor="#EDEBEF" in the HTML.
		e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor", "#EDEBEF");    
		e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor", "#F6F6F6");

	}

	protected void Button2_Click(object sender, EventArgs e)
	{
		Exc_sql.Open();
		// Checked boxes named YX_CH post as one comma-separated value. Each part is trimmed and
		// parsed, and non-integers are dropped, so "3, x,7" becomes "3,7" and the query uses "in
		// (3,7)".
		string YX_CH=Request.Form["YX_CH"];
		string YX_sql="";
		StringBuilder YX_IDs=new StringBuilder();
		if(YX_CH!=null)
		{
			foreach(string YX_Item in YX_CH.Split(','))
			{
				int YX_ID;
				if(int.TryParse(YX_Item.Trim(),out YX_ID))
				{
					if(YX_IDs.Length>0) YX_IDs.Append(",");
					YX_IDs.Append(YX_ID);
				}
			}
		}
		// With no valid IDs no delete runs, but the page still redirects.
		if(YX_IDs.Length>0)
		{
			YX_sql="delete from YX_WebHelp where YX_ID in ("+YX_IDs.ToString()+")";
			Exc_sql.YX_ExecSql(YX_sql);
		}
		Exc_sql.Close();
        Response.Redirect("YX_WebHelp.aspx");
	}

	/// <summary>
	/// Inserts a type 1 entry whose add time is today's date stored as long-date text.
	/// </summary>
	protected void Button1_Click(object sender, EventArgs e)
	{
		string YX_fcname=YX_fcname=this.YX_fcname.Text.ToString();
		string content=content1.Value.ToString();
		string time=System.DateTime.Now.ToLongDateString();

		 string myinsert="insert into YX_WebHelp (YX_TypeID,YX_TitleHelp,YX_TitleContent,YX_Addtime) values (@YX_TypeID,@YX_TitleHelp,@YX_TitleContent,@YX_Addtime)";

		 
		Exc_sql.Open();

		// The command runs on Exc_sql.con, the connection opened on the line above.
		SqlCommand myCommand = new SqlCommand(myinsert, Exc_sql.con);

		myCommand.Parameters.Add(new SqlParameter("@YX_TypeID", SqlDbType.SmallInt));
		myCommand.Parameters["@YX_TypeID"].Value = 1;


		myCommand.Parameters.Add(new SqlParameter("@YX_TitleHelp", SqlDbType.VarChar,50));
		myCommand.Parameters["@YX_TitleHelp"].Value=YX_fcname ;

		 
		myCommand.Parameters.Add(new SqlParameter("@YX_TitleContent", SqlDbType.Text,35000));
		myCommand.Parameters["@YX_TitleContent"].Value=content; 

 
	    myCommand.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar,50));
		myCommand.Parameters["@YX_Addtime"].Value = time;
		myCommand.ExecuteNonQuery();
		Exc_sql.Close();
		Response.Write("<script>alert('操作成功！');location.href='YX_WebHelp.aspx'</script>");
	 
		
	}

	protected void Button3_Click1(object sender, EventArgs e)
	{
		string YX_fcname=this.TextBox1.Text.ToString();
		string content=content2.Value.ToString();
		string time=System.DateTime.Now.ToLongDateString();
		// Because YX_MID goes through ToInt16, only a number is joined into the WHERE clause; a
		// missing value gives 0.
		int YX_MID=Convert.ToInt16(Request.QueryString["YX_MID"]);
		string myupdate="update YX_WebHelp set YX_TitleHelp=@YX_TitleHelp,YX_TitleContent=@YX_TitleContent,YX_Addtime=@YX_Addtime where YX_ID="+YX_MID+"";
		Exc_sql.Open();

		SqlCommand myCommand = new SqlCommand(myupdate, Exc_sql.con);

		myCommand.Parameters.Add(new SqlParameter("@YX_TitleHelp", SqlDbType.VarChar,50));
		myCommand.Parameters["@YX_TitleHelp"].Value = YX_fcname; 
		myCommand.Parameters.Add(new SqlParameter("@YX_TitleContent", SqlDbType.Text,35000));
		myCommand.Parameters["@YX_TitleContent"].Value = content; 

		myCommand.Parameters.Add(new SqlParameter("@YX_Addtime", SqlDbType.VarChar,50));
		myCommand.Parameters["@YX_Addtime"].Value = time;


		myCommand.ExecuteNonQuery();
		Exc_sql.Close();
		Response.Redirect("YX_WebHelp.aspx");
	}

}
