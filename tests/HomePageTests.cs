using System;
using Xunit;

// The home page (Default.aspx): drawn from the "default" template, its poll vote and its logout.
[Collection("site")]
public class HomePageTests
{
    [Fact]
    public void HomePageShowsTheSiteTitleAProductAndAPollOptionFromTheDatabase()
    {
        Sql.Exec("insert into yx_product (yx_productname, yx_proprice, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_userid, yx_class) values ('首页测试商品', 12.5, 1, 0, @p0, 30, 0, 0)", DateTime.Now);
        Sql.Exec("insert into yx_inves (yx_invesname, yx_oknum) values ('首页测试选项', 0)");
        var html = new Browser().Get("Default.aspx");
        Assert.Contains("<title>网上商城</title>", html);
        Assert.Contains("首页测试商品", html);
        Assert.Contains("首页测试选项", html);
    }

    [Fact]
    public void AVoteFromTheHomePageIsCounted()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_inves (yx_invesname, yx_oknum) values ('投票选项', 4) returning yx_id"));
        var b = new Browser();
        b.Get("Default.aspx");
        b.Get("Default.aspx?inves_radio=" + id);
        Assert.Contains("感谢你的投票反馈", b.Html);
        Assert.Equal(5, Convert.ToInt32(Sql.Scalar("select yx_oknum from yx_inves where yx_id=@p0", id)));
    }

    [Fact]
    public void LogoutExpiresTheMemberCookie()
    {
        var b = AdminLogin.Member(new Browser(), Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user) values ('logout_member') returning yx_userid")), "logout_member");
        b.Get("Default.aspx?Flag=LoginOut");
        Assert.DoesNotContain(b.Cookies.GetCookies(new Uri(SiteFixture.Url)), c => c.Name == "CHP_UserLogin" && !c.Expired);
    }
}
