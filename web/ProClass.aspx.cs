using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class ProClass : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    public string ClassID = System.Web.HttpContext.Current.Request.QueryString["ClassID"];
    protected void Page_Load(object sender, EventArgs e)
    {
        DrabeTra_fc.Check_num(Request["ClassId"]);
        string Strreturn = "";
        StringBuilder strTemp = new StringBuilder();
        DrabeTra_CMS cms = new DrabeTra_CMS();
        Strreturn = cms.GetAllTag("ProClass");
        Strreturn = cms.GetUserTag(Strreturn);
        Strreturn = cms.ReplaceHtmlTag(Strreturn);
        Strreturn = cms.GetStaticTag(Strreturn);
        strTemp.Append(Strreturn);
        strTemp.Replace("{$Hope_Skin$}", cms.SitSkinName());
        Response.Write(strTemp.ToString());
    }

    /// <summary>
    /// 获取指定节点与子节点
    /// </summary>
    /// <param name="YX_ID"></param>
    /// <returns></returns>
    public string YX_ParentPath(int YX_ID)
    {
        string ParentPath = "";
        string childIdList = "";
        int isChild = 0;
        this.Exsql.Open();
        SqlDataReader dr = Exsql.Re_dr("select YX_ParentPath,YX_Child from YX_ProductClass where YX_ID=" + YX_ID);
        if (dr.Read())
        {
            ParentPath = dr["YX_ParentPath"].ToString() + "," + YX_ID.ToString();
            isChild = Convert.ToInt16(dr["YX_Child"]);
        }
        dr.Close();

        if (isChild != 0)
        {
            SqlDataReader Dr = Exsql.Re_dr("select YX_ID from YX_ProductClass where YX_ParentPath='" + ParentPath + "' or YX_ParentPath like '" + ParentPath + ",%'");
            while (Dr.Read())
            {
                childIdList = childIdList + Dr["YX_ID"].ToString() + ",";
            }
            if (childIdList != "")
            {
                int len = childIdList.Length - 1;
                childIdList = childIdList.Substring(0, len);
            }
            Dr.Close();
            Exsql.Close();
        }
        else
        {
            childIdList = YX_ID.ToString();
            Exsql.Close();
        }

        return childIdList;
    }

}
