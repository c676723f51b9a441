/*
 * Lets a seller answer or delete a question left on one of their products, then shows the answer
 * form. Page_Load reads the user from the login cookie and proid, voteid, Action and buyproif from
 * the request. Action "OK" stores the reply text and time, and "del" removes the row; both match
 * only the given question, product and seller. Whether buyproif is present decides where to go
 * next. It then loads the question through the showsql procedure and checks that the current user
 * is its seller. It builds a form that posts back with Action=OK and fills the YX_ShopVotere
 * template.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DrabeTra;
public partial class YX_ShopVotere : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        YX_sql con = new YX_sql();

        // Zero stands for a missing id; both ids are checked together below.
        int yx_proid = 0, yx_voteid = 0, yx_userid = 0;
        string uuu_Name = "";
        System.Text.StringBuilder stb = new System.Text.StringBuilder();


        if (Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()] != null)
        {
            yx_userid = Convert.ToInt32(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_userid"]);

            uuu_Name = CHP.ProductPages.ProductCMS.Decrypt(Request.Cookies[CHP.ProductPages.ProductCMS.GetCookieName()].Values["CH_username"]);
      	}
	else {
         DrabeTra_fc.Show_Msg("请先登录", "yx_viplogin.aspx");
	}

        if (Request["proid"] != null)
        {
            // Convert.ToInt32 throws on non-numeric text such as "abc", and nothing here catches
            // it.
            yx_proid = Convert.ToInt32(Request["proid"]);
        }

        if (Request["voteid"] != null)
        {
            yx_voteid = Convert.ToInt32(Request["voteid"]);
        }

        if (yx_proid == 0 || yx_voteid == 0)
        {
            DrabeTra_fc.Show_Msg("参数错误");
        }


        string action = "";
        if (Request["Action"] != null)
        {
            action = Request["Action"].ToString();
        }

        string buyproif = "";
        string newdatatype = "";
        // A buyproif value marks the buy-product variant. The form then posts back with
        // &buyproif=yes, so the next request takes the same branch and redirects to
        // showbuyproduct.aspx.
        if (Request["buyproif"] != null)
        {
            newdatatype = "&buyproif=yes";
            buyproif = Request["buyproif"].ToString();
        }

        // A missing reply becomes empty text; single quotes are doubled so the text stays within
        // its quoted SQL literal.
        string replycontent = (Request["replycontent"] ?? "").Replace("'", "''");

        if (buyproif != "")
        {
            if (action == "OK")
            {
                // The reply time is DateTime.Now turned into text in the current culture. The
                // yx_selluser condition limits the update to a row whose seller is the current
                // user.
                string YX = "update yx_vote set yx_hfcontent='" + replycontent + "',yx_voidhftime='" + System.DateTime.Now + "' where yx_id=" + yx_voteid + " and yx_proid=" + yx_proid + " and yx_selluser=" + yx_userid + "";
                try
                {
                    con.YX_ExecSql(YX);
                    DrabeTra_fc.Show_Msg("回复成功", "showbuyproduct.aspx?yx_mid=" + yx_proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            // Action holds one value, so at most one of the two blocks runs per request.
            if (action == "del")
            {
                string YX = "delete from  yx_vote  where yx_id=" + yx_voteid + " and yx_proid=" + yx_proid + " and yx_selluser=" + yx_userid + "";
                try
                {
                    con.YX_ExecSql(YX);
                    DrabeTra_fc.Show_Msg("删除成功", "showbuyproduct.aspx?yx_mid=" + yx_proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }
        else
        {
            // Without buyproif, a reply returns to the seller's shop page by user name and a
            // delete returns to the product page.
            if (action == "OK")
            {
                string YX = "update yx_vote set yx_hfcontent='" + replycontent + "',yx_voidhftime='" + System.DateTime.Now + "' where yx_id=" + yx_voteid + " and yx_proid=" + yx_proid + " and yx_selluser=" + yx_userid + "";
                try
                {
                    con.YX_ExecSql(YX);
                    DrabeTra_fc.Show_Msg("回复成功", "showShop.aspx?uin=" + uuu_Name + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
            if (action == "del")
            {
                string YX = "delete from  yx_vote  where yx_id=" + yx_voteid + " and yx_proid=" + yx_proid + " and yx_selluser=" + yx_userid + "";
                try
                {
                    con.YX_ExecSql(YX);
                    DrabeTra_fc.Show_Msg("删除成功", "showproduct.aspx?yx_mid=" + yx_proid + "");
                }
                catch
                {
                    DrabeTra_fc.Show_Msg("参数错误3");
                }
            }
        }




        // The select text is handed to the showsql procedure as its @str parameter. The first
        // table returned holds the question joined to the asker's user record.
        string yx_intidi = "select yx_vote.yx_votecontent,yx_votetiem,yx_user,yx_selluser,yx_hfcontent from yx_vote inner join yx_userinfo on yx_vote.yx_maiuser=yx_userinfo.yx_userid where yx_vote.yx_id=" + yx_voteid + "";

        YX_sql.YX_ProceducreParameter[] parameters = new YX_sql.YX_ProceducreParameter[1];
        parameters[0].L_dbtPType = SqlDbType.VarChar;
        parameters[0].L_iPSize = 300;
        parameters[0].L_obPValue = yx_intidi;
        parameters[0].L_pdDirection = ParameterDirection.Input;
        parameters[0].L_strPName = "@str";
	DataSet ds = con.YX_PROCEDURE_DataSet("showsql", parameters);
	DataTable dt = ds.Tables[0];

        // No row for this voteid: an error message is shown and no form is built.
        if (dt.Rows.Count < 1)
        {
            DrabeTra_fc.Show_Msg("参数错误2");
        }
        else
        {
            DataRow dr = dt.Rows[0];

            // Only the product's seller gets the form; anyone else gets an error message.
            if (Convert.ToInt32(dr["yx_selluser"]) != yx_userid)
            {
                DrabeTra_fc.Show_Msg("参数错误3");
            }
            else
            {
                string yx_hfcontent = dr["yx_hfcontent"].ToString();

                // Posts to this same page with Action=OK (plus the buyproif flag), into the top
                // frame, after client-side validation. Hidden fields carry proid and voteid back.
                stb.Append("<FORM name=formddd method=post action='?Action=OK" + newdatatype + "' target=_top onsubmit=\"return Validator.Validate(document.getElementById('formddd'),2)\"><TABLE cellSpacing=0 cellPadding=5 width=100% border=0>");
                stb.Append("<input type=hidden value=" + yx_proid + " name=proid>");
                stb.Append("<input type=hidden value=" + yx_voteid + " name=voteid>");
                // The asker, question and any existing reply are HTML-encoded. The existing reply
                // prefills the textarea so the seller can edit it, with a length of 3 to 100.
                stb.Append("" +
                          "\r\n  <TBODY>\r\n  <TR>\r\n    <TD class=line_dashed2 align=right width=80 height=30><B>提问者：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(dr["yx_user"].ToString()) + "</TD></TR>"
                          + "\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>日　期</B>：</TD>\r\n    <TD class=line_dashed2>" + dr["yx_votetiem"] + "</TD></TR>"
            + "\r\n  <TR>\r\n    <TD class=line_dashed2 align=right height=25><B>问　题：</B></TD>\r\n    <TD class=line_dashed2>" + HttpUtility.HtmlEncode(dr["yx_votecontent"].ToString()) + "</TD></TR>"
                + "\r\n  <TR>\r\n    <TD vAlign=top align=right><B>回　复：</B></TD>\r\n    <TD><TEXTAREA name=replycontent rows=6 cols=40 require='true' datatype='LimitB' min='3' max='100'  msg='回复最少3字,最多100字'>" + HttpUtility.HtmlEncode(yx_hfcontent) + "</TEXTAREA></TD></TR>"
                + "\r\n  <TR>\r\n    <TD>&nbsp;</TD>\r\n    <TD>回复最多100字 <INPUT type=submit value= 确定 style='width:50px'> <INPUT type=reset value= 清空  style='width:50px' name=重置></TD></TR></TBODY></TABLE>\t</FORM>");
            }
        }



        string resoult = "";
        DrabeTra_CMS Str = new DrabeTra_CMS();

        resoult = Str.GetAllTag("YX_ShopVotere");
        resoult = Str.GetUserTag(resoult);
        resoult = Str.ReplaceHtmlTag(resoult);
        resoult = Str.GetStaticTag(resoult);
        // When any check above failed, stb is empty and the placeholder is cleared.
        resoult = resoult.Replace("{$Hope_ShowWriteVote$}", stb.ToString());
        // The vipstr request value is HTML-encoded before it is placed in the page.
        resoult = resoult.Replace("{$Hope_SiteUser$}", HttpUtility.HtmlEncode(Request["vipstr"]));
        resoult = resoult.Replace("{$Hope_Skin$}", Str.SitSkinName());
        Response.Write(resoult);
    }
}
