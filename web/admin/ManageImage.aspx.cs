using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DrabeTra;
public partial class Admin_ManageImage : System.Web.UI.Page
{
   /// <summary>
   /// Zero-based indexes of the first and last picture shown, both inclusive; the defaults 0 and 19
   /// select twenty files, so a page holds perpagenum + 1 pictures.
   /// </summary>
   int ano1 = 0;
    int bno1 = 19;
    int perpagenum = 19;
    /// <summary>
    /// Number of picture cells placed in each table row before a new row is started.
    /// </summary>
    int perrownum = 5;
    string dirpath = "../YX_UpFile/";
    string dir = "Big";
      protected void Page_Load(object sender, EventArgs e)
    {
         if (Request["dir"]!=null)
        {
            dir = Request["dir"].ToString();
        }
        // Any folder that does not resolve inside the upload root falls back to "Big", so dirpath
        // always points below that root.
        if (!IsInUploadFolder(Server.MapPath(dirpath + dir)))
        {
            dir = "Big";
        }
        dirpath = dirpath + dir;
        // The client script getva joins checked boxes as ",a,b", so the first character is a
        // leading comma that Substring(1, ...) drops, leaving "a,b" for DeleteFileIds.
        if (Request.Params["delname"]!=null)
        {
            string delid = Request.Params["delname"].ToString();
            int mm = delid.Length;
            delid = delid.Substring(1, mm - 1);
            DeleteFileIds(delid);
        }
        // The id holds the full server path of one file, sent by the per-picture delete link.
        if (Request.QueryString["id"]!=null)
        {
            DeleteFileId(Request.QueryString["id"].ToString());
        }
        // The folder is listed only after any deletions, so removed files are not drawn or counted
        // in jg.
        System.IO.DirectoryInfo dir1=new System.IO.DirectoryInfo(Server.MapPath(dirpath));
        System.IO.FileInfo[] fi = dir1.GetFiles();
        int jg = dir1.GetFiles().Length;

        if (Request.QueryString["ano"] != null)
        {
            ano1 = Convert.ToInt32(Request.QueryString["ano"].ToString());

        }
        else
        {
            ano1 = 0;
        }
        if (Request.QueryString["bno"] != null)
        {
            bno1 = Convert.ToInt32(Request.QueryString["bno"].ToString());

        }
        else
        {
            bno1 = 19;
        }
        // Out-of-range indexes are clamped to the folder: with 7 files, bno 19 becomes 6. With no
        // files, bno becomes -1 and the drawing loop runs zero times.
        if (ano1 < 0 || ano1 > (jg - 1))
        {
            ano1 = 0;
        }
        if (bno1 > (jg - 1) || bno1 < 0)
        {
            bno1 = (jg - 1);
        } int shouno = perpagenum;
        int weiyeno;
        weiyeno = jg - 1;
        if (jg < perpagenum)
        {
            shouno = jg - 1;
        }
        showpic(ano1, bno1, fi, shouno, weiyeno, dirpath, dir);
        // The page count is jg / perpagenum + 1, so 40 files gives 40 / 19 + 1 = 3.
        Response.Write("一共有:" + jg + "张图片信息,每页显示" + (perpagenum + 1) + "张,一共" + (jg / perpagenum + 1) + "页，当前是第" + (ano1 + 1) + "张至第" + (bno1 + 1) + "张"); Response.Write("<input type=button  name=seall onclick='seall()' value=全选 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen> &nbsp;<input type=button name=senoall onclick='senoall()' value=反选 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen>&nbsp;&nbsp;&nbsp;<input type=button name=getva onclick='deltrue()' value=删除所选项 onmousemove=showBtnOver(this) onmouseout=showBtnOut(this)  Class=submitMiniGreen></td></tr></table> ");
        Response.Write("<br><font color=red><b>请不要随意的删除这些图片！否则，造成前台页面的调用图片无法正常显示！</b></font>");
    }
      /// <summary>
      /// The path is checked against the upload root before deletion, and any failure is written
      /// into the page as an HTML-encoded message instead of being thrown, so the listing still
      /// renders.
      /// </summary>
      private void DeleteFileId(string path)
      {
          try
          {
              if (!IsInUploadFolder(path))
              {
                  throw new ArgumentException("文件不在上传目录内！");
              }
              System.IO.File.Delete(path);
          }

          catch (Exception e)
          {
              Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(path) + "文件时出错!</font>" + HttpUtility.HtmlEncode(e.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
          }
      }
      /// <summary>
      /// Each comma-separated path is checked and deleted on its own, so one failing entry does not
      /// stop the rest.
      /// </summary>
      private void DeleteFileIds(string path)
      {
          string po = path;
          string[] p;
          p = po.Split(',');
          for (int i = 0; i < p.Length; i++)
          {
              try
              {
                  if (!IsInUploadFolder(p[i].ToString()))
                  {
                      throw new ArgumentException("文件不在上传目录内！");
                  }
                  System.IO.File.Delete(p[i].ToString());
              }

              catch (Exception e)
              {
                  Response.Write("<font color=red><b>删除文件失败！</b>删除" + HttpUtility.HtmlEncode(p[i].ToString()) + "文件时出错!</font>" + HttpUtility.HtmlEncode(e.Message) + "<br>解决方法：请你检查文件名的书写是否合法！　");
              }
          }
      }
    /// <summary>
    /// Writes the folder tabs, the selection script and a grid for indexes ano through bno
    /// inclusive, then the paging links. fi must hold at least bno + 1 entries, which the clamping
    /// in Page_Load ensures.
    /// </summary>
    private void showpic(int ano, int bno, System.IO.FileInfo[] fi, int shouno, int weiyeno, string dirpath, string dir)
    {
        SolsaLio_DB a = new SolsaLio_DB();
        int c = 1;
        string edir = HttpUtility.UrlEncode(dir);

        string hh = "<table width=100% border=0 cellpadding=0 cellspacing=0 bgcolor=#C4D8ED><tr><td><img src=images/r_1.gif alt='' /></td><td width=100% background=images/r_0.gif></td><td><img src=images/r_2.gif /></td></tr><tr><td></td><td><table  align=center cellpadding=4 cellspacing=1 border=0 width=100%  class=toptable grid><tr><td height='25' class='category t2' width=140>上传的图片文件管理</td><td class='category'><a href=ManageImage.aspx?dir=Big>[新闻广告管理]</a>&nbsp;&nbsp;<a href=ManageImage.aspx?dir=Small>[商品管理]&nbsp;&nbsp;<a href=ManageImage.aspx?dir=LinkPic>[超连接管理]</a>&nbsp;&nbsp;" +
"<a href=ManageImage.aspx?dir=User_Logo>[用户店铺LOGO管理]</a>&nbsp;&nbsp;<a href=ManageImage.aspx?dir=Usercard>[用户身份证管理]</a></td></tr></table>";
        hh += "<script>function deltrue(){var dt=confirm('你确定要删除吗?');if(dt){getva();}else{return false;}} function getva(){var a = document.getElementsByName('delname');var fname = document.getElementsByName('filenamevalue');var n = a.length;var str='';for (var i=0; i<n; i++) {if(a[i].checked){ str+=','+a[i].value;}}if(str!=''){location.href='?delname='+str;}else{alert('请选择要删除的图片！');} }function senoall(){var a = document.getElementsByName('delname');var n = a.length;for (var i=0; i<n; i++) {if(a[i].checked){ a[i].checked=false;}else{a[i].checked=true;}} } function seall(){var a = document.getElementsByName('delname');var n = a.length;for (var i=0; i<n; i++) a[i].checked = true; }function sss(){var ii=confirm('你确定要删除吗?');if(ii){return true;}else{return false;}}</script>" +
            "<table border=0 cellpadding=1 cellspacing=1  align=center><tr>";
        // c counts cells from 1, so a row is closed after cells 5, 10, 15 and so on.
        for (int j = ano; j <= bno; j++)
        {
            // The delete link asks for ano = bno - 20 and bno = bno - 1: from bno 19 that is -1
            // (reset to 0 on load) and 18, which is one picture fewer once a file is gone.
            hh += "<td bgcolor=#f4f4f4><table onmousemove=this.className='button' onmouseout=this.className='' border=0 cellpadding=1 cellspacing=1 width=150><tr><td align=center>" +
                "<a href=\"" + HttpUtility.HtmlAttributeEncode(dirpath + "/" + fi[j].Name) + "\" target=_blanck>" +
                "<img src=" + a.System_Http() + "YX_UpFile/" + CutPicUrl(fi[j].FullName, edir) + " width=80 height=80 border=0> </a><a href=?&ano=" + (bno - perpagenum - 1) + "&dir=" + edir + "&bno=" + (bno - 1) + "&id=" + fi[j].FullName + " onclick='return sss();'>删除</a>" +
                "</td></tr><tr><td align=center>" +
                "<input type=checkbox name=delname value=" + fi[j].FullName + ">" + fi[j].Name.ToString() + "" +
                "</td></tr><tr><td colspan=2 height=10> </td></tr></table><td width=15  ></td>";
            if (c % perrownum == 0)
            {
                hh += "</tr><tr>";
            } c++;
        } hh += "</tr></table><table width=100% border=0 bgcolor=#ffffff align=center cellpadding=0 cellspacing=0 id=TABLE2><tr><td>";
        Response.Write(hh);
        Response.Write("<a href=?ano=0" + "&bno=" + shouno + "&dir=" + edir + ">首页</a>&nbsp;");
        // Previous is offered only when stepping back a full perpagenum keeps ano at zero or
        // above.
        if (ano - perpagenum >= 0) { Response.Write("<a href=?ano=" + (ano - perpagenum) + "&bno=" + (bno - perpagenum) + "&dir=" + edir + ">上一页</a>&nbsp;"); }
        // Next is offered only while the shifted last index stays below weiyeno.
        if (bno + perpagenum < weiyeno) { Response.Write("<a href=?ano=" + (ano + perpagenum) + "&bno=" + (bno + perpagenum) + "&dir=" + edir + ">下一页</a>&nbsp;"); }
        // The last page ends at weiyeno: with 40 files the link asks for ano 20 and bno 39.
        if (weiyeno - perpagenum > 0) { Response.Write("<a href=?ano=" + (weiyeno - perpagenum) + "&bno=" + weiyeno + "&dir=" + edir + ">尾页</a>"); }
    }
    /// <summary>
    /// Both paths are made absolute, and the root is given a trailing separator so that a sibling
    /// folder such as "YX_UpFileX" does not pass the case-insensitive prefix test.
    /// </summary>
    private bool IsInUploadFolder(string path)
    {
        string root = System.IO.Path.GetFullPath(Server.MapPath("../YX_UpFile/"));
        if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
        {
            root += System.IO.Path.DirectorySeparatorChar;
        }
        string full = System.IO.Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Keeps the text after the last directory separator and puts the folder name in front:
    /// "...\Big\a.jpg" with "Big" gives "Big/a.jpg". If there is no separator, LastIndexOf returns
    /// -1, iPos becomes 0 and the whole string is kept.
    /// </summary>
    private string CutPicUrl(string PicUrl, string infoname)
    {
        string picurl = "";
        int iPos = PicUrl.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1;
        picurl = infoname + "/" + PicUrl.Substring(iPos);
        return picurl;
    }
}
