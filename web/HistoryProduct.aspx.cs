/*
 * Renders a page by scanning a template for {#name*parameter#} tags and turning each Hope_ShowPro
 * tag into markup. Page_Load fetches the template from the shared DrabeTra_CMS instance and hands
 * it to ReplaceHtmlTag. ReplaceHtmlTag builds its output from a fixed HTML head plus the tag
 * results. It then runs that output through the CMS tag passes and fills in the skin name last.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Caching;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;
using DrabeTra;




public partial class HistoryProduct : System.Web.UI.Page
{
    DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();
    #region 
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.Write(ReplaceHtmlTag( cms.GetMob("Default", cms.TemplateID())));
    }
    #endregion

    #region 标签替換
    /*
     * 标签替代
     */
    public string ReplaceHtmlTag(string temp)
    {
        // The match is lazy, so each {#...#} pair is taken on its own. For "{#Hope_ShowPro*p1#}",
        // the slice between index 2 and the "#}" is "Hope_ShowPro*p1", which is split into
        // "Hope_ShowPro" and "p1".
        string pat = @"{#(.*?)#}";
        StringBuilder builder = new StringBuilder();
        StringBuilder TagList=new StringBuilder();
        string str = "";
        TagList.Append(@"
                         <html xmlns='http://www.w3.org/1999/xhtml' >
                        <HEAD><TITLE>{$Hope_Title$}</TITLE> <META http-equiv=keywords content={$Hope_KeysWord$}>
                        <LINK href='{$Hope_SitUrl$}{$Hope_Skin$}index.css' type=text/css rel=stylesheet>
                        <style type='text/css'>
                        <!--
                        .STYLE1 {
	                        color: #FFFFFF;
	                        font-weight: bold;
                        }
                        .STYLE2 {color: #FFFFFF}
                        .STYLE3 {
	                        color: #FF3300;
	                        font-weight: bold;
                        }
                        .STYLE4 {
	                        color: #FF6600;
	                        font-weight: bold;
                        }
                        -->
                        </style>
                        ");

        // The template goes only into builder, which is used just for matching. The returned page
        // is built from TagList, so template text outside recognized tags does not reach the
        // output.
        builder.Append(temp);
        

        MatchCollection mc=Regex.Matches(builder.ToString(),pat);
        foreach(Match m in mc)
        {
            string matchStr="";
            matchStr=m.ToString();
            int starTagIndex=matchStr.ToString().IndexOf("{#")+2;
            int endTagIndex=matchStr.ToString().IndexOf("#}");
            if(matchStr.ToString().Substring(starTagIndex,endTagIndex-starTagIndex).ToString()!=null)
            {
                string tag=matchStr.ToString().Substring(starTagIndex,endTagIndex-starTagIndex);
                string[] s=tag.Split('*');
                string tagStr=s[0].ToString();//标签
                // A tag with no '*' leaves s with one element, so s[1] throws here, outside the
                // try below.
                string tagParameter=s[1].ToString();//标签参数
                    
                string[] tempIDList=cms.GetTagID(tagParameter);
                try
                {
                    switch (tagStr)
                    {
                        case "Hope_ShowPro":
                          // Needs at least three ids from GetTagID. A shorter array, or an id that
                          // is not a number within Int16 range, throws and lands in the catch.
                          TagList.Append(cms.Hope_ShowPro(Convert.ToInt16(tempIDList[0]),Convert.ToInt16(tempIDList[1]),Convert.ToInt16(tempIDList[2])));
                          break;

                        default:
                            break;
                    }
                }
                catch (Exception ext)
                {
                 // The error text goes straight to the response, ahead of the page returned later,
                 // and the loop moves on to the next tag.
                 HttpContext.Current.Response.Write("可能是你" + matchStr.Trim() + "标签的参数个数不对或者个数不对，请仔细检查"+ext.Message);
                }
            }
            
        }
        str= cms.GetUserTag(TagList.ToString());
        str=cms.ReplaceHtmlTag(str);
        str=cms.GetStaticTag(str);
        // Done last so that the {$Hope_Skin$} in the fixed head is filled with the site skin name.
        str=str.Replace("{$Hope_Skin$}",cms.SitSkinName());
        return str;
    }
    #endregion
}
