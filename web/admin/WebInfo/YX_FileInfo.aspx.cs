/*
 * Builds HTML table rows for an admin page that reports disk usage under the site root. RetInfo
 * emits one row per file directly inside a subfolder, showing the caller's label, the size in
 * megabytes and the creation time. RetfileInfo emits one row for a whole folder, using the
 * recursive total from GetFilesSize. Both convert bytes to megabytes through retM.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

public partial class Admin_WebInfo_YX_FileInfo : System.Web.UI.Page
{
    /// <summary>
    /// Resolved from the current HTTP context when the page object is constructed.
    /// </summary>
    public string Syspath = System.Web.HttpContext.Current.Server.MapPath("~");

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    public string RetInfo(string dirr, string name1)
    {
        // A backslash is inserted between the root and dirr here, while RetfileInfo appends dirr
        // with no separator added.
        string dir = Server.MapPath("~") + @"\" + dirr; ;
        StringBuilder str = new StringBuilder();
        DirectoryInfo dinfo = new DirectoryInfo(dir);
        foreach (FileInfo file in dinfo.GetFiles())
        {
            string path = file.FullName;
            double fsize = Convert.ToDouble(file.Length);
            long fs = file.Length;
            DateTime fctimer = file.CreationTime;
            str.Append("<tr><td align=\"left\" bgcolor=\"#f6f6f6\"><img src=\"../images/file.gif\">" + name1);
            str.Append(" </td><td align=\"left\" bgcolor=\"#f6f6f6\" height=\"25\" style=\"width:300px\">" + retM(fs) + "M");

            str.Append("</td><td bgcolor=\"#f6f6f6\">" + fctimer + "</td></tr>");
        }
        return str.ToString();
    }

    public string RetfileInfo(string dirr, string name1)
    {
        long cs = 0;

        string dir = Server.MapPath("~") + dirr;
        StringBuilder str = new StringBuilder();
        DirectoryInfo dinfo = new DirectoryInfo(dir);
        // The reported size covers the folder's own files and every level of subfolders.
        foreach (DirectoryInfo dir1 in dinfo.GetDirectories())
        {
            foreach (FileInfo file in dir1.GetFiles())
            {
                cs = cs + file.Length;

            }

            string path = dir1.FullName;
            DateTime fctimer = dir1.CreationTime;
        }
        cs = GetFilesSize(dir);
        str.Append("<tr><td align=\"left\" bgcolor=\"#f6f6f6\"><img src=\"../images/Dir.gif\">" + name1);
        str.Append(" </td><td align=\"left\" bgcolor=\"#f6f6f6\" height=\"25\" style=\"width:300px\">" + retM(cs) + "M");


        // Folder rows leave the date cell empty, whereas file rows fill it with the creation time.
        str.Append("</td><td bgcolor=\"#f6f6f6\"></td></tr>");
        return str.ToString();

    }
    public double retM(long size)
    {
        double size2;

        size2 = Convert.ToDouble(size);
        // Uses decimal megabytes with no rounding, so 2,500,000 bytes gives 2.5.
        size2 = Convert.ToDouble((double)(size / 1000d/1000d));
      
       
        return size2;
    }
    public string cutstr(string str)
    {

        // LastIndexOf returns -1 when there is no backslash, so k becomes 0 and the whole string
        // is returned. For example, "a\b\c.txt" yields "c.txt".
        int k = str.LastIndexOf("\\") + 1;
        int s = str.Length;
        string lname = str.Substring(k, s - k);
        return lname;
    }
    public static long GetFilesSize(string path)
    {
        DirectoryInfo dir = new DirectoryInfo(path);
        long csize = 0;
       // Files add their length and subfolders recurse, so an empty folder adds 0.
       FileSystemInfo[] fsinfos = dir.GetFileSystemInfos();
        foreach (FileSystemInfo fsinfo in fsinfos)
        {
            if (fsinfo is FileInfo)
                csize += ((FileInfo)fsinfo).Length;
            else
                csize += GetFilesSize(fsinfo.FullName);
        }
        return csize;
    }
}
