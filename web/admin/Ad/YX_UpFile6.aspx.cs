/*
 * Accepts a single .jpg upload and saves it under YX_UpFile\Big with a time-based name. It then
 * appends 'YX_UpFile/Big/<name>|' to the parent form's TextBox33, so repeated uploads build the
 * '|'-terminated list that CreateJs trims and splits.
 */
using System;

    public partial class Admin_Ad_YX_UpFile6 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (FileUpload1.PostedFile != null)
            {
                string GivePath = "YX_UpFile/Big/";
                string strPath = FileUpload1.FileName;
                int l1 = strPath.IndexOf(".");
                // Only the text after the first dot is compared: 'photo.JPG' passes after ToLower,
                // while 'a.b.jpg' gives 'b.jpg' and fails.
                string strExt = strPath.Substring(l1 + 1).ToLower();
                if (strExt != "jpg")
                {
                    Response.Write("<script>alert('图片只支持－－－jpg');location.href='YX_Upfile6.aspx';</script>");
                    // Response.End ends the request after the alert, so nothing is saved.
                    Response.End();
                }
                string fileName = sjname() + "." + strExt;
                string filepath = Server.MapPath("~") + "\\YX_UpFile\\Big\\" + fileName;
                //获取长度
                string fileLength = FileUpload1.FileContent.Length.ToString();
                DrabeTra.SolsaLio_DB ch = new DrabeTra.SolsaLio_DB();
                string sys_http = ch.System_Http();
                //开始上传
                FileUpload1.PostedFile.SaveAs(filepath);
                //回传参球
                Response.Write("<script>parent.document.form1.TextBox33.value+='" + GivePath + fileName + "|';</script>");


            }
        }
        public string sjname()
        {
            string sj = null;
            // Date and time parts are joined without padding or separators and without seconds.
            sj = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.TimeOfDay.Hours.ToString() + DateTime.Now.TimeOfDay.Minutes.ToString() + DateTime.Now.TimeOfDay.Milliseconds.ToString();
            return sj;
        }
    }
