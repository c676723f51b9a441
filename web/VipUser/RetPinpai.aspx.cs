using System;
using System.Web;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

public class VipUser_RetPinpai : System.Web.UI.Page
{
	DrabeTra.YX_sql Exsql=new DrabeTra.YX_sql();
	protected void Page_Load(object sender, EventArgs e)
	{
		Exsql.Open();
		try{
		if(Request["state"] != null){
			string ss=Request["state"].ToString();
			fill(ss);
		}
		//品牌Xml输出
		if(Request["id"]!=null)
		{
			DataSet myDataSet;
			string sqlstring1=Request["id"].ToString();
			System.Int32 getc=Convert.ToInt32(sqlstring1);
			string sqlstring="select YX_parentpath from YX_productclass where YX_id=(select yx_id from yx_productclass where yx_id="+getc+")";  
			SqlDataAdapter myCommand = new SqlDataAdapter(sqlstring,Exsql.con); 
			myDataSet = new DataSet("PinPai"); 
			myCommand.Fill(myDataSet);
			XmlTextWriter myXmlTextWriter = new XmlTextWriter(Response.OutputStream,System.Text.Encoding.GetEncoding("utf-8"));
			myXmlTextWriter.Formatting = Formatting.Indented;
			myXmlTextWriter.Indentation = 4;
			myXmlTextWriter.IndentChar = ' ';
			myDataSet.WriteXml(myXmlTextWriter);
			myXmlTextWriter.Flush();
			Response.End();
			myXmlTextWriter.Close();
		}			
		}finally{
			Exsql.con.Close();
		}
	}
	/// <summary>
	/// 填充下拉框
	/// </summary>
	public void fill(string str){
		SqlDataAdapter myCommand = new SqlDataAdapter("select b.*,(select top 1 yx_id from yx_productclass as a where yx_parentid=b.yx_id) as b from yx_productclass as b where b.yx_parentid= @parentid  order by yx_orderid",Exsql.con); 
		myCommand.SelectCommand.Parameters.AddWithValue("@parentid",str);
		DataSet myDataSet = new DataSet("PinPai"); 
		myCommand.Fill(myDataSet);
		XmlTextWriter myXmlTextWriter = new XmlTextWriter(Response.OutputStream,System.Text.Encoding.GetEncoding("utf-8"));
		myXmlTextWriter.Formatting = Formatting.Indented;
		myXmlTextWriter.Indentation = 4;
		myXmlTextWriter.IndentChar = ' ';
		myDataSet.WriteXml(myXmlTextWriter);
		myXmlTextWriter.Flush();
		Response.End();
		myXmlTextWriter.Close();
	}
}
