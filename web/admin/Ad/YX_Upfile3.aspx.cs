/*
 * Saves an uploaded JPEG under YX_UpFile/Big with a name built from the server clock, then sends
 * script that appends its relative path and a "|" separator to the parent page's imgUrlx field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using DrabeTra;


public class Admin_Ad_YX_Upfile3 : System.Web.UI.Page
{
    protected FileUpload FileUpload1;
    protected Button Button1;
    protected HtmlForm form3;

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string fileName = "YX_UpFile/Big/";//目录
            string ushello = FileUpload1.FileName;
            int a = ushello.LastIndexOf(".");
            // With no dot, LastIndexOf gives -1, so the whole lowercased name is compared;
            // "Photo.JPG" passes as "jpg".
            string hz = ushello.Substring(a + 1).ToLower();//文件后缀
            if (hz != "jpg")
            {
                Response.Write("<script>alert('图片只支持－－－jpg');location.href='YX_Upfile3.aspx';</script>");
                // Ends the response here, so a rejected file is never saved.
                Response.End();
            }
            string sj = sjname() + "." + hz;

            string path = Server.MapPath("~") + "\\YX_UpFile\\Big\\" + sj;
            string b = FileUpload1.FileContent.Length.ToString();
            SolsaLio_DB db = new SolsaLio_DB();
            string a1 = db.System_Http();
            FileUpload1.PostedFile.SaveAs(path);
            // Repeated uploads accumulate in imgUrlx as a "|"-terminated list.
            Response.Write("<script>parent.document.form1.imgUrlx.value+='" + fileName + sj + "|';</script>");//打印语句，父类link

        }

    }
    /// <summary>
    /// Joins year, month, day, hour, minute and millisecond without padding or separators.
    /// </summary>
    public string sjname()
    {
        string lw = null;
        //当前服务器时间 年月日时分毫秒
        lw = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();
        return lw;
    }
}
