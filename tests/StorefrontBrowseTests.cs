using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Storefront browsing: template pages, product lists and search, the product page with its
// favourites, messages and purchase records, news, mail subscription, group-buy and wanted-product
// forms, and the maintenance pages.
[Collection("site")]
public class StorefrontBrowseTests
{
    static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

    static int Member(string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_nickname, yx_userqq) values (@p0, @p0, 0) returning yx_userid", name));

    static int Class(string name)
    {
        var id = Convert.ToInt32(Sql.Scalar("select coalesce(max(yx_id), 9000) + 1 from yx_productclass where yx_id > 9000"));
        Sql.Exec("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_child) values (@p0, @p1, 0, '0', 0)", id, name);
        return id;
    }

    static int Product(string name, double price, int cls, int seller) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_proprice, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_userid, yx_class, yx_kcnum) values (@p0, @p1, 1, 0, @p2, 30, @p3, @p4, 5) returning yx_id",
            name, price, DateTime.Now, seller, cls));

    static Browser LoggedIn(int id, string name) => AdminLogin.Member(new Browser(), id, name);

    // Posts a form whose action the page writes without double quotes (Browser.Post reads only those).
    static string PostForm(Browser b, string url, Dictionary<string, string> fields)
    {
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies }) { BaseAddress = new Uri(SiteFixture.Url) };
        return http.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
    }

    [Theory]
    [InlineData("Erro.aspx", "<title>出错了-网上商城</title>")]
    [InlineData("Help.aspx", "<title>帮助中心-网上商城</title>")]
    [InlineData("Map.aspx", "HighlevelSearch.aspx\">高级搜索")]
    [InlineData("Messages.aspx", "<title>留言-网上商城</title>")]
    [InlineData("success.aspx?vipstr=%3Cb%3Enew", "恭喜 &lt;b&gt;new，注册成功")]
    [InlineData("LoginOk.aspx", "登录成功")]
    [InlineData("moveclass.aspx", "分类转移")]
    [InlineData("shoplist.aspx", "ViewProductClassInfo.aspx")]
    [InlineData("closeweb.aspx", "<h1>网上商城</h1>")]
    [InlineData("HighlevelSearch.aspx?searchtype=1", "document.getElementById('searchpro').style.display='none'")]
    public void TemplatePagesAnswerFromTheDatabase(string path, string expected)
    {
        var b = new Browser();
        b.Get(path);
        Assert.Equal(200, (int)b.Response.StatusCode);
        Assert.Contains(expected, b.Html);
    }

    [Fact]
    public void VotesShowsEachOptionsShareOfAllVotes()
    {
        Sql.Exec("insert into yx_inves (yx_invesname, yx_oknum) values (@p0, 30)", "结果选项" + Tag);
        var sum = Convert.ToInt32(Sql.Scalar("select sum(yx_oknum) from yx_inves"));
        var html = new Browser().Get("votes.aspx");
        Assert.Contains("结果选项" + Tag + "：(" + 30 * 100 / sum + "%)", html);
    }

    [Fact]
    public void AProductIsListedUnderItsClassWithItsPrice()
    {
        var cls = Class("茶具" + Tag);
        var other = Class("文具" + Tag);
        var seller = Member("s" + Tag);
        Product("紫砂壶" + Tag, 88.5, cls, seller);
        Product("钢笔" + Tag, 12, other, seller);
        foreach (var page in new[] { "Productlist.aspx?ClassID=", "ProClass.aspx?ClassId=", "ProClass2.aspx?ClassId=" })
        {
            var html = new Browser().Get(page + cls);
            Assert.Contains("紫砂壶" + Tag, html);
            Assert.Contains("88.5", html);
            Assert.DoesNotContain("钢笔" + Tag, html);
        }
        Assert.Contains("<title>茶具" + Tag + "-商品列表-网上商城</title>", new Browser().Get("Productlist.aspx?ClassID=" + cls));
        // The lists of the newest products (official market, hot products, the history page's product block).
        foreach (var page in new[] { "ProClass_list.aspx", "HotSell.aspx", "HistoryProduct.aspx", "News.aspx" })
            Assert.Contains("紫砂壶" + Tag, new Browser().Get(page));
    }

    [Fact]
    public void AKeywordFindsTheProduct()
    {
        var cls = Class("灯具" + Tag);
        var seller = Member("k" + Tag);
        Product("台灯" + Tag, 45, cls, seller);
        Assert.Contains("台灯" + Tag, new Browser().Get("SearchKey.aspx?keyword=台灯" + Tag));
        Assert.Contains("无相关产品", new Browser().Get("SearchKey.aspx?keyword=没有的" + Tag));
        // With two words, each matches only among the listed (verified, unexpired) products.
        Sql.Exec("update yx_product set yx_veri=0 where yx_id=@p0", Product("待审灯" + Tag, 45, cls, seller));
        var two = new Browser().Get("SearchKey.aspx?keyword=" + Uri.EscapeDataString("台灯" + Tag + " 待审灯" + Tag));
        Assert.Contains("台灯" + Tag, two);
        Assert.DoesNotContain("待审灯" + Tag, two);
        Assert.Contains("台灯" + Tag, new Browser().Get("HSearchResult.aspx?keyword=台灯" + Tag + "&BeginPrice=40&EndPrice=50"));
        Assert.DoesNotContain("台灯" + Tag, new Browser().Get("HSearchResult.aspx?keyword=台灯" + Tag + "&EndPrice=30"));
        var shop = new Browser().Get("shop_search.aspx?keyword=台灯" + Tag + "&type=" + cls);
        Assert.Contains("<title>台灯" + Tag + "-灯具" + Tag + "搜索页面-网上商城</title>", shop);
        Assert.Contains("台灯" + Tag, shop);
        Assert.Contains("台灯" + Tag + "</td><td width='40%'>1种结果", new Browser().Get("serch.aspx?proname=台灯" + Tag));
    }

    [Fact]
    public void ShopsAreListedByClassAndFoundByName()
    {
        var cls = Class("店铺类" + Tag);
        var owner = Member("o" + Tag);
        Sql.Exec("insert into yx_shop (yx_shopuserid, yx_shopuser, yx_shopname, yx_shopclass) values (@p0, @p1, @p2, @p3)", owner, "o" + Tag, "小店" + Tag, cls);
        Product("店内品" + Tag, 1, cls, owner);
        var html = new Browser().Get("ViewProductClassInfo.aspx?type=" + cls);
        Assert.Contains("总共找到<font size=4 color='red'>1</font> 家店铺", html);
        Assert.Contains(">小店" + Tag + "</td><td height='26' align='center'width='10%'>1 </td>", html);
        Assert.Contains(">小店" + Tag + "</td>", new Browser().Get("ViewProductClassInfo.aspx?keyword=小店" + Tag + "&keywordtype=1&address="));
    }

    [Fact]
    public void TheProductPageShowsTheProductCountsTheViewAndRemembersIt()
    {
        var cls = Class("杯具" + Tag);
        var seller = Member("p" + Tag);
        var buyer = Member("q" + Tag);
        var id = Product("马克杯" + Tag, 19.9, cls, seller);
        Product("玻璃杯" + Tag, 9, cls, seller);
        Sql.Exec("insert into yx_orderform (yx_proid, yx_proname, yx_reuserid, yx_sumprice, yx_sumcount, yx_orderdis) values (@p0, @p2, @p1, '39.8', 2, 0)", id, buyer, "马克杯" + Tag);
        Sql.Exec("update yx_userinfo set yx_nickname=@p0 where yx_userid=@p1", "小 p" + Tag, seller);
        // The seller was rated twice as a seller (type 2), once well, and once well as a buyer (type 1).
        Sql.Exec("insert into yx_sell (yx_userid, yx_proid, yx_selluserid, yx_sellcontent, yx_selltype, yx_pjtype, yx_selldate) values (@p0, @p1, @p2, '', 2, '好评', now()), (@p0, @p1, @p2, '', 2, '差评', now()), (@p0, @p1, @p2, '', 1, '好评', now())", buyer, id, seller);
        var b = new Browser();
        var html = b.Get("ShowProduct.aspx?YX_MID=" + id);
        Assert.Contains("卖家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + seller + "\">50%</a>", html);
        Assert.Contains("买家好评率：<SPAN align=left><a href=\"creditrate.aspx?userid=" + seller + "\">100%</a>", html);
        Assert.Contains("<A title=\"小 p" + Tag + "\" href=infouser.aspx?uin=p" + Tag + " target=_blank>小 p" + Tag + " </A>", html);
        Assert.Contains("<h1 id=\"proname\">马克杯" + Tag + "</h1>", html);
        Assert.Contains("<span class=\"font14\">19.9</span>", html);
        Assert.Contains("卖家：p" + Tag, html);
        Assert.Contains(">q" + Tag + "</td>", html);
        Assert.Contains("39.8", html);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_viewnum from yx_product where yx_id=@p0", id)));
        // The browsing history: the product page keeps the viewed ids in the cookie showpro ("0,id"; a
        // comma the test client's cookie store would split, so the cookie is sent as the page set it).
        var showpro = b.Response.Headers.GetValues("Set-Cookie").First(c => c.StartsWith("showpro=")).Split(';')[0];
        Assert.Equal("showpro=0," + id, showpro);
        using (var http = new HttpClient(new HttpClientHandler { UseCookies = false }) { BaseAddress = new Uri(SiteFixture.Url) })
        {
            var history = new HttpRequestMessage(HttpMethod.Get, "History_Pro.aspx");
            history.Headers.Add("Cookie", showpro);
            Assert.Contains("马克杯" + Tag, new StreamReader(http.Send(history).Content.ReadAsStream()).ReadToEnd());
        }
        Assert.Contains("玻璃杯" + Tag, b.Get("YX_label.aspx?YX_MID=" + id));
        Assert.DoesNotContain("马克杯" + Tag, b.Html);
        // A product that does not exist: the page draws, without the product.
        foreach (var page in new[] { "ShowProduct.aspx", "showbuyproduct.aspx" })
        {
            b.Get(page + "?YX_MID=30000");
            Assert.Equal(System.Net.HttpStatusCode.OK, b.Response.StatusCode);
        }
    }

    [Fact]
    public void AMemberAddsTheProductToFavourites()
    {
        var seller = Member("f" + Tag);
        // An id past 32767.
        var id = Convert.ToInt32(Sql.Scalar("update yx_product set yx_id=yx_id+40000 where yx_id=@p0 returning yx_id", Product("收藏品" + Tag, 5, 0, seller)));
        var html = new Browser().Get("ShowProduct.aspx?YX_MID=" + id + "&Proname=收藏品" + Tag + "&Flag=1");
        Assert.Contains("你还没有登陆", html);
        var b = LoggedIn(Member("g" + Tag), "g" + Tag);
        b.Get("ShowProduct.aspx?YX_MID=" + id);
        var link = System.Text.RegularExpressions.Regex.Match(b.Html, "href=\"([^\"]*Flag=1)\">收藏此商品").Groups[1].Value;
        Assert.Contains("成功收藏", b.Get(link));
        Assert.Equal("收藏品" + Tag, Sql.Scalar("select yx_collname from yx_collection where yx_colluser=@p0 and yx_collid=@p1", "g" + Tag, id));
    }

    [Fact]
    public void AMemberAsksAQuestionAndTheSellerRepliesAndDeletesIt()
    {
        var seller = Member("v" + Tag);
        var asker = Member("w" + Tag);
        var id = Product("咨询品" + Tag, 5, 0, seller);
        var b = LoggedIn(asker, "w" + Tag);
        b.Get("ShowProduct.aspx?YX_MID=" + id);
        Assert.Contains("name=leavemsgarea", b.Html);
        var form = new Dictionary<string, string> { ["YX_MID"] = id.ToString(), ["yx_user"] = seller.ToString(), ["action"] = "ly", ["leavemsgarea"] = "" };
        Assert.Contains("请填写留言评论内容", PostForm(b, "ShowProduct.aspx", form));
        form["leavemsgarea"] = "能包邮吗" + Tag;
        Assert.Contains("留言评论成功", PostForm(b, "ShowProduct.aspx", form));
        var vote = Convert.ToInt32(Sql.Scalar("select yx_id from yx_vote where yx_proid=@p0 and yx_maiuser=@p1 and yx_voidtype=1", id, asker));
        // The seller may not question his own product; another member may not answer for him.
        var s = LoggedIn(seller, "v" + Tag);
        Assert.Contains("你不能给自已留言", PostForm(s, "ShowProduct.aspx", form));
        Assert.Contains("参数错误3", b.Get("YX_ProVotere.aspx?proid=" + id + "&voteid=" + vote));
        var page = s.Get("YX_ProVotere.aspx?proid=" + id + "&voteid=" + vote);
        Assert.Contains("能包邮吗" + Tag, page);
        Assert.Contains("回复成功", PostForm(s, "YX_ProVotere.aspx?Action=OK", new Dictionary<string, string> { ["proid"] = id.ToString(), ["voteid"] = vote.ToString(), ["replycontent"] = "可以包邮" }));
        Assert.Equal("可以包邮", Sql.Scalar("select yx_hfcontent from yx_vote where yx_id=@p0", vote));
        Assert.Contains("可以包邮", b.Get("ShowProduct.aspx?YX_MID=" + id));
        Assert.Contains("删除成功", s.Get("YX_ProVotere.aspx?Action=del&proid=" + id + "&voteid=" + vote));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_vote where yx_id=@p0", vote));
    }

    [Fact]
    public void StaticProductPagesGetTheirMessagesAndSalesFromYXHandle()
    {
        var seller = Member("h" + Tag);
        var buyer = Member("i" + Tag);
        var id = Product("静态品" + Tag, 5, 0, seller);
        Sql.Exec("insert into yx_vote (yx_voidtype, yx_selluser, yx_proid, yx_votecontent, yx_hfcontent, yx_maiuser, yx_voidhftime) values (1, @p0, @p1, '问题一', '答复一', @p2, @p3)", seller, id, buyer, DateTime.Now);
        Sql.Exec("insert into yx_orderform (yx_proid, yx_proname, yx_reuserid, yx_sumprice, yx_sumcount, yx_orderdis) values (@p0, @p2, @p1, '77', 1, 0)", id, buyer, "静态品" + Tag);
        Sql.Exec("update yx_product set yx_openstart=1");
        try
        {
            var votes = new Browser().Get("YX_Handle.aspx?YX_ID=" + id + "&userid=" + seller + "&Falg=" + WebUtility.UrlEncode("{$Hope_Vote$}"));
            Assert.StartsWith("document.write('", votes);
            Assert.Contains("答复一", votes);
            var sales = new Browser().Get("YX_Handle.aspx?YX_ID=" + id + "&userid=" + seller + "&Falg=" + WebUtility.UrlEncode("{$Hope_xxjl$}"));
            Assert.Contains(">i" + Tag + "</td>", sales);
            Assert.Contains(">77</td>", sales);
        }
        finally
        {
            Sql.Exec("update yx_product set yx_openstart=0");
        }
    }

    [Fact]
    public void ChosenProductsAreCompared()
    {
        var seller = Member("c" + Tag);
        var a = Product("对比甲" + Tag, 10, 0, seller);
        var c = Product("对比乙" + Tag, 20, 0, seller);
        var b = new Browser();
        b.Get("SearchKey.aspx?keyword=对比");
        Assert.Contains("action='product_comp.aspx'", b.Html);
        var html = PostForm(b, "product_comp.aspx", new Dictionary<string, string> { ["yx_id"] = a + "," + c });
        Assert.Contains("对比甲" + Tag, html);
        Assert.Contains("对比乙" + Tag, html);
        Assert.Contains("请选择要对比的商品", PostForm(b, "product_comp.aspx", new Dictionary<string, string>()));
    }

    [Fact]
    public void AGroupBuyOrderIsSaved()
    {
        var id = Product("团购品" + Tag, 30, 0, Member("t" + Tag));
        Sql.Exec("update yx_product set yx_comity='团购', yx_num=2 where yx_id=@p0", id);
        var b = new Browser();
        b.Get("ShowProduct.aspx?YX_MID=" + id);
        Assert.Contains("showBuyType(2,1)", b.Html);
        b.Click(Regex.Match(b.Html, "TanGou.aspx[?]YX_MID=" + id).Value);
        Assert.Contains("<span id=\"proname\">团购品" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["buy_num"] = "50", ["holp_price"] = "25", ["com_name"] = "公司" + Tag, ["lianxiren"] = "张三", ["mail"] = "a@b.cn", ["tel"] = "1", ["zip"] = "1", ["address"] = "北京", ["beizhu"] = "" });
        Assert.Contains("谢谢你订购", b.Html);
        Assert.Equal(50, Convert.ToInt32(Sql.Scalar("select plany_num from tangou where company_name=@p0 and pro_id=@p1", "公司" + Tag, id)));
    }

    [Fact]
    public void AWantedProductIsRegistered()
    {
        var b = new Browser();
        b.Get("QuHuo.aspx");
        b.Post(new Dictionary<string, string> { ["name1"] = "家居", ["prodname1"] = "缺货品" + Tag, ["uid"] = "李四", ["tel"] = "2", ["email"] = "c@d.cn" });
        Assert.Contains("感谢你的登记", b.Html);
        Assert.Equal("李四", Sql.Scalar("select presonname from quehuo where proname1=@p0", "缺货品" + Tag));
    }

    [Fact]
    public void ANewsItemIsShownAndCountedAsRead()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_news (yx_newstitle, yx_content, yx_viewnum) values (@p0, '<p>正文</p>', 3) returning yx_id", "公告" + Tag));
        var html = new Browser().Get("YX_ShowNews.aspx?YX_ID=" + id);
        Assert.Contains("<h1 id=\"newstitle\">公告" + Tag + "</h1>", html);
        Assert.Contains("<div id=\"newscontent\"><p>正文</p></div>", html);
        Assert.Equal(4, Convert.ToInt32(Sql.Scalar("select yx_viewnum from yx_news where yx_id=@p0", id)));
        Assert.Contains("参数错误", new Browser().Get("YX_ShowNews.aspx?YX_ID=x1"));

        var cls = Convert.ToInt32(Sql.Scalar("insert into yx_newsclass (yx_classname) values (@p0) returning yx_id", "新闻类" + Tag));
        Assert.Contains("<span id=\"classname\">【新闻类" + Tag + "】</span>", new Browser().Get("Show_ModeNews.aspx?ClassId=" + cls));

        var art = Convert.ToInt32(Sql.Scalar("insert into yx_cmsarticle (yx_newstitle, yx_viewnum, yx_newssh) values (@p0, 7, 1) returning yx_id", "文章" + Tag));
        new Browser().Get("UpdateViewNews.aspx?YX_ID=" + art);
        Assert.Equal("document.write(\"8\")", new Browser().Get("showNewsViewnum.aspx?YX_ID=" + art));
    }

    [Fact]
    public void AMailAddressIsSubscribedAndUnsubscribed()
    {
        var mail = "m" + Tag + "@example.cn";
        var b = new Browser();
        b.Get("News.aspx");
        b.Post(new Dictionary<string, string> { ["mai"] = mail, ["falg"] = "addmail" });
        Assert.Contains("订阅成功", b.Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_mailsubscribe where yx_mail=@p0", mail));
        Assert.Contains("该邮箱已经订阅", new Browser().Get("Mailsubscribe.aspx?falg=addmail&mai=" + mail));
        Assert.Contains("请填写正确的邮箱格式", new Browser().Get("Mailsubscribe.aspx?falg=addmail&mai=bad" + Tag));
        Assert.Contains("退订成功", new Browser().Get("Mailsubscribe.aspx?falg=delmail&mai=" + mail));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_mailsubscribe where yx_mail=@p0", mail));
        Assert.Contains("该邮箱无订阅", new Browser().Get("Mailsubscribe.aspx?falg=delmail&mai=" + mail));
    }

    [Fact]
    public void TheUpgradePagesUpdateTheDatabase()
    {
        Sql.Exec("update yx_webinfo set yx_edition='V2008_2.1'");
        var b = new Browser();
        b.Get("index.aspx");
        Assert.Equal("V2008_2.2", Sql.Scalar("select yx_edition from yx_webinfo"));
        b.Post(new Dictionary<string, string>(), "Button1");
        Assert.Contains("你的系统已成功升级到V2008_2.2版本", b.Html);

        Assert.Contains("升级执行成功", new Browser().Get("update_02.aspx"));
        var pinpai = Convert.ToInt32(Sql.Scalar("insert into yx_pinpai (yx_pinpainame) values (@p0) returning yx_id", "品牌" + Tag));
        Assert.Equal("YX_UpFile/Small/no.JPG", Sql.Scalar("select yx_pinpaipic from yx_pinpai where yx_id=@p0", pinpai));
    }

    [Fact]
    public void RefreshhdMovesTheSubClassesProductsToClass252()
    {
        var sub = 90000 + new Random().Next(9999);
        using (var con = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Username=postgres;Database=priteren;Port=" + (Environment.GetEnvironmentVariable("YX_PGPORT") ?? "5433")))
        {
            con.Open();
            using var cmd = new Npgsql.NpgsqlCommand("insert into xlb (xlbid, lbid) values (@p0, 33)", con);
            cmd.Parameters.AddWithValue("p0", sub);
            cmd.ExecuteNonQuery();
        }
        var id = Product("旧分类品" + Tag, 1, sub, 0);
        new Browser().Get("refreshhd.aspx");
        Assert.Equal(252, Convert.ToInt32(Sql.Scalar("select yx_class from yx_product where yx_id=@p0", id)));
    }

    [Fact]
    public void SendemallWritesTheTestMailIntoThePickupFolder()
    {
        var before = DateTime.UtcNow.AddSeconds(-1);
        new Browser().Get("sendemall.aspx");
        Assert.Contains(new DirectoryInfo("/tmp/yxshop-mail").GetFiles("*.eml").Where(f => f.LastWriteTimeUtc >= before),
            f => File.ReadAllText(f.FullName).Contains("To: recipient@mail.example"));
    }
}
