/*
 * Builds an HTML select of the shop classes stored for the user in userid. It marks the class
 * whose id equals checkid as selected. Both properties are set before shopclasslist is called, and
 * the first option has value 0.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public class VipUser_shopclass : System.Web.UI.UserControl
{
	private DrabeTra.YX_sql Ex_sql=new DrabeTra.YX_sql();
	private int user_id;
	private int checkd;
	protected void Page_Load(object sender, EventArgs e)
	{

	}

	public string shopclasslist(){
		// With userid never set, user_id is 0 and only rows with yx_userid 0 are loaded.
		string sql="select * from YX_SHOPClass where yx_userid="+user_id;
		SqlDataReader dr=Ex_sql.Re_dr(sql);
		string dr_data="<select name=sShopClassid><option value=0>请选择分类</a>";
		while(dr.Read()){
			string selected="";
			// For example, checkid 5 marks the option with value 5. With checkid 0, no class
			// option is marked unless a class id is 0.
			if(checkid==Convert.ToInt32(dr["YX_SHOPClassid"])){
				selected="selected";
			}
			dr_data=dr_data+"<option "+selected+" value="+dr["YX_SHOPClassid"]+">"+dr["YX_SHOPName"]+"</option>";
		}
		dr_data=dr_data+"</select>";
		// The reader from Re_dr is closed once every row has been read.
		dr.Close();
		return dr_data;
	}
	public int userid{
		get{return user_id;}
		set{user_id=value;}
	}
	public int checkid{
		get{return checkd;}
		set{checkd=value;}
	}
}
