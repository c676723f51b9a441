using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Admin_Link_YX_Upfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
         
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (FileUpload1.PostedFile != null)
        {
            string destFileName = "YX_UpFile/LinkPic/";//上载到哪里
            string fnameinfo, fexp;//原文件名，扩展名
            string fileexplist = "gif|jpg|jpeg|bmp";
            fnameinfo = FileUpload1.FileName;

            int fecar = fnameinfo.LastIndexOf(".");

            fexp = fnameinfo.Substring(fecar + 1).ToLower();

            if (fexp != "gif" && fexp != "jpg" && fexp != "jpeg" && fexp != "bmp")
            {
                Response.Write("<script>alert('图片只支持－－－" + fileexplist + "');location.href='YX_Upfile.aspx';</script>");
                Response.End();

            }


            string fname = sjname() + "." + fexp;//新文件名
            string needname = Server.MapPath("~") + "\\YX_UpFile\\LinkPic\\" + fname;//保存路径与文件名
            string fsize = FileUpload1.FileContent.Length.ToString();//获取文件大小
            DrabeTra.SolsaLio_DB DrabeTra = new DrabeTra.SolsaLio_DB();

            FileUpload1.PostedFile.SaveAs(needname);//上传


            Response.Write("<script>parent.document.form1.imgUrl.value='" + destFileName + fname + "';</script>");

        }


    }
    public string sjname()
    {
        string name = null;
        name = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.TimeOfDay.Hours.ToString() + System.DateTime.Now.TimeOfDay.Minutes.ToString() + System.DateTime.Now.TimeOfDay.Milliseconds.ToString();

        return name;

    }
}
