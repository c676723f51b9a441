/*
 * Drives the `admin/WebInfo` pages as an admin and checks their effects in the database, on the
 * public `Help.aspx` page and in files under `web/App_Data`. Announcements and help articles share
 * `yx_webhelp` and differ by `yx_typeid`, 2 for announcements and 1 for help articles. Both are
 * checked as they appear on the help page. Backup writes a file named from the form, and restore
 * reads it back by the same name. The last test checks that a name reaching outside the folder
 * yields neither a success message nor a file.
 */
using System;
using System.IO;
using Xunit;

// Back office admin/WebInfo/: announcements (Announce) and help articles (YX_WebHelp) as the storefront's help
// page shows them, guest-book replies (YX_UserAnnounce), disk use (YX_FileInfo), database backup and restore.
[Collection("site")]
public class WebInfoAdminTests
{
    /// <summary>
    /// Eight hex characters from a new Guid make titles and file names unique per run.
    /// </summary>
    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public void AnAnnouncementAndAHelpArticleAddedInTheBackOfficeShowOnTheHelpPage()
    {
        var b = AdminLogin.As();
        var notice = "公告" + Tag();
        b.Get("admin/WebInfo/Announce.aspx?YX_FS=Add");
        b.Post(new() { ["YX_fcname"] = notice, ["content1"] = "<p>公告内容</p>" }, "Button1");
        // An announcement is saved with type 2, shown, and with "admin" as the writer. A help
        // article is saved with type 1.
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_webhelp where yx_titlehelp=@p0 and yx_typeid=2 and yx_disply=1 and yx_write_prson='admin'", notice));
        var help = "帮助" + Tag();
        b.Get("admin/WebInfo/YX_WebHelp.aspx?YX_FS=Add");
        b.Post(new() { ["YX_fcname"] = help, ["content1"] = "<p>帮助内容</p>" }, "Button1");
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_webhelp where yx_titlehelp=@p0 and yx_typeid=1", help));

        var page = new Browser().Get("Help.aspx");
        // The help page writes the title in an h3 and the content as raw HTML in a div.
        Assert.Contains("<h3>" + notice + "</h3><div><p>公告内容</p></div>", page);
        Assert.Contains("<h3>" + help + "</h3><div><p>帮助内容</p></div>", page);
    }

    [Fact]
    public void AnEditedAnnouncementShowsItsNewTitleAndAHiddenOneLeavesTheHelpPage()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_webhelp (yx_typeid, yx_disply, yx_titlehelp, yx_titlecontent) values (2, 1, '旧公告', '内容') returning yx_id"));
        var b = AdminLogin.As();
        b.Get("admin/WebInfo/Announce.aspx?YX_FS=Edit&YX_MID=" + id);
        var title = "新公告" + Tag();
        // `Button3` saves the edited title, and the edit page then shows it.
        b.Post(new() { ["TextBox1"] = title }, "Button3");
        Assert.Contains(title, b.Html);
        Assert.Contains(title, new Browser().Get("Help.aspx"));
        // Hiding needs only the `YX_FS=YC` query, with no postback, and removes the title from the
        // help page.
        b.Get("admin/WebInfo/Announce.aspx?YX_FS=YC&YX_MID=" + id);
        Assert.DoesNotContain(title, new Browser().Get("Help.aspx"));
    }

    [Fact]
    public void AGuestBookMessageIsAnsweredInTheAdminsName()
    {
        // The message is seeded as unanswered (`yx_lyhf` 0) and not shown (`yx_lyxs` 0).
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_ly (yx_lytime, yx_lyhf, yx_lyxs) values (@p0, 0, 0) returning yx_id", DateTime.Now));
        var b = AdminLogin.As();
        // The list page links to the reply page for this message, and the closing quote makes the
        // id match exactly.
        Assert.Contains("?YX_LY=HF&YX_MID=" + id + "\"", b.Get("admin/WebInfo/YX_UserAnnounce.aspx?YX_FS=1"));
        b.Get("admin/WebInfo/YX_UserAnnounce.aspx?YX_LY=HF&YX_MID=" + id);
        var reply = "回复" + Tag();
        b.Post(new() { ["TextBox2"] = reply }, "Button3");
        // After the reply, the message carries "admin" as the replier and is marked both answered
        // and shown.
        Assert.Equal("admin 1 1", Sql.Scalar("select yx_hfproson || ' ' || yx_lyhf || ' ' || yx_lyxs from yx_ly where yx_id=@p0 and yx_hfcontent=@p1", id, reply));
    }

    [Fact]
    public void TheDiskUsePageShowsTheSizeOfTheDatabaseFolder()
    {
        var file = Path.Combine(SiteFixture.Root, "web", "App_Data", "size-" + Tag());
        // 1,500,000 zero bytes are added to the database folder. `finally` removes the file even
        // if the page check fails.
        File.WriteAllBytes(file, new byte[1500000]);
        try { Assert.Contains("1.5M", AdminLogin.As().Get("admin/WebInfo/YX_FileInfo.aspx")); }
        finally { File.Delete(file); }
    }

    [Fact]
    public void ARestoredBackupBringsBackTheRowAsItWas()
    {
        var name = "备份" + Tag();
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_inves (yx_invesname, yx_oknum) values (@p0, 3) returning yx_id", name));
        var b = AdminLogin.As();
        b.Get("admin/WebInfo/YX_BackDatabase.aspx");
        // The name typed in `TextBox3` becomes the backup file's name inside `App_Data`.
        b.Post(new() { ["TextBox3"] = name }, "Button1");
        Assert.Contains("备份成功", b.Html);
        Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", "App_Data", name)));

        // The row is changed after the backup, so only a real restore can bring `yx_oknum` back
        // from 99 to 3.
        Sql.Exec("update yx_inves set yx_oknum=99 where yx_id=@p0", id);
        b.Get("admin/WebInfo/YX_BackDatabase.aspx?YX_FS=HF");
        b.Post(new() { ["TextBox5"] = name }, "Button2");
        Assert.Contains("恢复成功", b.Html);
        Assert.Equal(3, Convert.ToInt32(Sql.Scalar("select yx_oknum from yx_inves where yx_id=@p0", id)));
        File.Delete(Path.Combine(SiteFixture.Root, "web", "App_Data", name));
    }

    [Fact]
    public void ABackupNameOutsideAppDataWritesNothing()
    {
        var name = "outside-" + Tag();
        var b = AdminLogin.As();
        b.Get("admin/WebInfo/YX_BackDatabase.aspx");
        // The "../" prefix would put the file in `web` itself, so the test checks that there is no
        // success message and no file there.
        b.Post(new() { ["TextBox3"] = "../" + name }, "Button1");
        Assert.DoesNotContain("备份成功", b.Html);
        Assert.False(File.Exists(Path.Combine(SiteFixture.Root, "web", name)));
    }
}
