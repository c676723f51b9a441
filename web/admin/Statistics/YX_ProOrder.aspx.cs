/*
 * Builds a ranking of ordered products for an admin statistics grid. Each distinct YX_ProName in
 * YX_OrderForm becomes one row carrying a YX_ProID and the sum of its yx_sumcount, and the rows
 * are shown largest total first, 20 per page. Page_Load builds this table on the first request and
 * takes the page number from the iPage query value. sic rebuilds it on postback and takes the page
 * from the iPage drop-down. Both paths fill the same three-column table, sort its DefaultView, set
 * the two labels and four navigation links, and bind the grid, carrying the Flag query value into
 * every link.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_Statistics_YX_ProOrder : System.Web.UI.Page
{
	DrabeTra.YX_sql Exc_sql=new DrabeTra.YX_sql();
	/// <summary>
	/// Read once per request from the query string and appended to every paging link, so moving
	/// between pages keeps the same Flag.
	/// </summary>
	string flag=HttpContext.Current.Request["Flag"];
	
	protected void Page_Load(object sender, EventArgs e)
	{
		string sql="";
		
		// Called before the first-load check, so it runs on postbacks as well as on the first
		// request.
		DrabeTra.DrabeTra_fc.Check_num(flag);
		
		if (!IsPostBack) {
			Exc_sql.Open();
			
			
			//查询所有不同[YX_ProName]的[YX_ProID]

			sql="select DISTINCT YX_ProName from YX_OrderForm";
			SqlCommand mycomm=new SqlCommand(sql,Exc_sql.con);
			
			DataSet ds=new DataSet();
			DataTable tab=new DataTable("tab1");
			ds.Tables.Add(tab);
			// The loop below fills columns by position (0 = YX_ID, 1 = YX_ProName, 2 =
			// yx_sumcount), so the order these are added in must stay as it is.
			DataColumn column=new DataColumn("YX_ID",System.Type.GetType("System.Int32"));
			ds.Tables["tab1"].Columns.Add(column);
			column=new DataColumn("YX_ProName",System.Type.GetType("System.String"));
			ds.Tables["tab1"].Columns.Add(column);
			column=new DataColumn("yx_sumcount",System.Type.GetType("System.Int32"));
			column.DefaultValue=0;
			ds.Tables["tab1"].Columns.Add(column);
			
			//第二次数据读取

			SqlDataAdapter myad=new SqlDataAdapter(sql,Exc_sql.con);
			DataSet myds=new DataSet();
			myad.Fill(myds,"Temp");
			
			DataTable mydt=myds.Tables["Temp"];
			
			// One pass per distinct name, each issuing two scalar queries on the same open
			// connection, so n names cost 2n round trips.
			for(int i=0;i<=mydt.Rows.Count-1;i++){
				
				DataRow dr=mydt.Rows[i];
				// A basket order (OrderOk) has no single product name: it has no total to rank.
				if(dr[0]==DBNull.Value) continue;
				
				//求和
				string mycountq;
				mycountq="Select sum(yx_sumcount) from YX_OrderForm where YX_ProName=@ProName";
				SqlCommand mycommq=new SqlCommand(mycountq,Exc_sql.con);
				mycommq.Parameters.AddWithValue("@ProName",dr[0].ToString());
				// The server adds up yx_sumcount over every order with this name; three orders
				// carrying 2, 5 and 1 give 8.
				int mycount2=Convert.ToInt32(mycommq.ExecuteScalar());
				
				//得到ID
				string ycq;
				ycq="Select YX_ProID from YX_OrderForm where YX_ProName=@ProName";
				SqlCommand myq=new SqlCommand(ycq,Exc_sql.con);
				myq.Parameters.AddWithValue("@ProName",dr[0].ToString());
				// ExecuteScalar keeps only the first column of the first row returned, so when
				// several orders share a name the ID comes from whichever row the server returns
				// first.
				int ostr=Convert.ToInt32(myq.ExecuteScalar());
				
				DataRow newrow=tab.NewRow();
				newrow[0]=ostr;
				newrow[1]=dr[0].ToString();
				newrow[2]=mycount2;
				tab.Rows.Add(newrow);
				
			}
			// The table is complete in memory at this point, so the connection can close before
			// binding.
			Exc_sql.Close();
			
			bind1(tab);
		}
	}
	
	
	
	
	// 绑定数据库
	void bind1(DataTable tab)
	{
		try{
			dg1.DataSource=datalistbind(tab);
			dg1.DataBind();
		}catch(Exception er){
			// A binding error is written into the response text instead of propagating, and the
			// grid is left unbound.
			Response.Write(er.Message);
		}finally{
			Exc_sql.Close();
		}
	}
	
	
	
	
	PagedDataSource datalistbind(DataTable tab)
	{
		PagedDataSource page=new PagedDataSource();
		// The sort is applied to the view, not the rows: 45 names give PageCount 3, and page 1
		// shows the 20 largest totals.
		tab.DefaultView.Sort="yx_sumcount desc";
		page.DataSource=tab.DefaultView;
		page.AllowPaging=true;
		page.PageSize=20;
		
		int CurPage;
		
		// Query-string lookup through Request ignores case, so the lowercase ipage used by the
		// next link is read here too.
		if(Request["iPage"]!=null){
			CurPage=Convert.ToInt32(Request["iPage"]);
		}
		else{
			CurPage=1;
		}
		
		// Page numbers are 1-based in URLs and labels, but CurrentPageIndex is 0-based, so iPage=2
		// selects index 1, which holds rows 21 to 40.
		page.CurrentPageIndex=CurPage-1;
		
		Label1.Text="当前页："+"第"+(CurPage).ToString()+"/"+page.PageCount+"页";
		Label2.Text="共有"+page.DataSourceCount+"条记录　"+page.PageSize+"/页";
		
		// prev and next get a URL only when a neighbouring page exists; otherwise they keep
		// whatever NavigateUrl the markup gave them.
		if (!page.IsFirstPage)
		{
			prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1)+"&Flag="+flag;
		}
		
		
		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1+"&Flag="+flag;
		
		if (!page.IsLastPage)
		{
			next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1)+"&Flag="+flag;
		}
		
		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+page.PageCount+"&Flag="+flag;
		
		// 下拉列表
		if (!IsPostBack) {
			// Adds one item per page whose value is the 1-based page number that sic reads back;
			// on a postback the existing items are kept, so none are added twice.
			for (int i=1; i<page.PageCount+1; i++) {
				iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
			}
		}
		
		return page;
	}
	
	
	
	
  /// <summary>
  /// Postback handler that repeats the whole aggregation with a fresh table, then pages it by the
  /// drop-down selection instead of the query string.
  /// </summary>
  protected void sic(Object sender,EventArgs e)
	{
  		Exc_sql.Open();
  			
  			//查询所有不同[YX_ProName]的[YX_ProID]

			string sql="select DISTINCT YX_ProName from YX_OrderForm";
			SqlCommand mycomm=new SqlCommand(sql,Exc_sql.con);
			
			// The names are read in full first, so the loop can run other commands on the same connection.
			DataTable names=new DataTable(); new SqlDataAdapter(mycomm).Fill(names); DataTableReader read=names.CreateDataReader();
			
			DataSet ds=new DataSet();
			DataTable tab=new DataTable("tab1");
			ds.Tables.Add(tab);
			DataColumn column=new DataColumn("YX_ID",System.Type.GetType("System.Int32"));
			ds.Tables["tab1"].Columns.Add(column);
			column=new DataColumn("YX_ProName",System.Type.GetType("System.String"));
			ds.Tables["tab1"].Columns.Add(column);
			column=new DataColumn("yx_sumcount",System.Type.GetType("System.Int32"));
			column.DefaultValue=0;
			ds.Tables["tab1"].Columns.Add(column);
			
			//第二次数据读取
			
			while(read.Read()){
				// A null name is skipped here for the same reason as in Page_Load.
				if(read[0]==DBNull.Value) continue;
				
				//求和
				string mycountq;
				mycountq="Select sum(yx_sumcount) from YX_OrderForm where YX_ProName=@ProName";
				SqlCommand mycommq=new SqlCommand(mycountq,Exc_sql.con);
				mycommq.Parameters.AddWithValue("@ProName",read[0].ToString());
				int mycount2=Convert.ToInt32(mycommq.ExecuteScalar());
				
				//得到ID
				string ycq;
				ycq="Select YX_ProID from YX_OrderForm where YX_ProName=@ProName";
				SqlCommand myq=new SqlCommand(ycq,Exc_sql.con);
				myq.Parameters.AddWithValue("@ProName",read[0].ToString());
				int ostr=Convert.ToInt32(myq.ExecuteScalar());
				
				DataRow newrow=tab.NewRow();
				newrow[0]=ostr;
				newrow[1]=read[0].ToString();
				newrow[2]=mycount2;
				tab.Rows.Add(newrow);
				
			}
		 read.Close();
			
			Exc_sql.Close();
			
			
		//绑定分页
			
        PagedDataSource page=new PagedDataSource();
        
        tab.DefaultView.Sort="yx_sumcount desc";
        page.DataSource=tab.DefaultView;
        page.AllowPaging=true;
        page.PageSize=20;
        
        int CurPage;
        
        // The page comes from the drop-down selection, so the grid shows the page the user picked
        // rather than the one in the URL.
        if(iPage.SelectedValue!=null){
        	CurPage=Convert.ToInt32(iPage.SelectedValue);
        }else{
        	CurPage=1;
        }
        
        page.CurrentPageIndex=CurPage-1;
        Label1.Text="当前页："+"第"+(CurPage).ToString()+"/"+page.PageCount+"页";
        Label2.Text="共有"+page.DataSourceCount+"条记录　"+page.PageSize+"/页";
        
		if (!page.IsFirstPage)
		{
			prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1)+"&Flag="+flag;
		}
		
		
		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1+"&Flag="+flag;
		
		if (!page.IsLastPage)
		{
			next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1)+"&Flag="+flag;
		}
		
		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+page.PageCount+"&Flag="+flag;
		
		// 下拉列表
		if (!IsPostBack) {
			for (int i=1; i<page.PageCount+1; i++) {
				iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
			}
		}
		
		
		dg1.DataSource=page;
		dg1.DataBind();

	}
	
  	// ui select hover
    protected void dg1_ItemDataBound(Object sender, DataGridItemEventArgs e)
    {
    	// Index -1 marks header, footer and pager items, which keep their own styling.
    	if(e.Item.ItemIndex == -1) return;
    	e.Item.Attributes.Add("bgcolor","#EFFFDA");   
   		e.Item.Attributes.Add("style","cursor:hand");  
    	// The key holds the script up to the equals sign, so the rendered attribute reads
    	// onMouseOver=this.style.backgroundColor="#EDEBEF" and the handler sets that colour.
    	e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor","#EDEBEF");    
    	e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor","#F6F6F6");
    }
}
