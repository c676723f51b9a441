/*
 * Saves an uploaded image into YX_UpFile/Small under the application root and passes its relative
 * path back to the page that hosts this one. Only gif, jpg, jpeg and bmp extensions are accepted;
 * the file is renamed by sjname from the current time, saved, and a script writes the path into
 * form1.imgUrl of the parent document.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DrabeTra;

public partial class Admin_YX_Product_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string root = "YX_UpFile/Small/";
            string strFile = FileUpload1.FileName; //上传文件的路径
            string strFiletype;
            // The extension starts after the first dot, so "x.y.gif" yields "y.gif" and fails the
            // check, and a name with no dot is checked as a whole.
            int i = strFile.IndexOf(".");
            strFiletype = strFile.Substring(i + 1).ToLower();//取文件名的后缀
            if (strFiletype != "gif" && strFiletype != "jpg" && strFiletype != "jpeg" && strFiletype != "bmp")
            {
                // Response.End ends the response here, so a rejected upload never reaches SaveAs.
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile.aspx';</script>"); Response.End();
            }
            string strName = sjname() + "." + strFiletype;   //重命名文件
            // The folder matches root, so the physical file and the path sent back to the parent
            // name the same file.
            string SaveFile = Server.MapPath("~") + "\\YX_UpFile\\Small\\" + strName;
            string strFileType = FileUpload1.FileContent.Length.ToString();//取文件的大小
            FileUpload1.PostedFile.SaveAs(SaveFile);//保存问文件
            Response.Write("<script>parent.document.form1.imgUrl.value='" + root + strName + "';</script>");
        }
    }
    /*-------时间重命名--------*/
    public string sjname()
    {
        // The time parts are concatenated as unpadded numbers with no seconds, so minute 5 and
        // millisecond 30 add "530", and equal strings make SaveAs replace the earlier file.
        string str = null;
        str = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() +
        DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();
        return str;
    }
}
