using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The back office's login, frames and shared controls (admin/index, Default, YX_AdminTop, Logout,
// YX_Setstat, Yx_Reply).
[Collection("site")]
public class AdminShellTests
{
    [Fact]
    public void TheLoginRefusesAWrongPictureCode()
    {
        var b = new Browser();
        b.Get("admin/Image.aspx");
        b.Get("admin/index.aspx");
        b.Post(new Dictionary<string, string> { ["username"] = "admin", ["password"] = "admin888", ["code1"] = "wrong" });
        Assert.Contains("验证码不正确", b.Html);
        Assert.DoesNotContain(b.Cookies.GetCookies(new Uri(SiteFixture.Url)), c => c.Name == "adminlogin");
    }

    [Fact]
    public void TheMenuOfALoggedInAdminListsTheChannels()
    {
        var tid = Sql.Scalar("select yx_id from yx_template where yx_template_selectedflag=1 order by yx_id limit 1");
        var id = Sql.Scalar("insert into yx_channel (yx_channelname, yx_templatetype) values ('菜单测试频道', @p0) returning yx_id", tid);
        var html = AdminLogin.As().Get("admin/Default.aspx");
        Assert.Contains("菜单测试频道管理", html);
        Assert.Contains("channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + id, html);
    }

    // Every page of web/admin/ but the login (index.aspx), its picture and Logout carries YX_CheckLogin,
    // which sends a browser without the admin cookie to the login before the page's own Load acts.
    [Fact]
    public void EveryBackOfficePageSendsAVisitorWithoutTheCookieToTheLogin()
    {
        var admin = Path.Combine(SiteFixture.Root, "web", "admin");
        var pages = Directory.GetFiles(admin, "*.aspx", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(admin, f).Replace('\\', '/'))
            .Where(p => p != "index.aspx" && p != "Image.aspx" && p != "Logout.aspx").ToList();
        Assert.True(pages.Count > 70);
        foreach (var page in pages)
        {
            var html = new Browser().Get("admin/" + page);
            Assert.True(html.Contains("登录超时") && html.Contains("/admin/index.aspx"), page);
        }
        var product = Sql.Scalar("insert into yx_product (yx_productname, yx_kcnum) values ('未登录删除', 3) returning yx_id");
        new Browser().Get("admin/YX_Product/Edit_Num.aspx?YX_FS=Del&YX_MID=" + product);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", product));
        Assert.Contains("退出登录", AdminLogin.As().Get("admin/YX_AdminTop.aspx"));
    }

    [Fact]
    public void LogoutExpiresTheAdminCookie()
    {
        var b = AdminLogin.As();
        b.Get("admin/Logout.aspx");
        Assert.EndsWith("/admin/index.aspx", b.Address.AbsolutePath);
        Assert.DoesNotContain(b.Cookies.GetCookies(new Uri(SiteFixture.Url)), c => c.Name == "adminlogin" && !c.Expired);
    }

    [Fact]
    public void FreezingAnAdministratorIsStoredButTheSuperAdminCannotBeFrozen()
    {
        var id = Sql.Scalar("insert into yx_manage (yx_adminuser, yx_pwd, yx_diction, yx_stat, yx_num) values ('冻结测试', 'x', '1|1|1|1|1|1|1|1|1', 0, 0) returning yx_id");
        var b = AdminLogin.As();
        b.Get("admin/YX_Setstat.aspx?YX_MID=" + id + "&YX_Stat=0");
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_stat from yx_manage where yx_id=@p0", id)));
        b.Get("admin/YX_Setstat.aspx?YX_MID=1&YX_Stat=0");
        Assert.Contains("超级管理员不能冻结", b.Html);
        Assert.Equal(0, Convert.ToInt32(Sql.Scalar("select yx_stat from yx_manage where yx_id=1")));
    }

    [Fact]
    public void AReplyToAReviewIsSaved()
    {
        var id = Sql.Scalar("insert into yx_pinglun (yx_username, yx_content, yx_proname, yx_reply) values ('评论人', '回复测试评论', '回复测试商品', '') returning yx_id").ToString();
        var b = AdminLogin.As();
        b.Get("admin/Yx_Reply.aspx?id=" + id + "&b=9");
        Assert.Contains("回复测试评论", b.Html);
        b.Post(new Dictionary<string, string> { ["id"] = id, ["replycontent"] = "谢谢惠顾" }, "reply");
        Assert.Contains("回复成功", b.Html);
        Assert.Equal("谢谢惠顾", Sql.Scalar("select yx_reply from yx_pinglun where yx_id=@p0", int.Parse(id)));
    }
}
