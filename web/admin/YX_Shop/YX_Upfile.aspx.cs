/*
 * Saves an uploaded image into YX_Image/ShopTemplate under a name built from the current time,
 * accepting only gif, jpg, jpeg and bmp extensions. It then writes a script that puts the file's
 * web path into imgUrl on form1 of the parent window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class Admin_YX_Shop_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if ((FileUpload1.PostedFile) != null)
        {
            string FiPath = "YX_Image/ShopTemplate/";
            string FiName = FileUpload1.FileName;
            int Ei = FiName.LastIndexOf(".");
            // The extension is the lowercased text after the last dot, so Logo.JPG gives jpg. A
            // name without a dot yields the whole name, which then fails the check.
            string tp = FiName.Substring(Ei + 1).ToLower();
            if ((tp != "gif") && (tp != "jpg") && (tp != "jpeg") && (tp != "bmp"))
            {
                Response.Write("<script>alert('图片只支持－－－gif|jpg|jpeg|bmp');location.href='YX_Upfile.aspx';</script>");
                // Response.End stops the request here, so a rejected file is never saved.
                Response.End();
            }
            string NewFiName = sjname() + "." + tp;
            string fileName;
            long fileSize;
            fileName = Server.MapPath("~") + "\\YX_Image\\ShopTemplate\\" + NewFiName;
            fileSize = FileUpload1.FileContent.Length;
            FileUpload1.PostedFile.SaveAs(fileName);
            Response.Write("<script>parent.document.form1.imgUrl.value='" + FiPath + NewFiName + "';</script>");
        }
    }
    /// <summary>
    /// Joins year, month, day, hour, minute and millisecond with no padding or separators, so the
    /// name's length varies.
    /// </summary>
    public string sjname()
    {
        string sjname = null;
        sjname = (DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString());
        return sjname;
    }
}
