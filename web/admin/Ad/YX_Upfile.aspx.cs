using System;

    public partial class Admin_Ad_YX_Upfile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (FileUpload1.PostedFile != null)
            {
                string GivePath = "YX_Image/Ad/";
                string msg = "gif|jpg|jpeg|bmp|swf";
                string strPath = FileUpload1.FileName;
                int l1 = strPath.IndexOf(".");
                string strExt = strPath.Substring(l1 + 1).ToLower();
                if (strExt != "gif" && strExt != "jpg" && strExt != "jpeg" && strExt != "bmp" && strExt != "swf")
                {
                    Response.Write("<script>alert('图片只支持－－－" + msg + "');location.href='YX_Upfile.aspx';</script>");
                    Response.End();
                }
                string fileName = sjname() + "." + strExt;
                string filepath = Server.MapPath("~") + "\\YX_Image\\Ad\\" + fileName;
                //获取长度
                string fileLength = FileUpload1.FileContent.Length.ToString();
                FileUpload1.PostedFile.SaveAs(filepath);
                //回传参球
                Response.Write("<script>parent.document.form1.imgUrl.value='" + GivePath + fileName + "';</script>");
            }
        }
        public string sjname()
        {
            string sj = null;
            sj = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();
            return sj;
        }
    }
