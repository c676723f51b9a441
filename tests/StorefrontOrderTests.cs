using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Member login (Yx_VipLogin.aspx -> login.aspx, Login_Stat.aspx), buying (Basket.aspx -> BasketNext.aspx),
// bidding (Basket_cj.aspx -> Basket_cjNext.aspx) and the order pages (OrderOk, OkOrderSave, orderSearch).
[Collection("site")]
public class StorefrontOrderTests
{
    // A member as VipReg registers one: the password stored as the upper-case hex MD5.
    static int Member(string name, string password = "pw123456")
    {
        var hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password)));
        return Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userpasswd, yx_she, yx_useremail) values (@p0, @p1, 1, @p0 || '@example.com') returning yx_userid", name, hash));
    }

    static int Product(string name, int seller, double price, int stock, int kind = 0, double step = 0) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid, yx_proprice, yx_kcnum, yx_gmcount, yx_yhdyf, yx_py, yx_kd, yx_ems, yx_progmfs, yx_projjfd, yx_veri, yx_zt, yx_addtime, yx_proyxq) values (@p0, @p1, @p2, @p3, 0, 2, 8, 12, 20, @p4, @p5, 1, 0, @p6, 30) returning yx_id",
            name, seller, price, stock, kind, step, DateTime.Now));

    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    static Browser LogIn(string name, string password = "pw123456")
    {
        var b = new Browser();
        b.Get("Yx_VipLogin.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPassword"] = password });
        return b;
    }

    // Basket.aspx draws the product and its form; the fields it writes without quotes (yx_id, news,
    // yx_yhdyf, yhfs and the address) are sent here as a browser sends them.
    static void Buy(Browser b, int product, int count, int delivery)
    {
        FromProductPage(b, product, "1,1", "Basket.aspx");
        b.Post(new Dictionary<string, string>
        {
            ["yx_id"] = product.ToString(), ["dwnum"] = count.ToString(), ["yx_yhdyf"] = "2", ["yhfs"] = delivery.ToString(), ["news"] = "0",
            ["yx_userproname"] = "张三", ["yx_userprotel"] = "010-12345678", ["yx_userproaddress"] = "北京路1号", ["yx_userpropost"] = "100000", ["yx_userpromoble"] = "13800000000",
        });
    }

    // The product page's link for its kind of sale: the template's showBuyType(kind, state) as ShowProduct calls it.
    static void FromProductPage(Browser b, int product, string call, string page)
    {
        b.Get("ShowProduct.aspx?YX_MID=" + product);
        Assert.Contains("showBuyType(" + call + ")", b.Html);
        b.Click(Regex.Match(b.Html, page + "[?]YX_[IM]+D=" + product).Value);
    }

    [Fact]
    public void AMemberLogsInThroughTheLoginPageAndLoginStatGreetsHimUntilHeLogsOut()
    {
        var name = Unique("login");
        var id = Member(name);
        var b = LogIn(name);
        Assert.EndsWith("vipuser/default_vip.aspx", b.Address.ToString());
        var cookie = b.Cookies.GetCookies(new Uri(SiteFixture.Url))["CHP_UserLogin"];
        Assert.Contains("CH_userid=" + id, cookie.Value);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_loginnum from yx_userinfo where yx_userid=@p0", id)));
        Assert.Contains("欢迎您，" + name, b.Get("Login_Stat.aspx"));
        b.Post(new Dictionary<string, string>(), "vipout", eventTarget: true);
        Assert.Contains("Yx_vipPassword", b.Get("Login_Stat.aspx"));
    }

    [Fact]
    public void WithTheForumOnTheLoginAlsoCreatesTheForumUserAndWritesTheForumCookie()
    {
        var name = Unique("forum");
        Member(name);
        Sql.Exec("update yx_webinfo set yx_bbsopen=1");
        try
        {
            var b = LogIn(name);
            Assert.Equal(1L, Sql.Scalar("select count(*) from dnt_users where username=@p0", name));
            Assert.Contains(b.Cookies.GetCookies(new Uri(SiteFixture.Url)), c => c.Name == "dnt" && c.Value.Contains("userid="));
        }
        finally { Sql.Exec("update yx_webinfo set yx_bbsopen=0"); }
    }

    [Fact]
    public void AWrongPasswordIsRefused()
    {
        var name = Unique("wrongpw");
        Member(name);
        var b = LogIn(name, "not-the-password");
        Assert.Contains("帐号错误或密码错误", b.Html);
        Assert.DoesNotContain(b.Cookies.GetCookies(new Uri(SiteFixture.Url)), c => c.Name == "CHP_UserLogin");
    }

    [Fact]
    public void AMemberBuysTwoProductsAndEachOrderRowHoldsPriceFreightAndAddress()
    {
        var buyer = Unique("buyer");
        var buyerId = Member(buyer);
        var seller = Member(Unique("seller"));
        var first = Product(Unique("商品甲"), seller, 10, 5);
        var second = Product(Unique("商品乙"), seller, 7.5, 3);
        var b = LogIn(buyer);
        Buy(b, first, 2, 2);
        Assert.Contains("订购成功", b.Html);
        Buy(b, second, 1, 3);
        Assert.Contains("订购成功", b.Html);

        Assert.Equal("20|12|2|张三|北京路1号|" + seller, Sql.Scalar("select yx_sumprice || '|' || yx_dgoodsprice || '|' || yx_sumcount || '|' || yx_rgoodsuser || '|' || yx_rgoodsaddr || '|' || yx_userid from yx_orderform where yx_reuserid=@p0 and yx_proid=@p1", buyerId, first));
        Assert.Equal("7.5|20|1", Sql.Scalar("select yx_sumprice || '|' || yx_dgoodsprice || '|' || yx_sumcount from yx_orderform where yx_reuserid=@p0 and yx_proid=@p1", buyerId, second));
        Assert.Equal("3|2", Sql.Scalar("select yx_kcnum || '|' || yx_xsnum from yx_product where yx_id=@p0", first));
        Assert.Contains(Directory.GetFiles("/tmp/yxshop-mail"), f => File.ReadAllText(f).Contains("To: " + buyer + "@example.com"));
    }

    [Fact]
    public void APurchaseOfLessThanOneUnitOrOverTheStockOrOfOnesOwnProductIsRefused()
    {
        var buyer = Unique("buyer");
        var buyerId = Member(buyer);
        var product = Product(Unique("商品丙"), Member(Unique("seller")), 10, 2);
        var own = Product(Unique("商品丁"), buyerId, 10, 2);
        var b = LogIn(buyer);
        Buy(b, product, 3, 1);
        Assert.Contains("当前只有2件库存", b.Html);
        Buy(b, product, -3, 1);
        Assert.Contains("请输入正确的数量", b.Html);
        Assert.Equal(2, Sql.Scalar("select yx_kcnum from yx_product where yx_id=@p0", product));
        Assert.Contains("你不能购卖自已的商品", b.Get("Basket.aspx?YX_ID=" + own));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_orderform where yx_reuserid=@p0", buyerId));
    }

    [Fact]
    public void ABidIsSavedAtTheCurrentPricePlusTheIncrement()
    {
        var bidder = Unique("bidder");
        var bidderId = Member(bidder);
        var lot = Product(Unique("拍品"), Member(Unique("seller")), 100, 1, kind: 1, step: 5);
        var b = LogIn(bidder);
        FromProductPage(b, lot, "3,1", "Basket_cj.aspx");
        Assert.Contains("name=dq_price value=105", b.Html);
        b.Post(new Dictionary<string, string> { ["dq_price"] = "105", ["yx_yhdyf"] = "2", ["yhfs"] = "2" });
        Assert.Contains("出价成功", b.Html);
        Assert.Equal("105|12", Sql.Scalar("select yx_reusercj || '|' || yx_dgoodsprice from yx_paipai where yx_proid=@p0 and yx_reuserid=@p1", lot, bidderId));
        Assert.Contains("name=dq_price value=110", b.Get("Basket_cj.aspx?YX_ID=" + lot));
    }

    [Fact]
    public void TheSavedOrderPageShowsTheOrderWithItsPaymentLinkAndTheSearchPageAsksForAnOrderNumber()
    {
        var html = new Browser().Get("OkOrderSave.aspx?order=20261213123&SumPri=56.5&Alipay=" + Uri.EscapeDataString("网银在线") + "&Tal=56.5&Post=2");
        Assert.Contains("订单号：20261213123", html);
        Assert.Contains("payonline/chinabank/Send.aspx?v_amount=56.5&v_oid=20261213123", html);
        Assert.Contains("VipUser/Yx_OderSearch.aspx", new Browser().Get("orderSearch.aspx"));
    }

    // The admin switches the site's 网银在线 account on (admin/Matches/YX_OnlineHK.aspx); the delivery
    // types are db/'s: 快递 is id 3 (first kg 12, each further kg 5).
    [Fact]
    public void AMemberFillsTheBasketFromTwoProductPagesChecksOutWithADeliveryTypeAndSeesTheOrderWithBothLines()
    {
        var admin = AdminLogin.As();
        admin.Get("admin/Matches/YX_OnlineHK.aspx");
        admin.Post(new Dictionary<string, string> { ["CheckBox2"] = "on" }, "Button2");
        var buyer = Unique("cart");
        Member(buyer);
        var seller = Member(Unique("seller"));
        int first = Product(Unique("篮甲"), seller, 12, 5), second = Product(Unique("篮乙"), seller, 3.5, 9);
        Sql.Exec("update yx_product set yx_proweight=2 where yx_id in (@p0, @p1)", first, second);
        var b = LogIn(buyer);
        foreach (var product in new[] { first, second })
        {
            b.Get("ShowProduct.aspx?YX_MID=" + product);
            Assert.Contains("showBuyType(1,1)", b.Html);
            Assert.Contains("ShoppingCart.aspx\" method=\"get\"><input type=\"hidden\" name=\"Action\" value=\"Add\"><input type=\"hidden\" name=\"YX_ID\" value=\"" + product + "\">", b.Html);
            b.Click("ShoppingCart.aspx?Action=Add&YX_ID=" + product + "&num=2");
        }
        b.Post(new Dictionary<string, string> { ["num_" + first] = "3" });
        Assert.Contains("name=\"num_" + first + "\" value=\"3\"", b.Html);
        Assert.Contains("商品总价：43元", b.Html);
        Assert.Contains("name=\"1_rid\" value=\"网银在线\"", b.Html);
        Assert.Contains("name=\"2_rid\" value=\"3\">快递", b.Html);
        b.Post(new Dictionary<string, string> { ["shr"] = "李雷", ["Post"] = "200000", ["Email"] = "l@example.com", ["Tel"] = "021-1234", ["addr"] = "南京路9号|2弄", ["BZ"] = "", ["1_rid"] = "网银在线", ["2_rid"] = "3" }, formIndex: 1);
        Assert.Contains("快递(27元)", b.Html);
        Assert.Contains("<td>总费用：</td><td>70元</td>", b.Html);
        b.Post(new Dictionary<string, string>());
        Assert.Contains("payonline/chinabank/Send.aspx?v_amount=70", b.Html);

        var order = (string)Sql.Scalar("select yx_orderformid from yx_orderform where yx_orderuser=@p0", buyer);
        Assert.Equal("南京路9号|2弄|70|网银在线|27", Sql.Scalar("select yx_rgoodsaddr || '|' || yx_sumprice || '|' || yx_paymenttype || '|' || yx_dgoodsprice from yx_orderform where yx_orderformid=@p0", order));
        Assert.Equal("3,2", Sql.Scalar("select string_agg(yx_orderpronum::text, ',' order by yx_proid) from yx_shoping where yx_orderid=@p0", order));
        Assert.Equal("2|7", Sql.Scalar("select string_agg(yx_kcnum::text, '|' order by yx_id) from yx_product where yx_id in (@p0, @p1)", first, second));
        Assert.Contains(order, b.Get("VipUser/Yx_VipOder.aspx"));
        var search = b.Click("Yx_OderSearch.aspx?type=1&id=" + order);
        Assert.Contains(Sql.Scalar("select yx_productname from yx_product where yx_id=@p0", first).ToString(), search);
        Assert.Contains(Sql.Scalar("select yx_productname from yx_product where yx_id=@p0", second).ToString(), search);
        Sql.Exec("update yx_onlinepayment set yx_hankok=0 where yx_id=2");
    }

    // After a saved order the session still holds the checkout's figures (TempArr) but no basket.
    [Fact]
    public void SavingTheOrderAgainAfterItWasSavedIsRefusedAndWritesNoOrder()
    {
        var buyer = Unique("again");
        Member(buyer);
        var product = Product(Unique("再甲"), Member(Unique("seller")), 9, 5);
        var b = LogIn(buyer);
        b.Get("ShoppingCart.aspx?Action=Add&YX_ID=" + product + "&num=1");
        b.Post(new Dictionary<string, string> { ["shr"] = "韩梅", ["Post"] = "200000", ["Email"] = "h@example.com", ["Tel"] = "021-1", ["addr"] = "南京路1号", ["BZ"] = "", ["1_rid"] = "网银在线", ["2_rid"] = "2" }, formIndex: 1);
        b.Post(new Dictionary<string, string>());
        Assert.Contains("OkOrderSave.aspx", b.Address.ToString());
        for (var i = 0; i < 10; i++) Assert.Contains("请选择商品", b.Get("OrderOk.aspx?flag=SaveOrder"));
        // The checkout form sent again without a basket is refused too.
        Assert.Contains("请选择商品", MemberOrderTests.PostTo(b, "OrderOk.aspx?flag=Add", new Dictionary<string, string> { ["shr"] = "韩梅", ["1_rid"] = "网银在线", ["2_rid"] = "2" }));
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_orderform where yx_orderuser=@p0", buyer));
    }
}
