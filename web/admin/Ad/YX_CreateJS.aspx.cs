/*
 * Regenerates one JavaScript include file for each advertisement row. Page_Load reads every YX_Ad
 * record and passes its link, size, picture path or paths, caption, name and numeric type to
 * CreateJs. It counts the calls, then alerts the total and redirects to the ad list. CreateJs
 * resolves the output file under Include\Ad and builds the markup or script for the type: 1 image
 * link, 2 Flash block, 3 Flash slideshow, 4 side couplet, 5 floating image. It then overwrites the
 * file with that text. Picture paths are written with a '../' prefix, so they resolve one folder
 * above the page that runs the script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using System.Text;

public partial class Admin_Ad_YX_CreateJS : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //获取数据
        DrabeTra.YX_sql sql = new DrabeTra.YX_sql();
        // Counts every row handed to CreateJs, including rows that are skipped or whose type
        // matches none of the five cases; the total is shown in the closing alert.
        int num = 0;
        sql.Open();
        // There is no filter, so every ad is regenerated each time the page is loaded.
        SqlDataReader dr = sql.Re_dr("select * from YX_Ad");
        while (dr.Read())
        {
            // Every column is taken as text; a DBNull value becomes an empty string through
            // ToString and lands verbatim in the generated script.
            string adurl = dr["YX_AdUrl"].ToString();
            string width = dr["YX_AdWidth"].ToString();
            string height = dr["YX_AdHeight"].ToString();
            string picurl = dr["YX_AdAddr"].ToString();
            string exp = dr["YX_AdExp"].ToString();
            string jsname = dr["YX_AdName"].ToString();
            string adtype = dr["YX_AdType"].ToString();
            // Convert.ToInt16 throws on a type value that is not numeric, which ends the page
            // before the alert is written.
            CreateJs(adurl, width, height, picurl, exp, jsname, Convert.ToInt16(adtype));
            num++;
        }
        // The reader is closed before sql.Close, the reverse of the order in which they were
        // opened.
        dr.Close();
        sql.Close();
        // The count is inserted into the alert text, and the script then navigates back to
        // YX_AdminAd.aspx.
        Response.Write("<script>alert('生成成功，共生成" + num + "个JS');location.href='YX_AdminAd.aspx';</script>");
    }


    #region 创建js代码
    /// <summary>
    /// Builds and writes one ad script; width, height and the caption are inserted as text without
    /// conversion, and adtype selects which one of the builders below is used.
    /// </summary>
    public void CreateJs(string adurl, string width, string height, string picurl, string exp, string jsname, int adtype)
    {
        string fileP = "";
        // GetFullPath normalizes the folder, so the prefix comparison below compares two absolute
        // paths in the same form.
        string baseDir = Path.GetFullPath(Server.MapPath("~") + "\\Include\\Ad\\");
        // jsname becomes the file name; segments such as '..\' in it are resolved here, which is
        // why the resolved result is checked rather than the raw name.
        fileP = Path.GetFullPath(baseDir + jsname + ".JS");
        // A name that resolves outside Include\Ad is skipped without any message: nothing is
        // written, and Page_Load still counts the row.
        if (!fileP.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }
        // The writer is opened before the type is known, with append set to false, so any existing
        // file is truncated; for a type outside 1–5 the switch writes nothing and an empty .JS
        // file remains.
        StreamWriter mySw = new StreamWriter(fileP, false, Encoding.UTF8);
        string str_zt;
        str_zt = "<a href='" + adurl + "' target='_blank'><object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0\" width='" + width + "' height='" + height + "'>";
        //滚动图====================================================================================================
        string str_dt;
        str_dt = "";
        // Slideshow: picurl is a '|'-separated list, usually ending in '|' because the upload
        // pages append one after each path.
        if (adtype == 3)
        {
            // For example, 'a.jpg|b.jpg|' is trimmed to 'a.jpg|b.jpg' and split into two items;
            // each item gets '../' and a trailing '|', giving '../a.jpg|../b.jpg|'.
            string[] temp = picurl.TrimEnd('|').Split('|');
            string pic_url = "";
            for (int i = 0; i < temp.Length; i++)
            {
                pic_url += "../" + temp[i] + "|";
            }
            str_dt += "<!-- \n";
            str_dt += "var focus_width=" + width + ";  \n ";
            str_dt += "var focus_height=" + height + "; \n";
            str_dt += "var text_height=0; \n";
            str_dt += "var swf_height = focus_height+text_height; \n";
            // Substring drops the last '|' added by the loop; Split always yields at least one
            // item, so pic_url is never empty here, and an empty picurl gives '../'.
            str_dt += "var pics = '" + pic_url.Substring(0, pic_url.Length - 1) + "';\n";
            str_dt += "var links = '" + adurl + "'; \n";
            str_dt += "var texts = '" + exp + "'; \n";
            // The emitted script writes the player object through document.write and passes pics,
            // links and texts to /include/playswf.swf via FlashVars, sized by focus_width and
            // swf_height.
            str_dt += "document.write('<object ID=\"focus_flas\" classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"'+ focus_width +'\" height=\"'+ swf_height +'\">'); \n";
            str_dt += "document.write('<param name=\"allowScriptAccess\" value=\"sameDomain\"><param name=\"movie\" value=\"/include/playswf.swf\"><param name=\"quality\" value=\"high\"><param name=\"bgcolor\" value=\"#FFFFFF\">'); \n";
            str_dt += "document.write('<param name=\"menu\" value=\"false\"><param name=wmode value=\"opaque\">'); \n";
            str_dt += "document.write('<param name=\"FlashVars\" value=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\">'); \n";
            str_dt += "document.write('<embed ID=\"focus_flash\" src=\"/include/playswf.swf\" wmode=\"opaque\" FlashVars=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\" menu=\"false\" bgcolor=\"#C5C5C5\" quality=\"high\" width=\"'+ focus_width +'\" height=\"'+ swf_height +'\" allowScriptAccess=\"sameDomain\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />');\n\t\tdocument.write('</object>'); \n";
            str_dt += "//-->";
        }
        //动画块====================================================================================================
        string str_dh;
        str_dh = "";
        // Flash block: picurl is a single .swf path, emitted unquoted both as the movie param and
        // as the embed src; the switch later wraps the whole fragment in one document.write call.
        if (adtype == 2)
        {
            str_dh += "<object classid='clsid:D27CDB6E-AE6D-11cf-96B8-444553540000' codebase='http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0' width=" + width + " height=" + height + ">";
            str_dh += "<param name='movie' value=../" + picurl + " />";
            str_dh += "<param name='quality' value='high' />";
            str_dh += "<embed src=../" + picurl + " quality='high' pluginspage='http://www.macromedia.com/go/getflashplayer' type='application/x-shockwave-flash' width=" + width + " height=" + height + "></embed>";
            str_dh += "</object>";
        }
        //漂 浮 图====================================================================================================
        string str_pf;
        str_pf = "";
        // Floating image: emits a div holding the linked image, followed by a script that moves
        // the div around the visible body area.
        if (adtype == 5)
        {
            str_pf += "document.write(\"<div id='img' style='position:absolute;'>\");";
            str_pf += "document.write(\"<a href='" + adurl + "' target='_blank'><img src=../" + picurl + " onClick='pause_resume();' width=" + width + " height=" + height + "></a></div>\");\n";
            str_pf += "<!-- Begin \n";
            str_pf += "var xPos = 20;\n";
            // The image starts at the bottom of the client area, 20px from the left; with yon and
            // xon at 0 it first moves up and to the left.
            str_pf += "var yPos = document.body.clientHeight;\n";
            // Each tick moves the image one pixel on each axis, and a tick runs every 30 ms.
            str_pf += "var step = 1;\n";
            str_pf += "var delay = 30;\n ";
            str_pf += "var height = 0;\n";
            str_pf += "var Hoffset = 0;\n";
            str_pf += "var Woffset = 0;\n";
            str_pf += "var yon = 0;\n";
            str_pf += "var xon = 0;\n";
            str_pf += "var pause = true;\n";
            str_pf += "var interval;\n";
            str_pf += "img.style.top = yPos;\n";
            str_pf += "function changePos() {\n";
            str_pf += "width = document.body.clientWidth;\n";
            str_pf += "height = document.body.clientHeight;\n";
            str_pf += "Hoffset = img.offsetHeight;\n";
            str_pf += "Woffset = img.offsetWidth;\n";
            str_pf += "img.style.left = xPos + document.body.scrollLeft;\n";
            str_pf += "img.style.top = yPos + document.body.scrollTop;\n";
            str_pf += "if (yon) {\n";
            str_pf += "yPos = yPos + step;\n";
            str_pf += "}\n";
            str_pf += "else {\n";
            str_pf += "yPos = yPos - step;\n";
            str_pf += "}\n";
            // These edge checks reverse direction: below 0 the position is clamped to 0 and the
            // image heads down; at the body height minus the image's own height it is clamped and
            // heads up. The x axis below works the same way with widths.
            str_pf += "if (yPos < 0) {\n";
            str_pf += "yon = 1;\n";
            str_pf += "yPos = 0;\n";
            str_pf += "}\n";
            str_pf += "if (yPos >= (height - Hoffset)) {\n";
            str_pf += "yon = 0;\n";
            str_pf += "yPos = (height - Hoffset);\n";
            str_pf += "}\n";
            str_pf += "if (xon) {\n";
            str_pf += "xPos = xPos + step;\n";
            str_pf += "}\n";
            str_pf += "else {\n";
            str_pf += "xPos = xPos - step;\n";
            str_pf += "}\n";
            str_pf += "if (xPos < 0) {\n";
            str_pf += "xon = 1;\n";
            str_pf += "xPos = 0;\n";
            str_pf += "}\n";
            str_pf += "if (xPos >= (width - Woffset)) {\n";
            str_pf += "xon = 0;\n";
            str_pf += "xPos = (width - Woffset);\n";
            str_pf += "}\n";
            str_pf += "}\n";
            // start() arms the 30 ms timer; pause_resume(), bound to the image's onClick,
            // alternately clears the timer and re-arms it, flipping the pause flag each time.
            str_pf += "function start() {\n";
            str_pf += "img.visibility = 'visible';\n";
            str_pf += "interval = setInterval('changePos()', delay);\n";
            str_pf += "}\n";
            str_pf += "function pause_resume() {\n";
            str_pf += "if(pause) {\n";
            str_pf += "clearInterval(interval);\n";
            str_pf += "pause = false;\n";
            str_pf += "}\n";
            str_pf += "else {\n";
            str_pf += "interval = setInterval('changePos()',delay);\n";
            str_pf += "pause = true;\n";
            str_pf += "}\n";
            str_pf += "}\n";
            str_pf += "start();\n";
            str_pf += "//  End -->\n";
        }

        //对联======================================================================================================
        string str_dl;
        str_dl = "";
        // Couplet: the picture list is split between a left and a right floating column of 70×70
        // images.
        if (adtype == 4)
        {
            if (picurl != null)
            {
                string last = picurl;
                // Only one trailing '|' is removed before the list is passed to ret_Power, whose
                // returned array supplies the image paths.
                if (last.EndsWith("|"))
                {
                    last = picurl.Substring(0, picurl.Length - 1);
                }
                string[] img_path = null;
                img_path = DrabeTra.DrabeTra_fc.ret_Power(last);
                int all_n = img_path.Length;
                int left_n = 0;
                int right_n = 0;
                // The left column gets half of the images, rounded up for an odd count: 4 gives 2,
                // 5 gives 3, 1 gives 1 and 0 gives 0.
                if (all_n % 2 == 0)//总数为偶数
                {
                    if (all_n >= 2)
                    {
                        left_n = all_n / 2;
                        right_n = all_n / 2;
                    }
                    else
                    {
                        left_n = all_n;
                    }
                }
                else
                {
                    if (all_n >= 2)
                    {
                        left_n = all_n / 2 + 1;
                        right_n = all_n / 2 - 1;
                    }
                    else
                    {
                        left_n = all_n;
                    }
                }
                str_dl += "      //常数定义  \n ";
                str_dl += "self.onError=null;  \n";
                str_dl += " currentX   =   currentY   =   0;  \n";
                str_dl += "whichIt   =   null;  \n";
                str_dl += " lastScrollX   =   0;   //最后离左边距离的负值  \n";
                str_dl += " lastScrollY   =0;     //最后离顶部的高度的负值  \n";
                str_dl += "//----------------------start   fun秒执行一次 \n";
                // heartBeat eases both columns toward the scroll position. Each call moves them by
                // a tenth of the remaining distance, rounded away from zero so at least one pixel
                // moves until they catch up; a 100px scroll moves them 10, then 9, and so on.
                str_dl += "function   heartBeat(id1,id2)   {          \n";
                str_dl += "diffY   =   document.body.scrollTop; \n";
                str_dl += " diffX   =   document.body.scrollLeft; \n";
                str_dl += " if(diffY   !=   lastScrollY)   {       \n";
                str_dl += "percent   =   .1   *   (diffY   -   lastScrollY);  \n";
                str_dl += "if(percent   >   0)   percent   =   Math.ceil(percent);   \n";
                str_dl += " else   percent   =   Math.floor(percent);   \n";
                str_dl += " id1.style.pixelTop   +=   percent; \n";
                str_dl += "id2.style.pixelTop   +=   percent; \n";
                str_dl += "lastScrollY   =   lastScrollY   +   percent;  \n";
                str_dl += " }     ";
                str_dl += "if(diffX   !=   lastScrollX)   {     \n";
                str_dl += " percent   =   .1   *   (diffX   -   lastScrollX); \n";
                str_dl += "if(percent   >   0)   percent   =   Math.ceil(percent);  \n";
                str_dl += " else   percent   =   Math.floor(percent); \n";
                str_dl += "id1.style.pixelTop   +=   percent;   \n";
                str_dl += " id2.style.pixelTop   +=   percent; \n";
                str_dl += " lastScrollX   =   lastScrollX   +   percent;    \n";
                str_dl += "  } \n";
                str_dl += " } \n";
                str_dl += "//-----------------------end   fun   \n";
                str_dl += "scr=screen.width \n";//获取当前分辨率
                // Column offsets depend on the screen width: wider than 800 puts the left column
                // at 6px, otherwise 145px; wider than 840 puts the right column at 920px,
                // otherwise 580px.
                str_dl += "left_1=(scr>800)?6:145   \n";//判断对联离两边的距离
                str_dl += "right_1=(scr>840)?920:580  \n";
                str_dl += "document.write(\"<DIV   id=f1   style='left:   \"+left_1+\"px;   top:   215px;   POSITION:   absolute;'>";
                str_dl += "<table>";
                for (int i = 0; i < left_n; i++)
                {
                    str_dl += "<tr><td>";
                    str_dl += "<img src=../" + img_path[i] + " border=0 width='70' height='70'>";
                    str_dl += "</td></tr>";
                }
                str_dl += "</table></div>\") \n";
                str_dl += "document.write(\"<DIV   id=f2   style='left:   \"+right_1+\"px;   top:   215px;   POSITION:   absolute;'>";
                str_dl += "<table>";
                // The right column takes every image from index left_n to the end, so 5 images put
                // indices 3 and 4 on the right, and a single image leaves the right column empty.
                for (int i = left_n; i < all_n; i++)
                {
                    str_dl += "<tr><td>";
                    str_dl += "<img src=../" + img_path[i] + " border=0 width='70' height='70'>";
                    str_dl += "</td></tr>";
                }
                str_dl += "</table></div>\") \n";
                // heartBeat is polled every 50 ms and is given the two divs by their ids, f1 and
                // f2.
                str_dl += "action = window.setInterval(\"heartBeat(f1,f2)\", 50);  \n";
            }
        }

        // Only the string for the chosen type is written; types 2–5 were built above, while type 1
        // is assembled here as a single document.write of an image link with the caption as alt
        // text.
        switch (adtype)
        {
            case 1:
                mySw.WriteLine("document.write(\"<a href='" + adurl + "' target='_blank'><img border=0 src=../" + picurl + " width='" + width + "' height='" + height + "' alt='" + exp + "'></a>\");");
                break;
            case 2:
                mySw.Write("document.write(\"" + str_dh + "\");");
                break;
            case 3:
                mySw.Write(str_dt);
                break;
            case 4:
                mySw.Write(str_dl);
                break;
            case 5:
                mySw.Write(str_pf);
                break;
        }
        // Flush and Close run even when nothing was written, which leaves the file created or
        // emptied.
        mySw.Flush();
        mySw.Close();
    }
    #endregion
}
