using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Shops (shop, showShop, YX_ShopVotere, infouser, creditrate), buy offers (browse_offer,
// showbuyproduct, buyproduct_comp) and product comments (Pinglun).
[Collection("site")]
public class ShopPagesTests
{
    static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    static int Member(string user, string nick) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_nickname, yx_loginnum, yx_credit, yx_bcredit) values (@p0, @p1, 7, 4, 1) returning yx_userid", user, nick));

    static int Shop(int userId, string user, string shopName) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_shop (yx_shopuserid, yx_shopuser, yx_shopname, yx_shopclass, yx_notice) values (@p0, @p1, @p2, 1, '本店公告') returning yx_shopid", userId, user, shopName));

    static int Product(int userId, string name, int shopClass, int recommended) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_proprice, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_userid, yx_class, yx_shopclassid, yx_sptj, yx_progmfs) values (@p0, 10, 1, 0, @p1, 30, @p2, 0, @p3, @p4, 0) returning yx_id",
            name, DateTime.Now, userId, shopClass, recommended));

    // A rating of member `rated` by `rater`: type 2 rates a seller, type 1 a buyer (as the member centre writes them).
    static void Rate(int rater, int rated, int product, int type, string kind, int daysAgo, string content) =>
        Sql.Exec("insert into yx_sell (yx_userid, yx_proid, yx_selluserid, yx_sellcontent, yx_selltype, yx_pjtype, yx_selldate) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
            rater, product, rated, content, type, kind, DateTime.Now.AddDays(-daysAgo));

    // A seller with a shop, a shop class holding a recommended and a plain product, a link, a message
    // and ratings: as seller 3 good (1, 10 and 100 days ago) and 1 bad; as buyer 1 good and 1 neutral.
    static (int seller, string user, string shop, int buyer, string buyerUser, int product) ShopWithRatings()
    {
        string user = Name("shop"), buyerUser = Name("buyer"), shop = Name("小店");
        int seller = Member(user, "店主" + user), buyer = Member(buyerUser, "买家" + buyerUser);
        int shopId = Shop(seller, user, shop);
        int cls = Convert.ToInt32(Sql.Scalar("insert into yx_shopclass (yx_shopname, yx_userid) values (@p0, @p1) returning yx_shopclassid", "分类" + user, seller));
        int product = Product(seller, "推荐" + user, cls, 1);
        Product(seller, "普通" + user, cls, 0);
        Sql.Exec("insert into yx_link (yx_webname, yx_userid, yx_setusername) values (@p0, @p1, @p2)", "链接" + user, seller, buyerUser);
        Sql.Exec("insert into yx_vote (yx_selluser, yx_maiuser, yx_votecontent, yx_proid, yx_voidtype) values (@p0, @p1, @p2, @p3, 0)", seller, buyer, "留言" + user, shopId);
        Rate(buyer, seller, product, 2, "好评", 1, "好货一");
        Rate(buyer, seller, product, 2, "好评", 10, "好货二");
        Rate(buyer, seller, product, 2, "好评", 100, "好货三");
        Rate(buyer, seller, product, 2, "差评", 2, "差货");
        Rate(buyer, seller, product, 1, "好评", 3, "好买家");
        Rate(buyer, seller, product, 1, "中评", 40, "一般买家");
        return (seller, user, shop, buyer, buyerUser, product);
    }

    static void LogIn(Browser b, int userId, string user) => AdminLogin.Member(b, userId, user);

    [Fact]
    public void ShopPageShowsItsClassesLinksRecommendedProductsMessagesAndGoodRates()
    {
        var s = ShopWithRatings();
        var html = new Browser().Get("showshop.aspx?uin=" + s.user);
        Assert.Contains("<title>" + s.shop + "-", html);
        Assert.Contains("分类" + s.user + "(2)", html);
        Assert.Contains("链接" + s.user, html);
        Assert.Contains("推荐" + s.user, html);
        Assert.DoesNotContain("普通" + s.user, html);
        Assert.Contains("留言" + s.user, html);
        Assert.Matches("卖家好评率：.*?>75%<", html);
        Assert.Matches("买家好评率：.*?>50%<", html);
    }

    [Fact]
    public void FavouritingAShopSavesItInTheVisitorsFavourites()
    {
        var s = ShopWithRatings();
        var b = new Browser();
        b.Get("showShop.aspx?uin=" + s.user);
        var link = Regex.Match(b.Html, "href=\"([^\"]*Action=CollOk[^\"]*)\"").Groups[1].Value;
        Assert.Contains("你还没有登陆", b.Get(link));
        LogIn(b, s.buyer, s.buyerUser);
        b.Get(link);
        Assert.Contains("恭喜收藏成功", b.Html);
        Assert.Equal(s.buyerUser, Sql.Scalar("select string_agg(yx_colluser, ',') from yx_collection where yx_collname=@p0 and yx_typeclass=1", s.shop));
        Assert.Contains(s.shop, b.Get("VipUser/my_collect_list.aspx?iDepotType=2"));
    }

    [Fact]
    public void AShopMessageNeedsTheRightCodeAndAnotherMember()
    {
        var s = ShopWithRatings();
        var b = new Browser();
        LogIn(b, s.buyer, s.buyerUser);
        b.Get("include/Image.aspx");
        Assert.Equal("image/gif", b.Response.Content.Headers.ContentType.MediaType);
        b.Get("showShop.aspx?uin=" + s.user);
        Assert.Contains("name='leavemsgarea'", b.Html);
        // The message form posts to ?Action=Save; its single-quoted fields are named here.
        int shopId = Convert.ToInt32(Sql.Scalar("select yx_shopid from yx_shop where yx_shopuserid=@p0", s.seller));
        var form = new Dictionary<string, string> { ["Action"] = "Save", ["sellid"] = s.seller.ToString(), ["maiid"] = s.buyer.ToString(), ["shopid"] = shopId.ToString(), ["leavemsgarea"] = "有货吗", ["verifycode"] = "0" };
        Assert.Contains("验证码不正确", b.Post(form));
        var seller = new Browser();
        LogIn(seller, s.seller, s.user);
        seller.Get("showShop.aspx?uin=" + s.user);
        Assert.Contains("自己不能给自己留言", seller.Post(new Dictionary<string, string>(form) { ["maiid"] = s.seller.ToString() }));
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_vote where yx_selluser=@p0", s.seller));
    }

    [Fact]
    public void MemberInfoShowsTheShopLoginsAndGoodRates()
    {
        var s = ShopWithRatings();
        var html = new Browser().Get("infouser.aspx?uin=" + s.user);
        Assert.Contains("店主" + s.user, html);
        Assert.Contains(s.shop, html);
        Assert.Contains("登录次数：7", html);
        Assert.Matches("卖家好评率：.*?>75%<", html);
    }

    [Fact]
    public void CreditRatePageCountsRatingsByPeriodAndListsTheChosenOnes()
    {
        var s = ShopWithRatings();
        var b = new Browser();
        LogIn(b, s.buyer, s.buyerUser);
        var html = b.Get("creditrate.aspx?userid=" + s.seller);
        Assert.Matches("卖家信用度\\s*<a >\\s*<span[^>]*>4</span>", html);
        Assert.Matches("好评率:<span class=font_orange>75%</span> &nbsp;差评率:25%", html);
        Assert.Matches("买家信用度\\s*<span[^>]*>1</span>", html);
        Assert.Matches("好评率:<span class=font_orange>50%</span> &nbsp;差评率:0%", html);
        // Ratings received as seller, only the good ones of the last month.
        html = b.Get("creditrate.aspx?action=1&userid=" + s.seller + "&cerdit=14&data=14");
        var grid = Regex.Match(html, "<table[^>]*id=\"DataG\".*?</table>", RegexOptions.Singleline).Value;
        Assert.Contains("好货一", grid);
        Assert.Contains("好货二", grid);
        Assert.DoesNotContain("好货三", grid);
        Assert.DoesNotContain("差货", grid);
    }

    [Fact]
    public void CreditRatePageAsksForALogin()
    {
        Assert.Contains("请先登录", new Browser().Get("creditrate.aspx?userid=1"));
    }

    [Fact]
    public void ShopOwnerRepliesToAMessageFromHisMessageListAndOthersMayNot()
    {
        var s = ShopWithRatings();
        int vote = Convert.ToInt32(Sql.Scalar("select yx_id from yx_vote where yx_selluser=@p0", s.seller));
        var other = new Browser();
        LogIn(other, s.buyer, s.buyerUser);
        var b = new Browser();
        LogIn(b, s.seller, s.user);
        b.Get("VipUser/leavingmsg_seller.aspx");
        b.Post(new Dictionary<string, string>(), "LinkButton4", eventTarget: true);
        var reply = WebUtility.HtmlDecode(Regex.Match(b.Html, "href='([^']*YX_ShopVotere.aspx[^']*)'>等我回复").Groups[1].Value);
        Assert.Contains("参数错误3", other.Get(new Uri(b.Address, reply).ToString()));
        b.Click(reply);
        Assert.Contains("留言" + s.user, b.Html);
        // The reply form posts to ?Action=OK.
        b.Post(new Dictionary<string, string> { ["replycontent"] = "有货" + s.user, ["Action"] = "OK" });
        Assert.Contains("回复成功", b.Html);
        Assert.Equal("有货" + s.user, Sql.Scalar("select yx_hfcontent::text from yx_vote where yx_id=@p0", vote));
        Assert.Contains("有货" + s.user, new Browser().Get("showShop.aspx?uin=" + s.user));
    }

    static (int id, int cls, string name, string buyerUser) Offer(string prefix)
    {
        string buyerUser = Name("offer");
        int buyer = Member(buyerUser, "求购者" + buyerUser);
        int cls = Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname, yx_parentpath, yx_child) select coalesce(max(yx_id), 0) + 1, @p0, '0', 0 from yx_productclass returning yx_id", "类" + buyerUser));
        string name = prefix + buyerUser;
        int id = Convert.ToInt32(Sql.Scalar("insert into yx_buyproduct (yx_userid, yx_class, yx_productname, yx_procon, yx_kcnum, yx_proyxq, yx_yb, yx_proprice, yx_addtime) values (@p0, @p1, @p2, '求购说明', 3, 30, 2, 150.5, @p3) returning yx_id",
            buyer, cls, name, DateTime.Now));
        return (id, cls, name, buyerUser);
    }

    [Fact]
    public void BuyOfferListFiltersByClassAndKeywordAndLeavesOutExpiredOffers()
    {
        var a = Offer("求购相机");
        var b = Offer("求购旧书");
        Sql.Exec("update yx_buyproduct set yx_class=@p0 where yx_id=@p1", a.cls, b.id);
        var expired = Offer("过期求购");
        Sql.Exec("update yx_buyproduct set yx_class=@p0, yx_addtime=@p1, yx_proyxq=1 where yx_id=@p2", a.cls, DateTime.Now.AddDays(-5), expired.id);
        var html = new Browser().Get("browse_offer.aspx?ClassId=" + a.cls);
        Assert.Contains("类" + a.buyerUser + "-求购专区-", html);
        Assert.Contains(a.name, html);
        Assert.Contains(b.name, html);
        Assert.DoesNotContain(expired.name, html);
        html = new Browser().Get("browse_offer.aspx?ClassId=" + a.cls + "&searchpro=" + WebUtility.UrlEncode("旧书"));
        Assert.DoesNotContain(a.name, html);
        Assert.Contains(b.name, html);
    }

    [Fact]
    public void ComparingChosenOffersShowsThemSideBySide()
    {
        var a = Offer("对比甲");
        var c = Offer("对比乙");
        Sql.Exec("update yx_buyproduct set yx_proprice=88, yx_yb=0 where yx_id=@p0", c.id);
        var b = new Browser();
        b.Get("browse_offer.aspx?ClassId=" + a.cls);
        // Both boxes ticked: the browser sends yx_id twice, which the page reads as "a,c".
        b.Post(new Dictionary<string, string> { ["yx_id"] = a.id + "," + c.id });
        Assert.Matches("求购商品</td><td>.*?" + a.name + ".*?</td><td>.*?" + c.name, b.Html);
        Assert.Contains("<td width=80>求购价格</td><td>150.5元</td><td>88元</td>", b.Html);
        Assert.Contains("<td width=80>新旧程度</td><td>二手</td><td>全新</td>", b.Html);
        Assert.Contains("请选择要对比的商品", new Browser().Get("buyproduct_comp.aspx"));
    }

    [Fact]
    public void BuyOfferPageShowsTheOfferAndItsBuyerAndCountsTheView()
    {
        var o = Offer("求购详情");
        var html = new Browser().Get("ShowbuyProduct.aspx?YX_MID=" + o.id);
        Assert.Contains("<h2>[求购]" + o.name + "</h2>", html);
        Assert.Contains("求购价格：150.5 元", html);
        Assert.Contains("新旧程度：二手", html);
        Assert.Contains("买家：求购者" + o.buyerUser, html);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_viewnum from yx_buyproduct where yx_id=@p0", o.id)));
        // An id past 32767.
        Sql.Exec("update yx_buyproduct set yx_id=@p0 where yx_id=@p1", o.id + 40000, o.id);
        Assert.Contains("<h2>[求购]" + o.name + "</h2>", new Browser().Get("showbuyproduct.aspx?YX_MID=" + (o.id + 40000)));
        Assert.Equal(2, Convert.ToInt32(Sql.Scalar("select yx_viewnum from yx_buyproduct where yx_id=@p0", o.id + 40000)));
    }

    [Fact]
    public void AMemberLeavesAMessageOnABuyOffer()
    {
        var o = Offer("求购留言");
        string user = Name("seller");
        int id = Member(user, "卖家" + user);
        var b = new Browser();
        Assert.Contains("登录</a>才能给买家留言", b.Get("showbuyproduct.aspx?YX_MID=" + o.id));
        LogIn(b, id, user);
        b.Get("showbuyproduct.aspx?YX_MID=" + o.id);
        // The message form's hidden fields carry unquoted attributes, which Browser.FormFields skips: name them here.
        var message = new Dictionary<string, string> { ["action"] = "ly", ["yx_user"] = Regex.Match(b.Html, "name=yx_user value=(\\d+)").Groups[1].Value };
        b.Post(new Dictionary<string, string>(message) { ["leavemsgarea"] = "我有一台" + user });
        Assert.Contains("留言评论成功", b.Html);
        Assert.Contains("我有一台" + user, new Browser().Get("showbuyproduct.aspx?YX_MID=" + o.id));
        b.Get("showbuyproduct.aspx?YX_MID=" + o.id);
        b.Post(new Dictionary<string, string>(message) { ["leavemsgarea"] = "" });
        Assert.Contains("请填写留言评论内容", b.Html);
    }

    [Fact]
    public void ACommentIsPostedAndListedWithItsScore()
    {
        var s = ShopWithRatings();
        var b = new Browser();
        b.Get("Pinglun.aspx?YX_MID=" + s.product + "&YX_ProName=" + WebUtility.UrlEncode("推荐" + s.user));
        Assert.Contains("暂无任何评论", b.Html);
        // The comment form is sent with GET (flag=Add).
        var form = Browser.FormFields(Regex.Match(b.Html, "<form action=\"[^\"]*Pinglun.aspx\" method=\"get\">.*?</form>", RegexOptions.Singleline).Value);
        form["pname"] = "小王"; form["pemail"] = "w@example.com"; form["pnumber"] = "4"; form["pcontent"] = "评论" + s.user;
        b.Get("Pinglun.aspx?" + string.Join("&", form.Select(f => f.Key + "=" + WebUtility.UrlEncode(f.Value))));
        Assert.Contains("商品评论发表成功", b.Html);
        Assert.Equal("小王", Sql.Scalar("select yx_username::text from yx_pinglun where yx_mid=@p0", s.product.ToString()));
        var html = b.Get("Pinglun.aspx?YX_MID=" + s.product);
        Assert.Contains("评论" + s.user + "&nbsp;&nbsp;&nbsp;&nbsp;Email：w@example.com&nbsp;&nbsp;&nbsp;&nbsp;评分：4分", html);
        // The page after the first comment names no product in its address; the second keeps the name.
        form = Browser.FormFields(Regex.Match(html, "<form action=\"[^\"]*Pinglun.aspx\" method=\"get\">.*?</form>", RegexOptions.Singleline).Value);
        form["pname"] = "小李"; form["pcontent"] = "再评" + s.user;
        b.Get("Pinglun.aspx?" + string.Join("&", form.Select(f => f.Key + "=" + WebUtility.UrlEncode(f.Value))));
        Assert.Equal("推荐" + s.user + ",推荐" + s.user, Sql.Scalar("select string_agg(yx_proname::text, ',') from yx_pinglun where yx_mid=@p0", s.product.ToString()));
    }

    [Fact]
    public void BrandMallListsOpenShopsAndTheRecommendedOnesApart()
    {
        var s = ShopWithRatings();
        string frozenUser = Name("frozen");
        Sql.Exec("update yx_shop set yx_shopflag=0 where yx_shopid=@p0", Shop(Member(frozenUser, "冻结"), frozenUser, "冻结" + frozenUser));
        var html = new Browser().Get("shop.aspx");
        Assert.Contains("<title>品牌商城-", html);
        Assert.Contains(s.shop, html);
        Assert.DoesNotContain("冻结" + frozenUser, html);
        Assert.DoesNotContain(s.shop, html.Substring(0, html.IndexOf("id=\"shops\"")));
        Sql.Exec("update yx_shop set yx_shoptj=1 where yx_shopuser=@p0", s.user);
        html = new Browser().Get("shop.aspx");
        Assert.Contains(s.shop, html.Substring(0, html.IndexOf("id=\"shops\"")));
    }
}
