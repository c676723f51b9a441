/*
 * Manages the page-model templates stored in YX_CMS. On a first request without YX_FS, it shows
 * Panel1 and lists the type '1' rows in grid dg1. With any YX_FS value, it instead fills the
 * channel list, and for "CurCMS" it shows only Panel3. Button3_Click saves the form text boxes and
 * the chosen channel as a new YX_CMS row. Each query opens the shared Exsql connection and closes
 * it in a finally block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_SitModel_YX_Admin_SitCMS : System.Web.UI.Page
{
	YX_sql Exsql = new YX_sql();
	DrabeTra_CMS Cms = new DrabeTra_CMS();



	
	protected void Page_Load(object sender, System.EventArgs e)
	{

		string fs=Request["YX_FS"];
		// Setup runs only on the first request, so a postback such as the Button3 click keeps the
		// panels, grid and selected channel from view state instead of resetting them.
		if (!IsPostBack)
		{
			//#########把传过来的参与赋给变量#######################
			if(fs!=null)
			{
				//#######################################################################
				bindDropdownlist(DropDownList2);//绑定列表
				//#######################################################################
				if(fs=="CurCMS")
			{
				// Only the "CurCMS" mode sets visibility here; any other non-null YX_FS leaves the
				// panels as the markup declares them.
				Panel1.Visible=false;
				Panel2.Visible=false;
				Panel3.Visible=true;
				Exsql.Open ();
				try
				{
					//############读取应用类型列表#####################
					string sql="select * from YX_PageType";
				 	SqlDataAdapter n=new SqlDataAdapter(sql,Exsql.con);
					DataSet ds=new DataSet();
					n.Fill(ds,"tab1");
				}
				catch{}
				finally
				{
					// The catch above is empty, so a failed query still lets the page render, and
					// this block still returns the connection.
					Exsql.Close();
				}
			}
		}
			//#########判断显示区##############################
			else
			{
				Panel1.Visible=true;
				Panel2.Visible=false;
				Panel3.Visible=false;
				bind();
			}
		}
	}
	//#########显示列表的过程表##########################
	private void bind()
	{
		
			try
			{
				Exsql.Open();
				// Only type '1' rows are listed; rows added by Button3_Click carry type "2", so
				// they do not show up in this grid.
				string sql="select * from YX_CMS where YX_CMS_Type='1'";
				System.Data.SqlClient.SqlDataAdapter n=new System.Data.SqlClient.SqlDataAdapter(sql,Exsql.con);
				DataSet ds=new DataSet();
				n.Fill(ds,"Cms2");
				dg1.DataSource=ds.Tables["Cms2"].DefaultView;
				dg1.DataBind();
			
			}
		
			catch(Exception ex){Response.Write (ex.Message);}
			finally
			{
				Exsql.Close();
			}
		
	}



	protected void Button1_Click(object sender, System.EventArgs e)
	{

	}

	protected void dg1_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
	{
		// Header and footer rows have ItemIndex -1 and are left unstyled.
		if (e.Item.ItemIndex == -1)
			return;
      
		//设置行背景色
		e.Item.Attributes.Add("bgcolor","#EFFFDA"); 

		//鼠标停留时更改背景色
		e.Item.Attributes.Add("style","cursor:hand");
		// The key itself contains "=this.style.backgroundColor", so the row renders as
		// onMouseOver=this.style.backgroundColor="#EDEBEF", which the browser runs as an inline
		// handler that recolours the row while hovered.
		e.Item.Attributes.Add("onMouseOver=this.style.backgroundColor","#EDEBEF");
		e.Item.Attributes.Add("onMouseOut=this.style.backgroundColor","#F6F6F6");
	}


	//添加模板页面
	protected void Button3_Click(object sender, System.EventArgs e)
	{
		try
		{
			Exsql.Open();
			// The SM parameter's name uses a full-width underscore; the parameter names below must
			// match it character for character.
			string sql="insert into YX_CMS (YX_CMS_Name,YX_CMS_Code,YX_CMS_SM,YX_CMS_Type,YX_TemplateType,ChannelType) values (@YX_CMS_Name,@YX_CMS_Code,@YX_CMS＿SM,@YX_CMS_Type,@YX_TemplateType,@ChannelType)";
			SqlCommand cmd=new SqlCommand (sql,Exsql.con);
			//************接收变量参数**********************
			cmd.Parameters.Add(new SqlParameter ("@YX_CMS_Name",SqlDbType.VarChar,50));
             cmd.Parameters["@YX_CMS_Name"].Value=TextBox1.Text;

			cmd.Parameters.Add(new SqlParameter ("@YX_CMS_Code",SqlDbType.Text));
             cmd.Parameters["@YX_CMS_Code"].Value=TextBox4.Text;

			 cmd.Parameters.Add(new SqlParameter ("YX_CMS＿SM",SqlDbType.VarChar,5000));
             cmd.Parameters["YX_CMS＿SM"].Value=TextBox5.Text;
			 cmd.Parameters.Add(new SqlParameter ("@YX_CMS_Type",SqlDbType.VarChar,50));
			 // Every row inserted here gets type "2", whatever the form holds.
			 cmd.Parameters["@YX_CMS_Type"].Value="2";
				
			 cmd.Parameters.Add(new SqlParameter ("@YX_TemplateType",SqlDbType.SmallInt));
			 cmd.Parameters["@YX_TemplateType"].Value=Cms.TemplateID();
			//#########频道添加######
			 cmd.Parameters.Add(new SqlParameter ("@ChannelType",SqlDbType.SmallInt));
			 // The selected value is either a YX_Channel id or "0" from the "no channel" item; a
			 // value outside the Int16 range throws, and the catch writes the message to the
			 // response.
			 cmd.Parameters["@ChannelType"].Value=Convert.ToInt16(DropDownList2.SelectedValue);
			//#########添加数据########
 			cmd.ExecuteNonQuery();

			DrabeTra.DrabeTra_fc.Show_Msg ("操作成功", "YX_Amin_CMS.aspx?YX_FS=Admin");
			
		}
		catch(Exception ex){Response.Write (ex.Message);}
		finally
		{
			Exsql.Close();
		}
	}
	///////////////列表绑定///////////////////
	private void bindDropdownlist(DropDownList DdLIST)
	{
		Exsql.Open();
		string sql="select YX_ID,YX_ChannelName from YX_Channel";
		SqlDataAdapter n=new SqlDataAdapter();
		n.SelectCommand=new SqlCommand(sql,Exsql.con);
		DataSet ds=new DataSet();
		n.Fill(ds,"drop");
		DdLIST.DataSource=ds;
		DdLIST.DataTextField="YX_ChannelName";
		DdLIST.DataValueField="YX_ID";
		DdLIST.DataBind();

	
      // This item is added after DataBind because binding replaces the whole item list; it is
      // appended last and preselected, so the form defaults to channel 0.
      ListItem lstNull=new ListItem();
		lstNull.Selected=true;
		lstNull.Text="无频道";
		lstNull.Value="0";
        DdLIST.Items.Add (lstNull);

	}

}
