using System;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using DrabeTra;

/// <summary>
/// 图片上传：按新文件名保存到网站下的 _dirUrl 文件夹，_NewFileName 返回供页面使用的相对地址（_weburl + 新文件名）。
/// 类型不在 _PicType 之内或大于 FileLength（KB）时提示并结束请求。
/// </summary>
public class UploadFilePic
{
	public string _dirUrl = "";		//保存文件夹（相对网站根，如 \YX_UpFile\Small\）
	public string _weburl = "";		//网页上用的文件夹地址（如 YX_UpFile/Small/）
	public string _PicType = "jpeg|jpg|bmp|gif";	//允许的扩展名，| 分隔
	public int FileLength = 500;	//最大文件大小（KB）
	public string _NewFileName = "";	//上传后的地址

	private static readonly Random Rand = new Random();

	public void UploadPic(FileUpload file)
	{
		string ext = Path.GetExtension(file.FileName ?? "").TrimStart('.').ToLowerInvariant();
		bool allowed = false;
		foreach (string t in (_PicType ?? "").ToLowerInvariant().Split('|'))
		{
			if (t.Trim() != "" && t.Trim() == ext)
			{
				allowed = true;
			}
		}
		if (!allowed)
		{
			DrabeTra_fc.Show_Msg("只能上传 " + (_PicType ?? "").Replace("|", "、") + " 格式的图片！");
			return;
		}
		if (file.PostedFile == null || file.PostedFile.ContentLength > FileLength * 1024)
		{
			DrabeTra_fc.Show_Msg("图片大小不能超过 " + FileLength + "K！");
			return;
		}

		string relative = (_dirUrl ?? "").Replace('\\', '/').Trim('/');
		string dir = Path.Combine(HttpContext.Current.Server.MapPath("~/"), relative.Replace('/', Path.DirectorySeparatorChar));
		Directory.CreateDirectory(dir);

		string name;
		lock (Rand)
		{
			name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + Rand.Next(1000, 10000) + "." + ext;
		}
		file.SaveAs(Path.Combine(dir, name));
		_NewFileName = _weburl + name;
	}
}
