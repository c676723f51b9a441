/*
 * Checks every back-office picture upload frame. It posts the same bytes as FileUpload1, then
 * reads from the returned script the path written into the parent form's field. The saved file
 * must sit in that frame's folder under a numeric .jpg name and hold exactly the bytes sent; the
 * test deletes it afterwards. A second fact sends the same bytes under a .txt name and expects the
 * type message instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The back office's picture upload frames: each saves into its own folder and hands the address
// to its parent page's field.
[Collection("site")]
public class AdminUploadTests
{
    /// <summary>
    /// The field is public so that other test classes reuse these bytes as upload content. The
    /// refusal fact below sends these same bytes and is refused only because of its .txt name.
    /// </summary>
    public static readonly byte[] Gif = { 71, 73, 70, 56, 57, 97, 1, 0, 1, 0, 128, 0, 0, 255, 255, 255, 0, 0, 0, 33, 249, 4, 1, 0, 0, 0, 0, 44, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 68, 1, 0, 59 };

    [Theory]
    [InlineData("admin/YX_Product/YX_Upfile.aspx", "imgUrl", "YX_UpFile/Small/")]
    [InlineData("admin/YX_Product/YX_UpFile2.aspx", "imgUrl2", "YX_UpFile/Big/")]
    [InlineData("admin/YX_Shop/YX_Upfile.aspx", "imgUrl", "YX_Image/ShopTemplate/")]
    [InlineData("admin/Ad/YX_Upfile.aspx", "imgUrl", "YX_Image/Ad/")]
    [InlineData("admin/Ad/YX_UpFile2.aspx", "T1", "YX_UpFile/Big/")]
    [InlineData("admin/Ad/YX_Upfile3.aspx", "imgUrlx", "YX_UpFile/Big/")]
    [InlineData("admin/Ad/YX_Upfile4.aspx", "imgUrlx2", "YX_UpFile/Big/")]
    [InlineData("admin/Ad/YX_Upfile5.aspx", "TextBox26", "YX_UpFile/Big/")]
    [InlineData("admin/Ad/YX_UpFile6.aspx", "TextBox33", "YX_UpFile/Big/")]
    public void AnUploadLandsInItsOwnFolderAndFillsItsField(string page, string field, string folder)
    {
        var b = AdminLogin.As();
        b.Get(page);
        b.Post(new Dictionary<string, string>(), "Button1", files: new Dictionary<string, (string, byte[])> { ["FileUpload1"] = ("photo.jpg", Gif) });
        // The pattern accepts either = or += before the path, and a file name of digits plus .jpg
        // inside the expected folder, such as YX_UpFile/Big/123.jpg.
        var m = Regex.Match(b.Html, "parent\\.document\\.form1\\." + field + "\\.value\\+?='(" + folder + "[0-9]+\\.jpg)");
        // If no path is found, the page HTML becomes the failure message.
        Assert.True(m.Success, b.Html);
        var file = Path.Combine(SiteFixture.Root, "web", m.Groups[1].Value);
        // The file must hold exactly the bytes that were sent.
        Assert.Equal(Gif, File.ReadAllBytes(file));
        File.Delete(file);
    }

    [Fact]
    public void AFileThatIsNotAPictureIsRefused()
    {
        var b = AdminLogin.As();
        b.Get("admin/Ad/YX_Upfile3.aspx");
        b.Post(new Dictionary<string, string>(), "Button1", files: new Dictionary<string, (string, byte[])> { ["FileUpload1"] = ("notes.txt", Gif) });
        Assert.Contains("图片只支持", b.Html);
        Assert.DoesNotContain("imgUrlx.value", b.Html);
    }
}
