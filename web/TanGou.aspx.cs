/*
 * Saves a visitor's order form to the TanGou table when the request carries Flag=Save, then
 * renders a product page for every request. Bind loads one YX_Product row into the private fields,
 * and Page_Load pastes those fields into the "TuanGou" template. Bind must therefore run before
 * the placeholder replacements. The page writes its HTML straight to the response.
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
using System.Text;

public class TanGou : System.Web.UI.Page
{
    /// <summary>
    /// Holds the text saved as ProInfo. It is replaced by a fixed fallback text when the "info"
    /// request value is missing or empty.
    /// </summary>
    private string strinfo = "";
    /// <summary>
    /// Bind sets these fields. They stay null when no product row matches, and
    /// StringBuilder.Replace with a null value removes the placeholder.
    /// </summary>
    private string Proname, ProBMa, ProPrice, ProContent, Spic, ProDw;
    protected void Page_Load(object sender, System.EventArgs e)
    {
        if (Request["Flag"] == "Save")
        {
            string Wsta;
            Wsta = "insert into TanGou (ProInfo,Plany_Num,Plany_Price,ComPany_Name,ComPany_Person,ComPany_Email,ComPany_Tel,ComPany_Post,ComPany_ddr,Content,Pro_ID)";
            Wsta += " values (@ProInfo,@Plany_Num,@Plany_Price,@ComPany_Name,@ComPany_Person,@ComPany_Email,@ComPany_Tel, @ComPany_Post,@ComPany_ddr,@Content,@Pro_ID)";
            if (Request["info"] != null && Request["info"] != string.Empty)
                strinfo = Request["info"].ToString();
            else
            {
                strinfo = "没有选择";
            }
            // Any failure in building or running the insert, such as a non-numeric buy_num, is
            // written to the response as the exception message, and processing goes on.
            try
            {
                DrabeTra.YX_sql Exsql=new DrabeTra.YX_sql();
                System.Data.SqlClient.SqlCommand Cmd = new SqlCommand(Wsta,Exsql.con);
                // The sizes shown are the declared parameter lengths: 50 characters for most text
                // fields and 500 for Content.
                Cmd.Parameters.Add(new SqlParameter("@ProInfo", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@Plany_Num", SqlDbType.Int));
                Cmd.Parameters.Add(new SqlParameter("@Plany_Price", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_Name", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_Person", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_Email", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_Tel", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_Post", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@ComPany_ddr", SqlDbType.VarChar, 50));
                Cmd.Parameters.Add(new SqlParameter("@Content", SqlDbType.VarChar, 500));
                Cmd.Parameters.Add(new SqlParameter("@Pro_ID", SqlDbType.Int));

                Cmd.Parameters["@ProInfo"].Value = strinfo;
                // Convert.ToInt32 returns 0 for a missing buy_num, but it throws FormatException
                // for text such as "abc". That exception skips the insert and jumps to the catch.
                Cmd.Parameters["@Plany_Num"].Value = Convert.ToInt32(Request["buy_num"]);
                Cmd.Parameters["@Plany_Price"].Value = Request["holp_price"];
                Cmd.Parameters["@ComPany_Name"].Value = Request["com_name"];
                Cmd.Parameters["@ComPany_Person"].Value = Request["lianxiren"];
                Cmd.Parameters["@ComPany_Email"].Value = Request["mail"];
                Cmd.Parameters["@ComPany_Tel"].Value = Request["tel"];
                Cmd.Parameters["@ComPany_Post"].Value = Request["zip"];
                Cmd.Parameters["@ComPany_ddr"].Value = Request["address"];
                Cmd.Parameters["@Content"].Value = Request["beizhu"];
                // The raw request string is assigned here, and SqlClient converts it to Int only
                // when the command executes.
                Cmd.Parameters["@Pro_ID"].Value = Request["ID"];
                Exsql.Open();
                Cmd.ExecuteNonQuery();
                Exsql.Close();
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
            // This call sits outside the try, so the thanks message is shown even when the insert
            // failed.
            DrabeTra.DrabeTra_fc.Show_Msg("谢谢你订购");
        }
        // Runs on every request, saved or not; a missing YX_MID becomes 0, so the lookup is for
        // YX_ID=0.
        Bind(Convert.ToInt32(Request["YX_MID"]));

        DrabeTra.DrabeTra_CMS Ycms = new DrabeTra.DrabeTra_CMS();
        string htmlcode = "";
        StringBuilder str = new StringBuilder();
        // Order matters: the template is fetched for the current template ID, then passes through
        // user, HTML and static tag replacement before the product placeholders are filled.
        htmlcode = Ycms.GetMob("TuanGou", Ycms.TemplateID());
        htmlcode = Ycms.GetUserTag(htmlcode);
        htmlcode = Ycms.ReplaceHtmlTag(htmlcode);
        htmlcode = Ycms.GetStaticTag(htmlcode);

        str.Append(htmlcode);

        str.Replace("{$Hope_ProID$}", Request["YX_MID"]);
        str.Replace("{$Hope_ProName$}", Proname);
        str.Replace("{$Hope_ProSimg$}", Spic);
        str.Replace("{$Hope_ProContent$}", ProContent);
        str.Replace("{$Hope_ProBMa$}", ProBMa);
        str.Replace("{$Hope_ProPrice$}", ProPrice);
        str.Replace("{$Hope_Skin$}", Ycms.SitSkinName());
        Response.Write(str.ToString());


        
    }

    /// <summary>
    /// Its result comes through the fields it sets; the returned text is always empty because
    /// nothing is appended to output.
    /// </summary>
    private string Bind(int id)
    {
        StringBuilder output = new StringBuilder();
        // Because id is an int, only digits are concatenated into the query.
        string sqlstr = "select YX_BMa,YX_Spic,YX_ProductName,YX_ProCon,YX_ProDw,YX_ProPrice from YX_Product where YX_ID=" + id;
        DrabeTra.YX_sql Exsql=new DrabeTra.YX_sql();
        SqlDataReader SqlDR = Exsql.Re_dr(sqlstr);
        // Only the first row is read; with no row the fields keep their previous values.
        if (SqlDR.Read())
        {
            // Reader indexes follow the select list order: 0 YX_BMa, 1 YX_Spic, 2 YX_ProductName,
            // 3 YX_ProCon, 4 YX_ProDw, 5 YX_ProPrice.
            Proname = SqlDR[2].ToString();
            ProBMa = SqlDR[0].ToString();
            Spic = SqlDR[1].ToString();
            ProContent = SqlDR[3].ToString();
            ProDw = SqlDR[4].ToString();
            ProPrice = SqlDR[5].ToString();
        }
        SqlDR.Close();
        return output.ToString();
    }
}
