/*
 * Lists the names of products with YX_Veri = 1 and YX_zt = 0 whose name contains the proname
 * request value, newest first. The result is an HTML table with one product per row and the total
 * match count beside each name.
 */
using System;
using System.Configuration;
using System.Text;
using System.Data.SqlClient;
			

public partial class serch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing proname is null, which is not equal to "", so the search still runs and the
        // pattern "%%" matches every name.
        if (Request["proname"] != "")
        {
            
            StringBuilder str = new StringBuilder();
            // Keeps rows where yx_addtime plus yx_proyxq is still later than the current time. The
            // search term goes in as a parameter with % on both sides.
            string sql = "select YX_ProCon,YX_User,YX_ID,YX_Spic,YX_ProPrice,YX_Class,YX_ProductName,YX_ProDZ,YX_ProDw,yx_product.YX_userid,yx_progmfs,YX_yhdyf,yx_py,yx_kd,yx_EMS,yx_product.YX_sf,yx_product.YX_cs,YX_Proyxq,yx_addtime, YX_credit,YX_Product.yx_comity,yx_userqq from YX_Product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where YX_Veri=1 and YX_zt=0 and yx_addtime + yx_proyxq > getdate()  and yx_productname like @proname order by yx_addtime desc,yx_id desc";
            SqlConnection Conn = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]);//定义连接正式产品库
            Conn.Open();
            SqlCommand rs = new SqlCommand(sql, Conn);
            rs.Parameters.AddWithValue("@proname", "%" + Request["proname"] + "%");
            SqlDataReader Myrsadd = rs.ExecuteReader();
            str.Append("<table width='100%' border='0'>");
            str.Append("<tr>");
            for (int i = 0; Myrsadd.Read(); i++)
            {
                str.Append("<td width='60%'>" + Server.HtmlEncode(Convert.ToString(Myrsadd["yx_productname"])) + "</td>"); 
                // Runs once for each listed product with the same filter as the list, so every row
                // shows the same total.
                string proname = "select Count(*) as ll from YX_Product inner join yx_userinfo on yx_product.yx_userid=yx_userinfo.yx_userid where YX_Veri=1 and YX_zt=0 and yx_addtime + yx_proyxq > getdate()  and yx_productname like @proname";
                SqlConnection Connname = new SqlConnection(ConfigurationSettings.AppSettings["YXPath"]);//定义连接正式产品库
                Connname.Open();
                SqlCommand rsname = new SqlCommand(proname, Connname);
                rsname.Parameters.AddWithValue("@proname", "%" + Request["proname"] + "%");
                SqlDataReader Myrsname = rsname.ExecuteReader();
                if (Myrsname.HasRows)
                {
                    while (Myrsname.Read())
                    {
                        str.Append("<td width='40%'>" + Myrsname["ll"] + "种结果</td>");

                    }
                    Myrsname.Close();
                    Connname.Close();
                }
                // i % 1 is 0 for every i, so a new row starts after each product.
                if (i % 1 == 0)
                {

                    str.Append("</tr><tr>");
                }
               
            }
            Myrsadd.Close();
            Conn.Close();
            str.Append("</tr>");
            str.Append("</table>");

            

            
            Response.Write(str.ToString());

        }
    }
}
