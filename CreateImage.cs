using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

/// <summary>
/// 后台登录验证码图片：生成随机验证码存入 Session["CheckCode"]，并输出 GIF 图片
/// </summary>
public class CreateImage
{
    public static void DrawImage()
    {
        HttpContext context = HttpContext.Current;
        Random rnd = new Random();
        string code = rnd.Next(1000, 10000).ToString();
        context.Session["CheckCode"] = code;
        using (Bitmap image = new Bitmap(60, 22))
        using (Graphics g = Graphics.FromImage(image))
        using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
        using (MemoryStream ms = new MemoryStream())
        {
            g.Clear(Color.White);
            for (int i = 0; i < 20; i++)
                g.DrawLine(Pens.Silver, rnd.Next(60), rnd.Next(22), rnd.Next(60), rnd.Next(22));
            g.DrawString(code, font, Brushes.DarkBlue, 6, 2);
            g.DrawRectangle(Pens.Gray, 0, 0, 59, 21);
            image.Save(ms, ImageFormat.Gif);
            context.Response.ClearContent();
            context.Response.ContentType = "image/gif";
            context.Response.BinaryWrite(ms.ToArray());
        }
    }
}
