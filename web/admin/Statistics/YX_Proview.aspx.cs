/*
 * Lists verified products (YX_Veri=1) ordered from the highest YX_ViewNum down, 20 per grid page.
 * Page_Load binds on the first request through bind1 and datalistbind, taking the page from the
 * iPage query value. sic reruns the query on postback and takes the page from the iPage drop-down.
 * The paging links carry only the page number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Admin_Statistics_YX_Proview : System.Web.UI.Page
{
	DrabeTra.YX_sql Exc_sql=new DrabeTra.YX_sql();
	
	protected void Page_Load(object sender, EventArgs e)
	{
		string sql="";
		
		if (!IsPostBack) {
			// The sort is done in SQL, so page 1 holds the 20 most-viewed verified products.
			sql="select * from YX_Product where YX_Veri=1 order by YX_ViewNum desc";
			
			bind1(sql);
		}
	}
	
	
	
	
	// 绑定数据库
	void bind1(string sql)
	{
		try{
			Exc_sql.Open();
			DrabeTra.SolsaLio_DB DB=new DrabeTra.SolsaLio_DB();
			DataSet myds=DB.Db_ds(sql,"YX_Prodect");
			dg1.DataSource=datalistbind(myds);
			dg1.DataBind();
		}catch(Exception er){
			Response.Write(er.Message);
		}finally{
			// Runs whether or not the fetch or bind fails, after any error message has been
			// written into the response.
			Exc_sql.Close();
		}
	}
	
	
	
	
	PagedDataSource datalistbind(DataSet dst)
	{
		PagedDataSource page=new PagedDataSource();
		
		page.DataSource=dst.Tables[0].DefaultView;
		page.AllowPaging=true;
		page.PageSize=20;
		
		int CurPage;
		
		if(Request["iPage"]!=null){
			CurPage=Convert.ToInt32(Request["iPage"]);
		}
		else{
			CurPage=1;
		}
		
		// Converts the 1-based page from the URL to the 0-based index; iPage=2 shows rows 21 to
		// 40.
		page.CurrentPageIndex=CurPage-1;
		
		Label1.Text="当前页："+"第"+(CurPage).ToString()+"/"+page.PageCount+"页";
		Label2.Text="共有"+page.DataSourceCount+"条记录　"+page.PageSize+"/页";
		
		if (!page.IsFirstPage)
		{
			prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1);
		}
		
		
		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1;
		
		if (!page.IsLastPage)
		{
			// The lowercase ipage key is still found, because Request matches query keys without
			// regard to case.
			next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1);
		}
		
		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+page.PageCount;
		
		// 下拉列表
		if (!IsPostBack) {
			// Adds one item per page whose value is the page number sic reads; on a postback the
			// existing items are kept, so none are added twice.
			for (int i=1; i<page.PageCount+1; i++) {
				iPage.Items.Add(new ListItem(i.ToString()+"页",i.ToString()));
			}
		}
		return page;
	}
	
	
	
	
  	/// <summary>
  	/// Postback handler that fetches the list again and pages it by the drop-down selection.
  	/// </summary>
  	protected void sic(Object sender,EventArgs e)
	{
		string sql="";
	
		sql="select * from YX_Product where YX_Veri=1 order by YX_ViewNum desc";
        
        DrabeTra.SolsaLio_DB DB=new DrabeTra.SolsaLio_DB();
        DataSet myds=DB.Db_ds(sql,"temp2");
        
        PagedDataSource page=new PagedDataSource();
        page.DataSource=myds.Tables[0].DefaultView;
        page.AllowPaging=true;
        page.PageSize=20;
        
        int CurPage;
        
        // The drop-down value is the 1-based page number stored when the list was filled.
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
			prev.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+(Convert.ToInt32(CurPage)-1);
		}
		
		
		start.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+1;
		
		if (!page.IsLastPage)
		{
			next.NavigateUrl=Request.CurrentExecutionFilePath+"?ipage="+(Convert.ToInt32(CurPage)+1);
		}
		
		max.NavigateUrl=Request.CurrentExecutionFilePath+"?iPage="+page.PageCount;
		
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
    	// Header, footer and pager items carry index -1 and are left unstyled.
    	if(e.Item.ItemIndex == -1) return;
    	e.Item.Attributes.Add("bgcolor","#EFFFDA");   
   		e.Item.Attributes.Add("style","cursor:hand");  
    	e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor","#EDEBEF");    
    	e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor","#F6F6F6");
    }
}
