/*
 * Builds a shop listing page as raw HTML and writes it straight to the response on the first load.
 * With a numeric type query value it lists every shop in that product class. Without one it picks
 * a search mode from the keyword, keywordtype, address and shoptype request values, then passes a
 * count query and a list query to the string overload. Both getProductClassList overloads render
 * the same left filter form and right results table. They use the shared Exsql helper for counts
 * and a separate YX_sql connection for the list, and each listed shop costs one extra query to
 * count its products.
 */
using DrabeTra;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ViewProductClassInfo : System.Web.UI.Page
{ protected YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Output is produced only on the initial request; a postback from the filter form's submit
        // button writes nothing from this handler.
        if (!IsPostBack)
        {
            //===================systemType================
            if (Request.QueryString["type"] == null)
            {
                //---------------------------按条件搜索-----------------
                string keywordtype = "";
                // The Request indexer searches the query string, form, cookies and server
                // variables, so keyword may come from any of them.
                if (Request["keyword"] != null)
                {
                    keywordtype = Request["keyword"].ToString();
                }
                // Name search needs a nonempty keyword, keywordtype 1 and an address value that is
                // present but empty. If address is absent, Request returns null, which is not
                // equal to "", and none of the later branches match a nonempty keyword with
                // keywordtype 1, so nothing is written.
                if (keywordtype != "" && Request["keywordtype"] == "1"  && Request["address"]=="" )//shoplist-3-5.html?keyword=东平&keywordtype=1(return all shop even productнumber=0)
                {
                    // Single quotes in the keyword are doubled so it stays inside the LIKE
                    // literal, and the match is a substring match on shop name; e.g. keyword a'b
                    // gives like '%a''b%'.
                    string sql = "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user  "+
"from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id "+
"inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_shop.yx_shopName like '%"+keywordtype.Replace("'", "''")+"%'";
                    // The total shown in the header comes from this separate query, which does not
                    // use the keyword.
                    string tempSql1 = "select count(yx_shopName)as conutName from yx_shop where yx_shopClass=(select yx_id from yx_productClass where yx_id=1)";
                    Response.Write(getProductClassList(tempSql1, sql));
                }
                else if (keywordtype !=""&&Request["keywordtype"] != "1")                 
                {
                    // Any nonempty keyword with a keywordtype other than 1, including a missing
                    // keywordtype, lands here.
                    Response.Write("<script language='javascript'>alert(\"暂未开通,请修改查询条件\")</script>");
                    Response.Redirect("shop_search.aspx");
                }
                else if (keywordtype == "" && Request["keywordtype"] == "1" && Request["shoptype"] != ""&&Request["address"]!="")//shoplist-3-5.html?address=东平&shoptype=1
                {
                    // A missing address becomes an empty string before the quotes are doubled. The
                    // class is the fixed literal name in the query, and the shoptype value itself
                    // is not used in either query.
                    string sql = "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user,yx_productClass.yx_ClassName,yx_userinfo.yx_user,yx_userinfo.yx_UserAddr "
                                 + "from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id "
                                 + "inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_ClassName='家居用品' and yx_userinfo.yx_UserAddr='" + (Request["address"] ?? "").Replace("'", "''") + "'";  
                    // The count query repeats the same joins and filters as the list query, so
                    // here the header total matches the rows listed.
                    string tempSql = "select count(*) "
                                 + "from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id "
                                 + "inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_ClassName='家居用品' and yx_userinfo.yx_UserAddr='"+ (Request["address"] ?? "").Replace("'", "''")+"'";
                    Response.Write(getProductClassList(tempSql, sql));
                }
            }
            else
                Response.Write(getProductClassList(System.Convert.ToInt32(Request.QueryString["type"])));
        }
    }
    //通过id获取店铺列表

    //显示数据绑定--------------------------
    protected string getProductClassList(int id)
    {
        string str_connAll = "";

        StringBuilder strTemp = new StringBuilder();
        SqlDataAdapter sda;
        DataSet ds = new DataSet();
        // The subquery returns id only when that product class exists. For example, id=3 counts
        // shops with yx_shopClass 3 if class 3 exists; otherwise the comparison is with NULL and
        // the count is 0.
        string tempsql = "select count(yx_shopName)as conutName from yx_shop where yx_shopClass=(select yx_id from yx_productClass where yx_id=" + id + ")";

        // Counts go through the page-level Exsql, while the list below uses the connection of a
        // fresh YX_sql.
        int intTemp = Exsql.YX_Execint(tempsql);
        YX_sql listSql = new YX_sql();
        //取所有店铺
        str_connAll += "select yx_shop.yx_shopuserid, yx_shop.yx_shopName,yx_shop.yx_shopLogo,yx_shop.yx_Createshoptime,yx_userinfo.yx_user  "
                             + "from yx_shop inner join yx_productClass on yx_shopclass=yx_productClass.yx_id "
                             + "inner join yx_userinfo on yx_shop.yx_shopuserid=yx_userinfo.yx_userid where yx_shopclass=" + id;
        // The inner joins drop shops that have no matching class or user row, so fewer rows can be
        // listed than the count above.
        sda = new SqlDataAdapter(str_connAll, listSql.con);
        // Fill opens the connection if it is closed and leaves it closed afterwards; the result
        // lands in ds.Tables[0].
        sda.Fill(ds);
        //拼表
        {
            //构造显示数据
            {

                // The outer table is 930 wide, with the filter form in the left cell and the
                // results table in the right cell.
                strTemp.Append("<table cellpadding='0' cellspacing='0' width='930' align='center' >");
                //left
                strTemp.Append("<tr><td width='188' valign='top'><table cellpadding='0' cellspacing='0' width=''>");

                strTemp.Append("<tr><td bgcolor='#ECF6FC' width='188' align='left' height='23' colspan='2' ><font color='#2F78B4'><b>店铺筛选 </b></font></td></tr>");
                //所在地--------------------------------------------------------------------------
                strTemp.Append("<TR><TD align='center ' bgcolor='#F4F9FF'><div align='center'>所在地:</div></TD><td ><div style='padding-left:10px; background-color:#F4F9FF;'>");
                strTemp.Append(@"<select name='filteraddr' id='filteraddr'>
      <option value='' selected>所有城市</option>
      <option value='北京'>北京</option>
      <option value='上海'>上海</option>
      <option value='广州'>广州</option>
      <option value='杭州'>杭州</option>
      <option value='昆明'>昆明</option>	
      <option value='南京'>南京</option>
      <option value='深圳'>深圳</option>
      <option value='成都'>成都</option>
      <option value='武汉'>武汉</option>
      <option value='重庆'>重庆</option>
    </select>
  </div></td></TR>
<tr><td bgcolor='#F4F9FF'><div align='center'>店主性别:</div></td><td>
  <div style='padding-left:10px; background-color:#F4F9FF;'>
    <select name='filtersex'>
      <option value='' selected></option>
      <option value='1'>男</option>
      <option value='2'>女</option>
    </select>
  </div></td></tr>	");
                strTemp.Append(@"<tr><td bgcolor='#F4F9FF'><div align='center'>关键字:</div></td><td> 
		  <div style='padding-left:10px; background-color:#F4F9FF;'>
		    <input name='filterkeyword' type='text' id='filterkeyword' size='12' value='' maxlength=30/>
          </div></td></tr>");

                strTemp.Append(//form
                @"<tr><td ><div align='center' style='background-color:#F4F9FF;'>
		  <input type='submit' value='提交' />
		  </div></td><td align='center'>
		    <div style='padding-left:10px; background-color:#F4F9FF; height:23;'>
		      <div align='left'>
		        <input type='reset' value='取消'/>	
	            </div>
		    </div></tr>
			<tr><td bgcolor='#ECF6FC' colspan='2'>&nbsp;</td>
			</tr>
			<tr><td>&nbsp;</td></tr>
			<tr><td colspan='2'><table cellpadding='0' cellspacing='0' width='100%'><tr>
			  <td width='188' bgcolor='#ECF6FC' align='left' height='23'><b><font color='#2F78B4'>店铺类目</font></b></td>
			</tr>
			<tr><td width='188'>dfdfsdfsdfds</td></tr></table></td>
		  </table>
		  </td><td>&nbsp;</td><td valign='top'>");
                //right
                strTemp.Append("<div align='center' width='750px'><table width='750px' cellpadding='0' cellspacing='0' bordercolor='#0C0F13'>");
                // The header total is intTemp from the count query, not the number of rows listed
                // below.
                strTemp.Append("<tr><td width='100%' bgcolor='#D4EEFF' height='26' valign='middle' colspan='6' align='left'>总共找到<font size=4 color='red'>" + intTemp + "</font> 家店铺</td></tr>");
                strTemp.Append("<tr><td height='26' bgcolor='#F4F4F4' width='100%' colspan='6' align='left'>店铺列表（本页只列举商品数大于0的店铺)</td></tr>");
                strTemp.Append("<tr><td height='26' align='center'>店标</td>");
                strTemp.Append("<td height='26' align='center'>店名</td>");
                strTemp.Append("<td height='26' align='center'>商品数量</td>");
                strTemp.Append("<td height='26' align='center'>店主</td>");
                strTemp.Append("<td height='26' align='center'>卖家信用</td>");
                strTemp.Append("<td height='26' align='center' >开店时间</td></tr>");
                
                // Each shop gets one row. A count query on yx_product by the shop's user id
                // supplies its product count, so N shops cost N extra queries.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    //计算商家出售产品数
                    string sql = "select count(*) from yx_product where yx_userid=" + dr["yx_shopuserid"].ToString();
                    strTemp.Append("<tr><td height='26' align='center' width='17%'><img src='" + dr["yx_shopLogo"].ToString()+ "'/></td>");
                       
                    strTemp.Append("<td height='26' align='center' width='27%'>" + dr["yx_shopName"].ToString() + "</td>");
                    strTemp.Append("<td height='26' align='center'width='10%'>" + Exsql.YX_Execint(sql)+ " </td>");
                    strTemp.Append("<td height='26' align='center'width='15%' width='16%'>" + dr["yx_user"].ToString() + "</td>");
                    // The seller credit column shows the same fixed text for every shop.
                    strTemp.Append("<td height='26' align='center'width='16%'><font color='##D4EEFF'>暂未开通</font></td>");
                    // DataRow column lookup falls back to a case-insensitive match, so
                    // yx_createShopTime finds the selected yx_Createshoptime column.
                    strTemp.Append("<td height='26' align='center' width='15%'>" + dr["yx_createShopTime"].ToString() + "</td>");
                }//结束列表
               // Closes the results table, the right cell and the outer table opened at the start.
               strTemp.Append("</table></div></td></tr></table>");
            }
        }
        return strTemp.ToString();
    }
	//条件搜索
	protected string getProductClassList(string t_sqlConut,string t_sqlSeek)
	{
				
		StringBuilder strTemp=new StringBuilder();
		SqlDataAdapter sda;
		DataSet ds=new DataSet();
		// The caller supplies both queries. t_sqlConut must return a single count, and t_sqlSeek
		// must select yx_shopuserid, yx_shopLogo, yx_shopName, yx_user and yx_Createshoptime,
		// which the row loop reads.
		int intTemp=Exsql.YX_Execint(t_sqlConut); 
		YX_sql listSql=new YX_sql();
		// The list query runs on a separate YX_sql connection, as in the int overload.
		sda=new SqlDataAdapter(t_sqlSeek,listSql.con);
		sda.Fill(ds); 
		//拼表
		{
		    //构造显示数据
			{
				
	            // The markup below mirrors the int overload line for line, so a layout change must
	            // be made in both.
	            strTemp.Append("<table cellpadding='0' cellspacing='0' width='930' align='center' >");
				//left
	            strTemp.Append("<tr><td width='188' valign='top'><table cellpadding='0' cellspacing='0' width=''>");
				
				strTemp.Append("<tr><td bgcolor='#ECF6FC' width='188' align='left' height='23' colspan='2' ><font color='#2F78B4'><b>店铺筛选 </b></font></td></tr>");
				//所在地--------------------------------------------------------------------------
				strTemp.Append("<TR><TD align='center ' bgcolor='#F4F9FF'><div align='center'>所在地:</div></TD><td ><div style='padding-left:10px; background-color:#F4F9FF;'>");
				strTemp.Append(@"<select name='filteraddr' id='filteraddr'>
      <option value='' selected>所有城市</option>
      <option value='北京'>北京</option>
      <option value='上海'>上海</option>
      <option value='广州'>广州</option>
      <option value='杭州'>杭州</option>
      <option value='昆明'>昆明</option>	
      <option value='南京'>南京</option>
      <option value='深圳'>深圳</option>
      <option value='成都'>成都</option>
      <option value='武汉'>武汉</option>
      <option value='重庆'>重庆</option>
    </select>
  </div></td></TR>
<tr><td bgcolor='#F4F9FF'><div align='center'>店主性别:</div></td><td>
  <div style='padding-left:10px; background-color:#F4F9FF;'>
    <select name='filtersex'>
      <option value='' selected></option>
      <option value='1'>男</option>
      <option value='2'>女</option>
    </select>
  </div></td></tr>	");
				strTemp.Append(@"<tr><td bgcolor='#F4F9FF'><div align='center'>关键字:</div></td><td> 
		  <div style='padding-left:10px; background-color:#F4F9FF;'>
		    <input name='filterkeyword' type='text' id='filterkeyword' size='12' value='' maxlength=30/>
          </div></td></tr>");

		strTemp.Append(//form
		@"<tr><td ><div align='center' style='background-color:#F4F9FF;'>
		  <input type='submit' value='提交' />
		  </div></td><td align='center'>
		    <div style='padding-left:10px; background-color:#F4F9FF; height:23;'>
		      <div align='left'>
		        <input type='reset' value='取消'/>	
	            </div>
		    </div></tr>
			<tr><td bgcolor='#ECF6FC' colspan='2'>&nbsp;</td>
			</tr>
			<tr><td>&nbsp;</td></tr>
			<tr><td colspan='2'><table cellpadding='0' cellspacing='0' width='100%'><tr>
			  <td width='188' bgcolor='#ECF6FC' align='left' height='23'><b><font color='#2F78B4'>店铺类目</font></b></td>
			</tr>
			<tr><td width='188'>dfdfsdfsdfds</td></tr></table></td>
		  </table>
		  </td><td>&nbsp;</td><td valign='top'>");
		  //right
	              strTemp.Append("<div align='center' width='750px'><table width='750px' cellpadding='0' cellspacing='0' bordercolor='#0C0F13'>");
	            	// intTemp comes from whatever count query the caller passed, so it need not
	            	// equal the number of rows listed.
	            	strTemp.Append("<tr><td width='100%' bgcolor='#D4EEFF' height='26' valign='middle' colspan='6' align='left'>总共找到<font size=4 color='red'>"+intTemp+"</font> 家店铺</td></tr>");
	            	strTemp.Append("<tr><td height='26' bgcolor='#F4F4F4' width='100%' colspan='6' align='left'>店铺列表（本页只列举商品数大于0的店铺)</td></tr>");
	            	strTemp.Append("<tr><td height='26' align='center'>店标</td>");
                    strTemp.Append("<td height='26' align='center'>店名</td>");
	            	strTemp.Append("<td height='26' align='center'>商品数量</td>");
	            	strTemp.Append("<td height='26' align='center'>店主</td>");
	            	strTemp.Append("<td height='26' align='center'>卖家信用</td>");
	            	strTemp.Append("<td height='26' align='center' >开店时间</td></tr>");
                     
	               // Each row again costs one product-count query per shop user id.
	               foreach (DataRow dr in ds.Tables[0].Rows)
                   {
				        //计算商家出售产品数
				         	string sql = "select count(*) from yx_product where yx_userid="+dr["yx_shopuserid"].ToString();
				             strTemp.Append("<tr><td height='26' align='center' width='17%'><img src='"+dr["yx_shopLogo"].ToString()+"'/></td>");
				            
				            strTemp.Append("<td height='26' align='center' width='27%'>"+dr["yx_shopName"].ToString()+"</td>");
				            strTemp.Append("<td height='26' align='center'width='10%'>"+Exsql.YX_Execint(sql)+" </td>");
				            strTemp.Append("<td height='26' align='center'width='15%' width='16%'>"+dr["yx_user"].ToString()+"</td>");
				            strTemp.Append("<td height='26' align='center'width='16%'><font color='##D4EEFF'>暂未开通</font></td>");
				            strTemp.Append("<td height='26' align='center' width='15%'>"+dr["yx_createShopTime"].ToString()+"</td>");
				        }//结束列表
				     strTemp.Append("</table></div></td></tr></table>");
			}
        }
        return strTemp.ToString();      
    }
}
