using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Back office, admin/Ad: ads (YX_AdminAd) and their script files (YX_CreateJS).
[Collection("site")]
public class AdminAdTests
{
    static readonly string Tag = (DateTime.Now.Ticks % 1000000).ToString();
    static string Web(string path) => Path.Combine(SiteFixture.Root, "web", path);

    [Fact]
    public void AdminAddsAnImageAdWithAnUploadedPictureWritesItsScriptAndDeletesBoth()
    {
        var b = AdminLogin.As();
        b.Get("admin/Ad/YX_UpFile2.aspx");
        b.Post(new Dictionary<string, string>(), "Button1", files: new Dictionary<string, (string, byte[])> { ["FileUpload1"] = ("ad.gif", AdminUploadTests.Gif) });
        var pic = Regex.Match(b.Html, "form1\\.T1\\.value='([^']+)'").Groups[1].Value;

        b.Get("admin/Ad/YX_AdminAd.aspx?YX_FS=Add");
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "广告" + Tag, ["TextBox5"] = "http://example.com/", ["T1"] = pic, ["TextBox9"] = "200", ["TextBox10"] = "60", ["TextBox12"] = "广告说明", ["TextBox11"] = "广告备注" }, "Button1");
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_ad where yx_adname=@p0", "广告" + Tag));
        Assert.Equal(pic, Sql.Scalar("select yx_adaddr from yx_ad where yx_id=@p0", id));
        Assert.Equal("广告说明", Sql.Scalar("select yx_adexp from yx_ad where yx_id=@p0", id));
        Assert.Equal("广告备注", Sql.Scalar("select yx_adbz from yx_ad where yx_id=@p0", id));

        b.Get("admin/Ad/YX_CreateJS.aspx");
        Assert.Contains("生成成功", b.Html);
        var js = Web("Include/Ad/广告" + Tag + ".JS");
        Assert.Contains("src=../" + pic + " width='200' height='60'", File.ReadAllText(js));

        b.Get("admin/Ad/YX_AdminAd.aspx");
        b.Post(new Dictionary<string, string> { ["YX_CH"] = id.ToString() }, "Button2");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_ad where yx_id=@p0", id));
        Assert.False(File.Exists(js));
        File.Delete(Web(pic));
    }

    [Fact]
    public void AdminEditsAnAd()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_ad (yx_adtype, yx_adname, yx_adaddr, yx_adwidth, yx_adheight) values (1, @p0, 'YX_Image/Ad/x.gif', 100, 50) returning yx_id", "旧广告" + Tag));
        var b = AdminLogin.As();
        b.Get("admin/Ad/YX_AdminAd.aspx?YX_FS=Edit&YX_MID=" + id);
        Assert.Contains("旧广告" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "新广告" + Tag, ["imgUrl"] = "YX_Image/Ad/y.gif", ["TextBox7"] = "新备注" }, "Button3");
        Assert.Equal("新广告" + Tag, Sql.Scalar("select yx_adname from yx_ad where yx_id=@p0", id));
        Assert.Equal("YX_Image/Ad/y.gif", Sql.Scalar("select yx_adaddr from yx_ad where yx_id=@p0", id));
        Assert.Equal("新备注", Sql.Scalar("select yx_adbz from yx_ad where yx_id=@p0", id));
        Sql.Exec("delete from yx_ad where yx_id=@p0", id); // no script file for it from a later YX_CreateJS
    }

    [Fact]
    public void ASlideshowAdsScriptListsEachPictureWholeAndLoadsThePlayer()
    {
        var b = AdminLogin.As();
        // Uploaded pictures end with "|"; typed ones need not.
        foreach (var (name, pictures) in new[] { ("幻灯" + Tag, "YX_UpFile/Big/a.jpg|YX_UpFile/Big/b.jpg|"), ("幻灯二" + Tag, "YX_UpFile/Big/a.jpg|YX_UpFile/Big/b.jpg") })
        {
            b.Get("admin/Ad/YX_AdminAd.aspx?YX_FS=Slide");
            b.Post(new Dictionary<string, string> { ["TextBox13"] = name, ["TextBox14"] = "http://example.com/", ["imgUrlx"] = pictures, ["TextBox15"] = "300", ["TextBox16"] = "200" }, "Button6");
        }
        b.Get("admin/Ad/YX_CreateJS.aspx");
        foreach (var name in new[] { "幻灯" + Tag, "幻灯二" + Tag })
        {
            var js = Web("Include/Ad/" + name + ".JS");
            var text = File.ReadAllText(js);
            Assert.Contains("var pics = '../YX_UpFile/Big/a.jpg|../YX_UpFile/Big/b.jpg';", text);
            Assert.Contains("<embed ID=\"focus_flash\" src=\"/include/playswf.swf\"", text);
            Sql.Exec("delete from yx_ad where yx_adname=@p0", name);
            File.Delete(js);
        }
    }

    [Fact]
    public void ACoupletAdKeepsItsPicturesAndLinkWholeAndItsScriptShowsEachPicture()
    {
        var b = AdminLogin.As();
        b.Get("admin/Ad/YX_AdminAd.aspx?YX_FS=dob");
        b.Post(new Dictionary<string, string> { ["TextBox25"] = "对联" + Tag, ["TextBox26"] = "YX_UpFile/Big/left.jpg|YX_UpFile/Big/right.jpg|", ["TextBox27"] = "http://example.com/" }, "Button10");
        b.Get("admin/Ad/YX_CreateJS.aspx");
        var js = Web("Include/Ad/对联" + Tag + ".JS");
        var text = File.ReadAllText(js);
        Assert.Contains("<img src=../YX_UpFile/Big/left.jpg ", text);
        Assert.Contains("<img src=../YX_UpFile/Big/right.jpg ", text);
        Sql.Exec("delete from yx_ad where yx_adname=@p0", "对联" + Tag);
        File.Delete(js);

        // Typed pictures without a closing "|" and a link longer than 50 characters are stored whole.
        var link = "http://example.com/" + new string('a', 60);
        b.Get("admin/Ad/YX_AdminAd.aspx?YX_FS=dob");
        b.Post(new Dictionary<string, string> { ["TextBox25"] = "对联二" + Tag, ["TextBox26"] = "YX_UpFile/Big/left.jpg|YX_UpFile/Big/right.jpg", ["TextBox27"] = link }, "Button10");
        Assert.Equal("YX_UpFile/Big/left.jpg|YX_UpFile/Big/right.jpg " + link, Sql.Scalar("select yx_adaddr || ' ' || yx_adurl from yx_ad where yx_adname=@p0", "对联二" + Tag));
        Sql.Exec("delete from yx_ad where yx_adname=@p0", "对联二" + Tag);
    }
}
