using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Back office admin/channel/: channels (YX_AdminChannel), their article classes (YX_AddArticleClass, YX_UDClass),
// their page models (YX_Admin_SitModel) and article editing with its static page (YX_EditNews).
[Collection("site")]
public class ChannelAdminTests
{
    static int Channel(string name) => Convert.ToInt32(Sql.Scalar(
        "insert into yx_channel (yx_channelname, yx_channeldir, yx_channelmode, yx_channeltype, yx_channelopen, yx_templatetype) values (@p0, 'news', 1, 1, 1, (select min(yx_id) from yx_template where yx_template_selectedflag=1)) returning yx_id", name));

    static int AddClass(Browser b, int channel, string name)
    {
        b.Get("admin/channel/YX_AddArticleClass.aspx?ChannelID=" + channel);
        b.Post(new() { ["ClassName"] = name, ["Keys_Words"] = "关键字" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        return Convert.ToInt32(Sql.Scalar("select yx_id from yx_article_cmsclass where yx_classname=@p0 and yx_channelclass=@p1 and yx_parentid=0", name, channel));
    }

    static string Tag() => Guid.NewGuid().ToString("N")[..8];

    [Fact]
    public void TheChannelListShowsAChannelWithItsModelTypeAndTemplate()
    {
        var name = "频道" + Tag();
        Channel(name);
        var html = AdminLogin.As().Get("admin/channel/YX_AdminChannel.aspx");
        Assert.Matches(name + "</td><td>news</td><td>文章频道</td><td>内部频道</td><td>开启</td><td>默认模板</td>", html.Replace("\r", "").Replace("\n", "").Replace("\t", ""));
    }

    [Fact]
    public void AnArticleClassIsAddedListedAndDeletedWithoutTouchingShopProducts()
    {
        var b = AdminLogin.As();
        var channel = Channel("频道" + Tag());
        var name = "栏目" + Tag();
        var id = AddClass(b, channel, name);
        b.Get("admin/channel/YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=" + channel);
        Assert.Contains("<b>" + name + "</b>", b.Html);

        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_class) values ('同编号分类的商品', @p0) returning yx_id", id));
        b.Get($"admin/channel/YX_AddArticleClass.aspx?YX_SF=Del&YX_MID={id}&ChannelID={channel}");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_article_cmsclass where yx_id=@p0", id));
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", product));
    }

    [Fact]
    public void AnArticleClassNameInUseIsRefused()
    {
        var b = AdminLogin.As();
        var channel = Channel("频道" + Tag());
        var name = "栏目" + Tag();
        AddClass(b, channel, name);
        b.Get("admin/channel/YX_AddArticleClass.aspx?ChannelID=" + channel);
        b.Post(new() { ["ClassName"] = name }, "Button1");
        Assert.Contains("该分类名称已经存在", b.Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_article_cmsclass where yx_classname=@p0", name));
    }

    [Fact]
    public void MovingAnArticleClassUpSwapsItWithThePreviousOne()
    {
        var b = AdminLogin.As();
        var channel = Channel("频道" + Tag());
        var first = AddClass(b, channel, "栏目" + Tag());
        var second = AddClass(b, channel, "栏目" + Tag());
        b.Get($"admin/channel/YX_UDClass.aspx?Dic=Up&YX_MID={second}&ChannelID={channel}");
        Assert.Contains("操作成功", b.Html);
        Assert.True((int)Sql.Scalar("select yx_orderid from yx_article_cmsclass where yx_id=@p0", second) < (int)Sql.Scalar("select yx_orderid from yx_article_cmsclass where yx_id=@p0", first));
        Assert.Equal(first, (int)Sql.Scalar("select yx_nextid from yx_article_cmsclass where yx_id=@p0", second));
        Assert.Equal(second, (int)Sql.Scalar("select yx_previd from yx_article_cmsclass where yx_id=@p0", first));
    }

    [Fact]
    public void AChannelPageModelIsAddedAndEdited()
    {
        var b = AdminLogin.As();
        var channel = Channel("频道" + Tag());
        var name = "模板" + Tag();
        b.Get($"admin/channel/YX_Admin_SitModel.aspx?YX_FS=Add&ChannelID={channel}");
        b.Post(new() { ["YX_fcname"] = name, ["DropDownList2"] = "1", ["TextBox2"] = "说明", ["content1"] = "<p>{$News_title$}</p>" }, "Button1");
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_cmsmodel where yx_cmsmodelname=@p0 and channelid=@p1 and yx_templatetype=(select min(yx_id) from yx_template where yx_template_selectedflag=1)", name, channel));
        Assert.Contains(name, b.Get("admin/channel/YX_Admin_SitModel.aspx?ChannelID=" + channel));

        b.Get($"admin/channel/YX_Admin_SitModel.aspx?YX_FS=Edit&YX_ID={id}&ChannelID={channel}");
        Assert.Contains("{$News_title$}", b.Html);
        b.Post(new() { ["TextBox4"] = "<div>{$News_Content$}</div>" }, "Button3");
        Assert.Equal("<div>{$News_Content$}</div>", Sql.Scalar("select yx_cmscontent from yx_cmsmodel where yx_id=@p0", id));
    }

    // The storefront's News.aspx links an article's static page Html/<add time ssmmhhddMM><id>.htm.
    static string FromTheNews(string title)
    {
        var news = new Browser();
        news.Get("News.aspx");
        var html = news.Click(Regex.Match(news.Html, "href='([^']*Html/[^']*)' target=_blank title='" + title + "'").Groups[1].Value);
        Assert.Equal(HttpStatusCode.OK, news.Response.StatusCode);
        return html;
    }

    [Fact]
    public void TheSeededChannelsMenuAddsAClassASubClassAndArticlesWhosePagesOpenFromTheNewsAtOnce()
    {
        var b = AdminLogin.As();
        var channel = Regex.Match(b.Get("admin/Default.aspx"), "YX_AdminChannel.aspx[?]YX_ID=(\\d+)\" target=\"mainFrame\">新闻中心管理").Groups[1].Value;
        string parentName = "栏目" + Tag(), childName = "子栏目" + Tag();
        b.Click("channel/YX_AddArticleClass.aspx?ChannelID=" + channel);
        b.Post(new() { ["ClassName"] = parentName }, "Button1");
        var parent = (int)Sql.Scalar("select yx_id from yx_article_cmsclass where yx_classname=@p0 and yx_parentid=0", parentName);
        b.Get("admin/Default.aspx");
        b.Click("channel/YX_AddArticleClass.aspx?ChannelID=" + channel);
        b.Post(new() { ["classroot"] = parent.ToString(), ["ClassName"] = childName }, "Button1");
        var cls = (int)Sql.Scalar("select yx_id from yx_article_cmsclass where yx_classname=@p0 and yx_parentid=@p1 and yx_depath=1", childName, parent);

        string first = "第一篇" + Tag(), second = "第二篇" + Tag(), edited = "改过的" + Tag();
        foreach (var title in new[] { first, second })
        {
            b.Get("admin/Default.aspx");
            b.Click("channel/YX_News.aspx?ChannelID=" + channel);
            b.Post(new() { ["classroot"] = cls.ToString(), ["CH2"] = title, ["FreeTextBox1"] = "<p>内容" + title + "</p>", ["CH14"] = "on" }, "Button1");
            Assert.Contains("操作成功", b.Html);
            b.Click(Regex.Match(b.Html, "location.href='([^']*)'").Groups[1].Value);
            Assert.Contains("<h1>" + title + "</h1>", FromTheNews(title));
            Assert.Contains("<div><p>内容" + title + "</p></div>", FromTheNews(title));
        }
        Assert.Equal(2L, Sql.Scalar("select count(*) from yx_cmsarticle where yx_channelid=@p0 and yx_newsclass=@p1 and yx_newssh=1 and yx_stat1=1", int.Parse(channel), cls));

        b.Get("admin/Default.aspx");
        b.Click("channel/YX_News.aspx?YX_FS=Admin&ChannelID=" + channel);
        Assert.Contains(second, b.Html);
        var id = Sql.Scalar("select yx_id from yx_cmsarticle where yx_newstitle=@p0", first);
        b.Click($"YX_EditNews.aspx?YX_MID={id}&ChannelID={channel}");
        b.Post(new() { ["classroot"] = cls.ToString(), ["CH2"] = edited, ["FreeTextBox1"] = "<p>改后" + edited + "</p>" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        var page = FromTheNews(edited);
        Assert.Contains("<div><p>改后" + edited + "</p></div>", page);
        Assert.DoesNotContain(first, new Browser().Get("News.aspx"));

        b.Get("admin/Default.aspx");
        b.Click("YX_GetNewsHtml.aspx?ChannelID=" + channel + "&actionstring=all");
        Assert.Equal(page, FromTheNews(edited));
    }

    [Fact]
    public void EditingAnArticleSavesItAndRewritesItsStaticPage()
    {
        var b = AdminLogin.As();
        var channel = Channel("频道" + Tag());
        var cls = AddClass(b, channel, "栏目" + Tag());
        Sql.Exec("insert into yx_cmsmodel (yx_cmsmodelname, yx_cmstype, yx_cmssm, yx_cmscontent, yx_templatetype, channelid) values ('ArticleContent', '1', '文章页', '<h1>{$News_title$}</h1>{$News_Content$}', (select min(yx_id) from yx_template where yx_template_selectedflag=1), @p0)", channel);
        var article = Convert.ToInt32(Sql.Scalar("insert into yx_cmsarticle (yx_newstitle, yx_content, yx_addtime, yx_viewnum, yx_newsclass, yx_channelid, yx_newssh) values ('旧标题', '旧内容', @p0, 0, @p1, @p2, 1) returning yx_id", DateTime.Now, cls, channel));

        b.Get($"admin/channel/YX_EditNews.aspx?ChannelID={channel}&YX_MID={article}");
        Assert.Contains("旧标题", b.Html);
        Assert.Contains($"<option value={cls} selected=selected>", b.Html);
        var title = "新标题" + Tag();
        b.Post(new() { ["classroot"] = cls.ToString(), ["CH2"] = title, ["FreeTextBox1"] = "<p>新内容</p>" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal(cls, (int)Sql.Scalar("select yx_newsclass from yx_cmsarticle where yx_id=@p0 and yx_newstitle=@p1 and yx_content='<p>新内容</p>'", article, title));

        var added = (DateTime)Sql.Scalar("select yx_addtime from yx_cmsarticle where yx_id=@p0", article);
        var page = Path.Combine(SiteFixture.Root, "web", "Html", added.ToString("ssmmhhddMM") + article + ".htm");
        Assert.Equal("<h1>" + title + "</h1><p>新内容</p>", File.ReadAllText(page));
        File.Delete(page);
    }
}
