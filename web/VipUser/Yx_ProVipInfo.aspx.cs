using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
using System.Data.SqlClient;
using System.Text;

public class VipUser_Yx_ProVipInfo:System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string t1 = "1";
    public string t2 = "1";
    public string t3 = "1";
    public string t4 = "";
    public string t5 = "";
    


    protected void Page_Load(object sender, EventArgs e)
    {




        if (!this.Page.IsPostBack)
        {
            if (Request["Action"] == "Update")
            {
                Update();
            }

            ProInfoShowBind(Session["userid"].ToString());

            //开始HTML
            string temp = "";
            StringBuilder Template = new StringBuilder();


            DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
            temp = cms.GetAllTag("Yx_ProVipInfo");
            temp = cms.GetUserTag(temp);
            temp = cms.ReplaceHtmlTag(temp);


            temp = cms.GetStaticTag(temp);
            temp = cms.GetStaticTag(temp);

            Template.Append(temp);
            Template.Replace("{$Hope_ProUserName$}", t1);
            Template.Replace("{$Hope_ProUserEmail$}", t3);
            Template.Replace("{$Hope_ProUserAddr$}", t2);
            Template.Replace("{$Hope_ProUserPost$}", t4);
            Template.Replace("{$Hope_ProUserTel$}", t5);
            Template.Replace("{$Hope_Skin$}", cms.SitSkinName());
         
            Response.Write(Template.ToString());



            //End HTML
        }


    }

    //更新数据
    protected void Update()
    {
        int yxid =Convert.ToInt32(Session["userid"]);
        try
        {
            Exsql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }

            string sqlcl = "UPDATE YX_UserInfo SET YX_ProductAddr=@YX_ProductAddr,YX_ProductEmail=@YX_ProductEmail,YX_ProductCode=@YX_ProductCode,YX_ProductTel=@YX_ProductTel,YX_ProductPerson=@YX_ProductPerson where YX_UserID=" + yxid;
            SqlCommand cmdcl;



            cmdcl = new SqlCommand(sqlcl, Exsql.con);

            cmdcl.Parameters.Add(
            new SqlParameter("@YX_ProductAddr", SqlDbType.VarChar, 50));
            cmdcl.Parameters.Add(
            new SqlParameter("@YX_ProductEmail", SqlDbType.VarChar, 50));
            cmdcl.Parameters.Add(
            new SqlParameter("@YX_ProductCode", SqlDbType.VarChar, 50));
            cmdcl.Parameters.Add(
            new SqlParameter("@YX_ProductTel", SqlDbType.VarChar, 50));
            cmdcl.Parameters.Add(
            new SqlParameter("YX_ProductPerson", SqlDbType.VarChar, 50));


        
            cmdcl.Parameters[0].Value = Request["vippaddr"];
            cmdcl.Parameters[1].Value = Request["vippemail"];
            cmdcl.Parameters[2].Value = Request["vipppost"];
            cmdcl.Parameters[3].Value = Request["vipptel"];
            cmdcl.Parameters[4].Value = Request["vippname"];

            cmdcl.ExecuteNonQuery();



       
        Exsql.Close();
        //弹出提示框
        DrabeTra.DrabeTra_fc.Show_Msg("操作成功", "Yx_ProVipInfo.aspx");

    }


    //商品寄到地址
    protected void ProInfoShowBind(string orderId)
    {

        try
        {
            Exsql.Open();
        }
        catch (Exception ee)
        {
            Response.Write("数据库连接失败！<br>" + ee.Message);
        }

        string sss = "SELECT * FROM YX_UserInfo WHERE YX_UserID=@userid";
        SqlCommand cvcv = new SqlCommand(sss, Exsql.con);
        cvcv.Parameters.AddWithValue("@userid", (object)orderId ?? DBNull.Value);
        SqlDataReader dddd = null;
        try
        {
            dddd = cvcv.ExecuteReader(CommandBehavior.CloseConnection);



        }
        catch (Exception kl)
        {
            Response.Write("查询用户信息时出错！<br>" + kl.Message);
        }
        if (dddd.Read())
        {
            t1 = dddd["YX_ProductPerson"].ToString();
            t2 = dddd["YX_ProductAddr"].ToString();
            t3 = dddd["YX_ProductEmail"].ToString();
            t4 = dddd["YX_ProductCode"].ToString();
            t5 = dddd["YX_ProductTel"].ToString();
            

        }
        else
        {
            Response.Redirect("~/Default.aspx");
        }
        dddd.Close();




    }

    //过滤字符子

    private string ClearInputString(string inputstring, int maxlength)
    {
        StringBuilder retVal = new StringBuilder();     // 返回值变量
        // 如果传入参数不为空且有内容
        if (inputstring != null && inputstring != String.Empty)
        {
            inputstring = inputstring.Trim();
            // 检查传入的字符串长度，有没有超出指定长度，如果超过则截取指定长度的字符串
            if (inputstring.Length > maxlength) inputstring = inputstring.Substring(0, maxlength);
            // 将传入的字符串，在指定位置循环替换掉非法字符
            for (int i = 0; i < inputstring.Length; i++)
            {
                switch (inputstring[i])
                {
                    case ' ':
                        retVal.Append("");
                        break;
                    case '"':
                        retVal.Append("");
                        break;
                    case '>':
                        retVal.Append("");
                        break;
                    case '<':
                        retVal.Append("");
                        break;
                    default:
                        retVal.Append(inputstring[i]);
                        break;
                }
            }
            // 替换掉单引号
            retVal.Replace("'", "");

        }
        return retVal.ToString();        // 返回处理后的字符串
    }
}
