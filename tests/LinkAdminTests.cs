/*
 * Tests the friend-link, poll and complaint pages under admin/Link with a logged-in Browser, and
 * checks the stored rows through Sql. The link fact chains two pages: the logo upload frame
 * returns a path, and the add form then posts that path as imgUrl before a query-string action
 * approves the link. The poll fact counts a vote cast from the home page. The complaint facts seed
 * yx_ts rows on top of a member and a product from UserAndProduct.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Back office admin/Link/: friend links with an uploaded logo (YX_Link, YX_Upfile), the site poll (Inves),
// product complaints and user reports (tsmng).
[Collection("site")]
public class LinkAdminTests
{
    /// <summary>
    /// These are the upload bytes for this class. The refusal fact shows that a .txt name is turned
    /// away even though these same bytes pass under a .gif name.
    /// </summary>
    static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAAAAACwAAAAAAQABAAACAUwAOw==");

    [Fact]
    public void ALinkWithAnUploadedLogoIsAddedApprovedAndListed()
    {
        var b = AdminLogin.As();
        b.Get("admin/Link/YX_Upfile.aspx");
        b.Post(new(), "Button1", files: new() { ["FileUpload1"] = ("site.logo.gif", Gif) });
        // Although the sent name contains two dots, the saved logo must be a digits-only name
        // ending in .gif under YX_UpFile/LinkPic.
        var logo = Regex.Match(b.Html, "imgUrl.value='(YX_UpFile/LinkPic/[0-9]+\\.gif)'").Groups[1].Value;
        Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", logo)), b.Html);

        var name = "友情链接" + Guid.NewGuid().ToString("N")[..8];
        b.Get("admin/Link/YX_Link.aspx?YX_FS=Add");
        b.Post(new() { ["YX_fcname"] = name, ["YX_fcurl"] = "http://example.com/", ["imgUrl"] = logo }, "Button1");
        // A new link must be stored with yx_type 1, yx_ver 0 and the posted logo path, and all
        // four are matched in one query.
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_link where yx_webname=@p0 and yx_type=1 and yx_ver=0 and yx_logo=@p1", name, logo));

        // YX_FS=SJ must raise yx_ver to 1, and the page it returns lists the link's name and logo.
        b.Get("admin/Link/YX_Link.aspx?YX_FS=SJ&YX_MID=" + id);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_ver from yx_link where yx_id=@p0", id)));
        Assert.Contains(name, b.Html);
        Assert.Contains(logo, b.Html);
    }

    [Fact]
    public void AnUploadThatIsNoImageIsRefused()
    {
        var b = AdminLogin.As();
        b.Get("admin/Link/YX_Upfile.aspx");
        b.Post(new(), "Button1", files: new() { ["FileUpload1"] = ("logo.txt", Gif) });
        Assert.Contains("图片只支持", b.Html);
        Assert.DoesNotContain("imgUrl.value", b.Html);
    }

    [Fact]
    public void APollOptionAddedInTheBackOfficeCountsAHomePageVote()
    {
        var name = "调查选项" + Guid.NewGuid().ToString("N")[..8];
        var b = AdminLogin.As();
        b.Get("admin/Link/Inves.aspx?YX_FS=Add");
        b.Post(new() { ["YX_fcname"] = name }, "Button1");
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_inves where yx_invesname=@p0", name));

        // The vote comes from a separate anonymous Browser on the home page, while b stays the
        // admin session; one vote takes the count from 0 to 1.
        new Browser().Get("Default.aspx?inves_radio=" + id);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_oknum from yx_inves where yx_id=@p0", id)));
        b.Get("admin/Link/Inves.aspx");
        // With all whitespace removed, the row must read: the name, the count 1, then a
        // percentage. The percentage is matched loosely as digits, dots, E and minus signs.
        Assert.Matches(name + "</td><td>1</td><td>[0-9.E-]+%</td>", Regex.Replace(b.Html, "\\s+", ""));
    }

    static (int user, int product) UserAndProduct(string tag)
    {
        // The member row holds only a name, and the product belongs to user 0.
        var user = Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user) values (@p0) returning yx_userid", "投诉人" + tag));
        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid) values (@p0, 0) returning yx_id", "被投诉商品" + tag));
        return (user, product);
    }

    [Fact]
    public void AComplaintIsListedAndSettled()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (user, product) = UserAndProduct(tag);
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_ts (yx_userid, yx_proid, yx_tscontent) values (@p0, @p1, @p2) returning yx_id", user, product, "投诉内容" + tag));
        var b = AdminLogin.As();
        b.Get("admin/Link/tsmng.aspx");
        Assert.Contains("被投诉商品" + tag, b.Html);
        // Ticking the complaint and choosing option 0 settles it. The stored state and result,
        // joined with a space, must read 1 成功.
        b.Post(new() { ["YX_CH"] = id.ToString(), ["DropDownList1"] = "0" }, "Button2");
        Assert.Equal("1 成功", Sql.Scalar("select yx_tszt || ' ' || yx_tsjg from yx_ts where yx_id=@p0", id));
    }

    [Fact]
    public void AUserReportIsListedOnceAndSettlingWithNothingTickedChangesNothing()
    {
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (user, _) = UserAndProduct(tag);
        // A report has yx_proid 0 and a yx_tsuserid, here the member himself. The jb list must
        // show its content exactly once.
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_ts (yx_userid, yx_proid, yx_tsuserid, yx_tscontent) values (@p0, 0, @p0, @p1) returning yx_id", user, "举报内容" + tag));
        var b = AdminLogin.As();
        b.Get("admin/Link/tsmng.aspx?type=jb");
        Assert.Single(Regex.Matches(b.Html, "举报内容" + tag));
        // Posting with nothing in YX_CH must still answer 200 and leave yx_tszt at 0.
        b.Post(new() { ["DropDownList1"] = "0" }, "Button2");
        Assert.Equal(200, (int)b.Response.StatusCode);
        Assert.Equal(0, Convert.ToInt32(Sql.Scalar("select yx_tszt from yx_ts where yx_id=@p0", id)));
    }
}
