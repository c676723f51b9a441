using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;

public partial class Erro : System.Web.UI.Page
{
    YX_sql Exsql = new YX_sql();
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Exsql.Open();
        try
        {
            string Strreturn = "";
            StringBuilder strTemp = new StringBuilder();
            DrabeTra_CMS cms = new DrabeTra_CMS();
            Strreturn = cms.GetAllTag("Erro");
            Strreturn = cms.GetUserTag(Strreturn);
            Strreturn = cms.ReplaceHtmlTag(Strreturn);
            Strreturn = cms.GetStaticTag(Strreturn);
            Strreturn = cms.ReplaceHtmlTag(Strreturn);
            strTemp.Append(Strreturn);
            strTemp.Replace("{$Hope_Skin$}", cms.SitSkinName());
            Response.Write(strTemp.ToString());
        }
        finally
        {
            this.Exsql.Close();
        }
    }
}
