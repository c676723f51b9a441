/*
 * Lets a seller answer or delete a buyer's question and shows the reply form. The user id comes
 * from the login cookie, and proid and voteid come from the request. An Action of OK or del
 * updates or removes the yx_vote row. The question is then loaded again, checked against the
 * seller, and rendered as a form into the YX_ProVotere template. Whether buyproif is present picks
 * which product page the messages return to.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using DrabeTra;
using CHP;
using CHP.Pages;

public partial class YX_ProVotere : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        DrabeTra.YX_sql Exsql = new DrabeTra.YX_sql();
        int proid = 0;
        int voteid = 0;
        int YX_userid = 0;
         StringBuilder bulider = new StringBuilder();
        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            // Reads CH_userid from the cookie; Convert.ToInt32 turns a missing value into 0.
            YX_userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);
        }
        else
        {
            DrabeTra.DrabeTra_fc.Show_Msg("请先登录", "yx_viplogin.aspx");
        }
        if (Request["proid"] != null)
        {
            // A non-numeric proid or voteid makes Convert.ToInt32 throw.
            proid = Convert.ToInt32(Request["proid"]);
        }
        if (Request["voteid"] != null)
        {
            voteid = Convert.ToInt32(Request["voteid"]);
        }
        // Zero means the value was missing or was given as 0.
        if (proid == 0 || voteid == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误");
        }

        string buyproif = "";
        string buyproifstr = "";
        if (Request["buyproif"] != null)
        {
            // Appended to the form action below, so a reply posted from this form keeps the same
            // return page.
            buyproifstr = "&buyproif=yes";
            buyproif = Request["buyproif"].ToString();
        }

        string actionstr = "";
        if (Request["Action"] != null)
        {
            actionstr = Request["Action"].ToString();
        }
        if (buyproif != "")
        {
            if (actionstr == "OK")
            {

                // Quotes in the reply are doubled for the SQL literal. The yx_selluser condition
                // limits the change to a row whose seller is the logged-in user.
                string SQLstr = "update yx_vote set yx_hfcontent='" + (Request["replycontent"] ?? "").Replace("'", "''") + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + YX_userid + "";
                try
                {
                    Exsql.YX_ExecSql(SQLstr);
                    DrabeTra.DrabeTra_fc.Show_Msg("回复成功", "showbuyproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (actionstr == "del")
            {
                // Uses the same seller condition as the update, so only the current user's rows
                // can be deleted.
                string SQLstr = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + YX_userid + "";
                try
                {
                    Exsql.YX_ExecSql(SQLstr);
                    DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "showbuyproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        else
        {
            // Same steps as above, but the success messages return to showproduct.aspx instead of
            // showbuyproduct.aspx.
            if (actionstr == "OK")
            {

                string SQLstr = "update yx_vote set yx_hfcontent='" + (Request["replycontent"] ?? "").Replace("'", "''") + "',yx_voidhftime='" + DateTime.Now + "' where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + YX_userid + "";
                try
                {
                    Exsql.YX_ExecSql(SQLstr);
                    DrabeTra.DrabeTra_fc.Show_Msg("回复成功", "showproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (actionstr == "del")
            {
                string SQLstr = "delete from  yx_vote  where yx_id=" + voteid + " and yx_proid=" + proid + " and yx_selluser=" + YX_userid + "";
                try
                {
                    Exsql.YX_ExecSql(SQLstr);
                    DrabeTra.DrabeTra_fc.Show_Msg("删除成功", "showproduct.aspx?yx_mid=" + proid + "");
                }
                catch
                {
                    DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        // Runs on every request after any update or delete, so the form shows the latest stored
        // reply. After a delete the row is gone, and the empty-result branch is taken.
        string sqlstr = "select yx_vote.yx_votecontent,yx_votetiem,yx_user,yx_selluser,yx_hfcontent from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_vote.yx_id=" + voteid + "";
        DrabeTra.YX_sql.YX_ProceducreParameter[] yspmshow;
        // The SQL text is passed as the single VarChar @str parameter of the showsql procedure, so
        // it has to fit within the size of 300 set below.
        yspmshow = new DrabeTra.YX_sql.YX_ProceducreParameter[1];
        yspmshow[0].L_dbtPType = System.Data.SqlDbType.VarChar;
        yspmshow[0].L_iPSize = 300;
        yspmshow[0].L_obPValue = sqlstr;
        yspmshow[0].L_pdDirection = ParameterDirection.Input;
        yspmshow[0].L_strPName = "@str";

        DataSet Dshowmm = Exsql.YX_PROCEDURE_DataSet("showsql", yspmshow);

        DataTable Dtableshow = Dshowmm.Tables[0];
        if (Dtableshow.Rows.Count == 0)
        {
            DrabeTra.DrabeTra_fc.Show_Msg("参数错误2");
        }
        else
        {
            DataRow DRshow = Dtableshow.Rows[0];

            // Only the seller recorded on the question gets the form; anyone else gets the error
            // message instead.
            if (Convert.ToInt32(DRshow["yx_selluser"]) != YX_userid)
            {
                DrabeTra.DrabeTra_fc.Show_Msg("参数错误3");
            }
            else
            {
                // HTML-encoded so the stored reply shows as text inside the textarea and cannot
                // close it early.
                string yx_hfcontent = HttpUtility.HtmlEncode(DRshow["yx_hfcontent"].ToString());

                // Posts back to this page with Action=OK in the query string, while proid and
                // voteid travel as hidden fields. Request reads both sources, so the checks above
                // see them on the next request.
                bulider.Append("<FORM name=formddd method=post action='?Action=OK" + buyproifstr + "' target=_top onsubmit=\"return Validator.Validate(document.getElementById('formddd'),2)\"><TABLE cellSpacing=0 cellPadding=5 width=100% border=0>");
                bulider.Append("<input type=hidden value=" + proid + " name=proid>");
                bulider.Append("<input type=hidden value=" + voteid + " name=voteid>");
                bulider.Append("\r\n  <TBODY>\r\n  <TR>\r\n    <TD class=line_dashed2 align=right width=80 height=30><B>提问者：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(Convert.ToString(DRshow["yx_user"])) + "</TD></TR>");
                bulider.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>日　期</B>：</TD>\r\n    <TD class=line_dashed2>" + DRshow["yx_votetiem"] + "</TD></TR>");
                bulider.Append("\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>问　题：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(Convert.ToString(DRshow["yx_votecontent"])) + "</TD></TR>");
                // The require, datatype, min and max attributes feed the Validator call in the
                // form's onsubmit, with limits of 3 and 100.
                bulider.Append("\r\n  <TR>\r\n    <TD vAlign=top align=right><B>回　复：</B></TD>\r\n    <TD><TEXTAREA name=replycontent rows=6 cols=40 require='true' datatype='LimitB' min='3' max='100'  msg='回复最少3字,最多100字'>" + yx_hfcontent + "</TEXTAREA></TD></TR>");
                bulider.Append("\r\n  <TR>\r\n    <TD>&nbsp;</TD>\r\n    <TD>回复最多100字 <INPUT type=submit value= 确定 style='width:50px'> <INPUT type=reset value= 清空  style='width:50px' name=重置></TD></TR></TBODY></TABLE>\t</FORM>");
            }
        }
        string temp = "";
        DrabeTra.DrabeTra_CMS cms = new DrabeTra.DrabeTra_CMS();

        temp = cms.GetAllTag("YX_ProVotere");

        // Only the reply form and the HTML-encoded vipstr value are put into the template. It gets
        // none of the CMS tag passes the other pages use.
        temp = temp.Replace("{$Hope_ShowWriteVote$}", bulider.ToString());
        temp = temp.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        Response.Write(temp);


    }
}
