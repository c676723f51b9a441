/*
 * Renders the member's collection page on the first request. The CMS tag steps build the
 * "Yx_VipCollection" template, its skin placeholder is filled, and CollectionBind supplies the
 * collection placeholder. The result is written straight to the response. CollectionBind joins the
 * user's collection rows to their products and turns them into an HTML table, newest first.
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

public class VipUser_Yx_VipCollection : System.Web.UI.Page
{
	/// <summary>
	/// CollectionBind opens this wrapper, and the reader's CloseConnection behaviour closes its
	/// connection after the rows are read.
	/// </summary>
	DrabeTra.YX_sql Exsql=new DrabeTra.YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback nothing is written.
        if (!Page.IsPostBack)
        {
            string sStyleText = "";
            System.Text.StringBuilder SbText = new System.Text.StringBuilder();
            //--------调用系统标签函数开始
            DrabeTra.DrabeTra_CMS Cms = new DrabeTra.DrabeTra_CMS();

            // Each tag step takes the output of the step before it, so their order decides which
            // tags are already replaced when the next one runs.
            sStyleText = Cms.GetAllTag("Yx_VipCollection");
            sStyleText = Cms.GetUserTag(sStyleText);
            sStyleText = Cms.ReplaceHtmlTag(sStyleText);
            sStyleText = Cms.GetStaticTag(sStyleText);
            sStyleText = Cms.GetStaticTag(sStyleText);

            //--------调用系统标签函数结束
            SbText.Append(sStyleText);
            // Placeholders are replaced after the tag steps, so they must still be in the text
            // those steps return.
            SbText.Replace("{$Hope_Skin$}", Cms.SitSkinName());

            //--------循环会员收藏表中的信息开始-----
            SbText.Replace("{$Hope_UserVipCollection$}", CollectionBind());

            sStyleText = Cms.ReplaceHtmlTag(sStyleText);
            Response.Write(SbText.ToString());
        }
    }

    /// <summary>
    /// 会员收藏信息绑定
    /// </summary>
    protected string CollectionBind()
    {
        System.Text.StringBuilder SbText = new System.Text.StringBuilder();

        string StringCollectionBin = "";

        // Header row with five columns, matching the five cells each data row adds below.
        SbText.Append("  <table width='100%' border='0' cellspacing='1' cellpadding='1' >" +
            "<tr height='25px' bgcolor='#E7E7E7'>\r\n" +
            "       <td align='Center'>商品编码</td>\r\n" +
            "       <td align='enter'>商品名称</td>\r\n" +
            "       <td align='center'>市场价格(￥)</td>\r\n" +
            "       <td align='center'>收藏时间</td>\r\n" +
            "       <td align='center'>删除</td>\r\n" +
            "       </tr>");


        try
        {
            Exsql.Open();
        }
        catch (Exception e)
        {
            // On a connection failure the message is written to the response and the method still
            // goes on to the query.
            Response.Write("数据库连接失败！<br>" + e.Message);
        }
        // Session["username"] must be set. A missing entry throws here, outside both try blocks.
        string strUser = Session["username"].ToString();
        // Keeps only this user's collection rows, each joined to its product through YX_CollID,
        // ordered by collection time with the newest first.
        string strSql = "SELECT YX_Product.YX_BMa,YX_Product.YX_ProductName,YX_Product.YX_ProCon,YX_Product.YX_ProPrice,YX_Collection.YX_CollTime,YX_Collection.YX_ID,YX_Collection.YX_CollID FROM YX_Product,YX_Collection "
          + " WHERE YX_Product.YX_ID=YX_Collection.YX_CollID AND YX_Collection.YX_CollUser=@username ORDER BY YX_CollTime DESC";
        try
        {
            SqlCommand mySqlCommand = new SqlCommand(strSql, Exsql.con);
            mySqlCommand.Parameters.AddWithValue("@username", strUser);
            // CloseConnection closes Exsql.con when the reader is disposed at the end of the using
            // block.
            using (SqlDataReader myReader = mySqlCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
            while (myReader.Read())
            {
                // Rows are concatenated in query order. For example, two collected products give
                // two rows after the header.
                StringCollectionBin = StringCollectionBin + "<tr height='25px' bgcolor='#F5F5F5' onMouseOver=this.style.backgroundColor='#EDEBEF' onMouseOut=this.style.backgroundColor='#F6F6F6' style=background-color:'#F6F6F6';height:'25px';cursor:'hand'>";
                StringCollectionBin = StringCollectionBin + "<td align='center'  style='width:15%' >" + myReader["YX_BMa"].ToString() + "</td>";
                StringCollectionBin = StringCollectionBin + "<td align='center' style='width:40%'>";
                // The link uses YX_CollID, which the join makes equal to the product's YX_ID.
                StringCollectionBin = StringCollectionBin + "<a href='../ShowProduct.aspx?YX_MID=" + myReader["YX_CollID"] + "' target='_blank'>";
                StringCollectionBin = StringCollectionBin + myReader["YX_ProductName"].ToString();
                StringCollectionBin = StringCollectionBin + "</a>";
                StringCollectionBin = StringCollectionBin + "</td>";
                StringCollectionBin = StringCollectionBin + "<td align='center'>" + myReader["YX_ProPrice"].ToString() + "</td>";
                // Only the date part of the collection time is shown.
                StringCollectionBin = StringCollectionBin + " <td align='center style='width:20%'>" + Convert.ToDateTime(myReader["YX_CollTime"]).ToString("yyyy-MM-dd") + "</td>";
                // The delete link passes the collection row's own YX_ID, not the product id.
                StringCollectionBin = StringCollectionBin + " <td align='center'> <a href='DelColl.aspx?id=" + myReader["Yx_ID"].ToString() + "'>删除</a></td> </tr>";

            }
        }
        catch (Exception e)
        {
            // On a query error the message is written, and the rows already built are kept.
            Response.Write("查询收藏产品信息时出错！<br>" + e.Message);
        }
        SbText.Append(StringCollectionBin);
        // The table is closed even when the query failed.
        SbText.Append("</table>");
        return SbText.ToString();
    }
}
