/*
 * Renders the "QueHuo" template page. When the request carries Flag=Save, it first stores one row
 * in the QueHuo table holding up to five category/product-name pairs plus a contact name, phone
 * and email. The insert uses named SqlParameters on the YX_sql connection, which is opened just
 * around the command and closed afterwards. The confirmation message names QuHuo.aspx as its
 * target.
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

public partial class QuHuo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra.YX_sql mysql = new DrabeTra.YX_sql();
        if (Request["Flag"] == "Save")
        {
            string cmdText = "Insert into QueHuo (ProclassClass1,ProName1,ProclassClass2,ProName2,ProclassClass3,ProName3,ProclassClass4,ProName4,ProclassClass5,ProName5,PresonName,Tel,email) values ";
            cmdText += "(@ProclassClass1,@ProName1,@ProclassClass2,@ProName2,@ProclassClass3,@ProName3,@ProclassClass4,@ProName4,@ProclassClass5,@ProName5,@PresonName,@Tel,@email)";
            // Parameters are filled by position below, so the Add order here must match the index
            // assignments. VarChar sizes are 100 for product names and 50 for every other field.
            SqlCommand myCommand = new SqlCommand(cmdText, mysql.con);
            myCommand.Parameters.Add(new SqlParameter("@ProclassClass1",SqlDbType.VarChar,50));
            myCommand.Parameters.Add(new SqlParameter("@ProName1", SqlDbType.VarChar, 100));
            myCommand.Parameters.Add(new SqlParameter("@ProclassClass2", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@ProName2", SqlDbType.VarChar, 100));
            myCommand.Parameters.Add(new SqlParameter("@ProclassClass3", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@ProName3", SqlDbType.VarChar, 100));
            myCommand.Parameters.Add(new SqlParameter("@ProclassClass4", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@ProName4", SqlDbType.VarChar, 100));
            myCommand.Parameters.Add(new SqlParameter("@ProclassClass5", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@ProName5", SqlDbType.VarChar, 100));
            myCommand.Parameters.Add(new SqlParameter("@PresonName", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@Tel", SqlDbType.VarChar, 50));
            myCommand.Parameters.Add(new SqlParameter("@email", SqlDbType.VarChar, 50));

            // Form fields map as nameN to ProclassClassN and prodnameN to ProNameN, with N from 1
            // to 5. The contact name comes from the 'uid' field.
            myCommand.Parameters[0].Value = Request["name1"];
            myCommand.Parameters[1].Value = Request["prodname1"];
            myCommand.Parameters[2].Value = Request["name2"];
            myCommand.Parameters[3].Value = Request["prodname2"];
            myCommand.Parameters[4].Value = Request["name3"];
            myCommand.Parameters[5].Value = Request["prodname3"];
            myCommand.Parameters[6].Value = Request["name4"];
            myCommand.Parameters[7].Value = Request["prodname4"];
            myCommand.Parameters[8].Value = Request["name5"];
            myCommand.Parameters[9].Value = Request["prodname5"];
            myCommand.Parameters[10].Value = Request["uid"];
            myCommand.Parameters[11].Value = Request["tel"];
            myCommand.Parameters[12].Value = Request["email"];
            mysql.Open();
            myCommand.ExecuteNonQuery();
            mysql.Close();
            global::DrabeTra.DrabeTra_fc.Show_Msg("感谢你的登记,我们会尽快处理", "QuHuo.aspx");
        }
        DrabeTra.DrabeTra_CMS DrabeTra = new DrabeTra.DrabeTra_CMS();
        string MyPageTemplate = "";
        System.Text.StringBuilder debug_htmlout = new System.Text.StringBuilder();
        MyPageTemplate = DrabeTra.GetAllTag("QueHuo");
        MyPageTemplate = DrabeTra.GetUserTag(MyPageTemplate);
        MyPageTemplate = DrabeTra.ReplaceHtmlTag(MyPageTemplate);
        MyPageTemplate = DrabeTra.GetStaticTag(MyPageTemplate);
        debug_htmlout.Append(MyPageTemplate);
        debug_htmlout.Replace("{$Hope_Skin$}", DrabeTra.SitSkinName());
        Response.Write(debug_htmlout.ToString());
        // Close is called again at the end on every path, including requests that made no insert.
        mysql.Close();
    }
}
