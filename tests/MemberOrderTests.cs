using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Member centre, part 3 (VipUser/): an order's state for buyer and seller (Pay_state_info), the
// member's cart orders (Yx_VipOder, Yx_OderSearch), the delivery address (Yx_ProVipInfo), ratings
// (yx_cerdpj, yx_cerditedit, yx_cerdit), payment settings (YX_alipay) and bank accounts (my_bankmng).
[Collection("site")]
public class MemberOrderTests
{
    static int Member(string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userpasswd, yx_she, yx_useremail) values (@p0, @p1, 1, @p0 || '@example.com') returning yx_userid",
            name, Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("pw123456")))));

    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    static Browser LogIn(string name)
    {
        var b = new Browser();
        b.Get("Yx_VipLogin.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPassword"] = "pw123456" });
        return b;
    }

    record Deal(Browser Buyer, Browser Seller, int BuyerId, int SellerId, int Product, int Order);

    // The buyer orders two pieces at 10 (express, freight 12) of a stock of 5 through the storefront and
    // follows the page BasketNext sends him to; the seller logs in too.
    static Deal Ordered()
    {
        var seller = Unique("oseller");
        var sellerId = Member(seller);
        var product = PaymentGatewayTests.Product(sellerId);
        var b = new Browser();
        var order = PaymentGatewayTests.Order(product, b);
        PaymentGatewayTests.OrderPage(b);
        var buyerId = Convert.ToInt32(Sql.Scalar("select yx_reuserid from yx_orderform where yx_id=@p0", order));
        return new Deal(b, LogIn(seller), buyerId, sellerId, product, order);
    }

    static string StatePage(Deal d, bool seller = false) =>
        (seller ? d.Seller : d.Buyer).Get("VipUser/Pay_state_info.aspx?orderid=" + d.Order + "&YX_proID=" + d.Product + (seller ? "&usertype=1" : ""));

    // The state buttons of Pay_state_info go to location.href='...'.
    static string Click(Browser b, string button)
    {
        var url = Regex.Match(b.Html, "location.href='([^']*)';\" value=\"" + button + "\"").Groups[1].Value;
        Assert.NotEqual("", url);
        return b.Get(new Uri(b.Address, url).ToString());
    }

    // A form whose action its script sets (the seller's shipping form) or whose hidden fields are written
    // without quotes (the rating forms): posted with the browser's cookies.
    internal static string PostTo(Browser b, string url, Dictionary<string, string> fields)
    {
        using var http = new HttpClient(new HttpClientHandler { CookieContainer = b.Cookies });
        return http.PostAsync(new Uri(b.Address, url), new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
    }

    static int State(int order) => Convert.ToInt32(Sql.Scalar("select yx_orderstart from yx_orderform where yx_id=@p0", order));

    [Fact]
    public void BuyerAndSellerFollowAStorefrontOrderFromPaymentToItsEnd()
    {
        var d = Ordered();
        Assert.Contains("应付金额：</TD><TD class=tdhead>32", d.Buyer.Html);
        Assert.Equal(1, State(d.Order));
        Click(d.Buyer, "买家付款");
        Assert.Contains("付款后即时与卖方联系", d.Buyer.Html);
        Assert.Equal(2, State(d.Order));

        var page = StatePage(d, seller: true);
        Assert.Contains("买家信息", page);
        var ship = Regex.Match(page, "ydfrm.action=\"([^\"]*)\"").Groups[1].Value;
        Assert.Contains("发货成功", PostTo(d.Seller, ship, new Dictionary<string, string> { ["fhsj"] = "2026-12-14", ["dhsj"] = "2026-12-16", ["ydgs"] = "顺丰快递", ["lxfs"] = "13900000000" }));
        Assert.Equal(3, State(d.Order));

        page = StatePage(d);
        Assert.Contains("value=\"顺丰快递\"", page);
        Click(d.Buyer, "买家确认");
        Assert.Equal(4, State(d.Order));
        StatePage(d);
        Click(d.Buyer, "完成交易");
        Assert.Equal(5, State(d.Order));
        Assert.Contains("此笔交易已成功完成", StatePage(d, seller: true));
    }

    [Fact]
    public void TheSiteEscrowDebitsTheBuyersBalanceAndRefusesAShortOne()
    {
        var d = Ordered();
        var escrow = Regex.Match(d.Buyer.Html, "<a href=(\\?falg=[^>]*)>官方担保</a>").Groups[1].Value;
        Sql.Exec("update yx_userinfo set yx_money=15 where yx_userid=@p0", d.BuyerId);
        Assert.Contains("帐户余额不足", d.Buyer.Get(new Uri(d.Buyer.Address, escrow).ToString()));
        Sql.Exec("update yx_userinfo set yx_money=100 where yx_userid=@p0", d.BuyerId);
        Assert.Contains("通过官方担保支付成功", d.Buyer.Get(new Uri(d.Buyer.Address, escrow).ToString()));
        Assert.Equal("80|2|1", Sql.Scalar("select u.yx_money || '|' || o.yx_orderstart || '|' || o.yx_zftype from yx_userinfo u, yx_orderform o where u.yx_userid=@p0 and o.yx_id=@p1", d.BuyerId, d.Order));
    }

    [Fact]
    public void OnlyTheBuyerPaysAndConfirmsAndOnlyTheSellerShips()
    {
        var d = Ordered();
        Assert.Contains("自己不能向自己支付", d.Seller.Get("VipUser/Pay_state_info.aspx?orderid=" + d.Order + "&falg=otherpay"));
        Assert.Contains("你不是卖家无权改变状态", d.Buyer.Get("VipUser/Pay_state_info.aspx?orderid=" + d.Order + "&falg=send"));
        Assert.Contains("你不是买家无权改变状态", d.Seller.Get("VipUser/Pay_state_info.aspx?orderid=" + d.Order + "&falg=rel"));
        Assert.Equal(1, State(d.Order));
    }

    [Fact]
    public void ClosingAnOrderPutsItsPiecesBackInStock()
    {
        var d = Ordered();
        Assert.Equal("3|2", Sql.Scalar("select yx_kcnum || '|' || yx_xsnum from yx_product where yx_id=@p0", d.Product));
        Assert.Contains("此笔交易已关闭", Click(d.Buyer, "关闭交易"));
        Assert.Equal(6, State(d.Order));
        Assert.Equal("5|0", Sql.Scalar("select yx_kcnum || '|' || yx_xsnum from yx_product where yx_id=@p0", d.Product));
    }

    // A finished order as BasketNext writes it and Pay_state_info ends it.
    static (Browser buyer, Browser seller, int buyerId, int sellerId, int order, string product) Finished()
    {
        string buyer = Unique("rbuyer"), seller = Unique("rseller");
        int buyerId = Member(buyer), sellerId = Member(seller);
        var name = Unique("评价商品");
        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid, yx_proprice, yx_kcnum) values (@p0, @p1, 10, 5) returning yx_id", name, sellerId));
        var order = Convert.ToInt32(Sql.Scalar("insert into yx_orderform (yx_orderformid, yx_proid, yx_proname, yx_userid, yx_reuserid, yx_sumprice, yx_sumcount, yx_orderdate, yx_ok, yx_orderstart) values (@p0, @p1, @p2, @p3, @p4, '10', 1, @p5, 1, 5) returning yx_id",
            Unique("R"), product, name, sellerId, buyerId, DateTime.Now));
        return (LogIn(buyer), LogIn(seller), buyerId, sellerId, order, name);
    }

    static Dictionary<string, string> RatingForm(Browser b, string kind, string content)
    {
        var form = Browser.FormFields(b.Html);
        foreach (Match m in Regex.Matches(b.Html, "<input type=hidden value=(\\w*) name=(\\w+)>")) form[m.Groups[2].Value] = m.Groups[1].Value;
        form["YX_pjtype"] = kind;
        form["YX_sellcontent"] = content;
        return form;
    }

    [Fact]
    public void BuyerAndSellerRateEachOtherAndTheCreditsAreCounted()
    {
        var r = Finished();
        var list = r.buyer.Get("VipUser/yx_cerdpj.aspx");
        Assert.Contains("action=pj&amp;orderid=" + r.order + "'", list);
        r.buyer.Get("VipUser/yx_cerdpj.aspx?action=pj&orderid=" + r.order);
        Assert.Contains("<span id=\"Label2\"><a href=../showProduct.aspx?YX_MID=", r.buyer.Html);
        var done = PostTo(r.buyer, "yx_cerdpj.aspx?Action=insert", RatingForm(r.buyer, "好评", "卖家发货很快"));
        Assert.Contains("评价成功", done);

        Assert.Contains("action=pj2&amp;orderid=" + r.order + "'", r.seller.Get("VipUser/yx_cerdpj.aspx"));
        r.seller.Get("VipUser/yx_cerdpj.aspx?action=pj2&orderid=" + r.order);
        done = PostTo(r.seller, "yx_cerdpj.aspx?Action=insert2", RatingForm(r.seller, "差评", "买家付款太慢"));
        Assert.Contains("location.href='yx_cerditedit.aspx'", done);

        Assert.Equal("2|好评|5", Sql.Scalar("select yx_selltype || '|' || yx_pjtype || '|' || yx_lxfs from yx_sell where yx_selluserid=@p0 and yx_userid=@p1", r.sellerId, r.buyerId));
        Assert.Equal("1|差评", Sql.Scalar("select yx_selltype || '|' || yx_pjtype from yx_sell where yx_selluserid=@p0 and yx_userid=@p1", r.buyerId, r.sellerId));
        Assert.Equal("1|0", Sql.Scalar("select yx_credit || '|' || yx_bcredit from yx_userinfo where yx_userid=@p0", r.sellerId));
        Assert.Equal("0|-1", Sql.Scalar("select yx_credit || '|' || yx_bcredit from yx_userinfo where yx_userid=@p0", r.buyerId));
        Assert.Equal("1|1", Sql.Scalar("select yx_ispj || '|' || yx_ispj2 from yx_orderform where yx_id=@p0", r.order));
        Assert.DoesNotContain("orderid=" + r.order + "'", r.buyer.Get("VipUser/yx_cerdpj.aspx"));
    }

    [Fact]
    public void TheCreditPagesCountRatingsByKindAndPeriodAndListThem()
    {
        var r = Finished();
        void Rating(int from, int to, int type, string kind, string text, int daysAgo) =>
            Sql.Exec("insert into yx_sell (yx_userid, yx_proid, yx_selluserid, yx_sellcontent, yx_selltype, yx_pjtype, yx_selldate) values (@p0, (select yx_proid from yx_orderform where yx_id=@p5), @p1, @p2, @p3, @p4, @p6)",
                from, to, text, type, kind, r.order, DateTime.Now.AddDays(-daysAgo));
        Rating(r.buyerId, r.sellerId, 2, "好评", "好卖家一", 1);
        Rating(r.buyerId, r.sellerId, 2, "好评", "好卖家二", 20);
        Rating(r.buyerId, r.sellerId, 2, "差评", "差卖家", 2);
        Rating(r.sellerId, r.buyerId, 1, "中评", "中买家", 3);
        Sql.Exec("update yx_userinfo set yx_credit=7 where yx_userid=@p0", r.sellerId);

        var html = r.seller.Get("VipUser/yx_cerditedit.aspx");
        var seller = Regex.Replace(html.Substring(html.IndexOf("卖家信用度"), html.IndexOf("买家信用度") - html.IndexOf("卖家信用度")), "<[^>]*>|&nbsp;|\\s+", " ");
        Assert.Matches("卖家信用度 +7 +好评率: +66.67% +差评率: ?33.33%", seller);
        Assert.Matches("过去1周 +1 +0 +1 +2 .*过去1个月 +1 +0 +0 +1 .*评价总数 +2 +0 +1 +3", seller);
        Assert.Contains("待评价的交易：1", html);

        var grid = Regex.Match(r.seller.Get("VipUser/yx_cerditedit.aspx?action=1&cerdit=14&data=14"), "<table[^>]*id=\"DataG\".*?</table>", RegexOptions.Singleline).Value;
        Assert.Contains("好卖家一", grid);
        Assert.Contains("好卖家二", grid);
        Assert.DoesNotContain("差卖家", grid);

        grid = Regex.Match(r.seller.Get("VipUser/yx_cerdit.aspx?action=3"), "<table[^>]*id=\"DataG\".*?</table>", RegexOptions.Singleline).Value;
        Assert.Contains("差卖家", grid);
        grid = Regex.Match(r.buyer.Get("VipUser/yx_cerdit.aspx?action=1"), "<table[^>]*id=\"DataG\".*?</table>", RegexOptions.Singleline).Value;
        Assert.Contains("中买家", grid);
        Assert.DoesNotContain("卖家一", grid);
        Assert.Contains("<title>评价记录", r.buyer.Get("VipUser/yx_cerdit.aspx"));
    }

    [Fact]
    public void TheMembersCartOrdersAreListedAndOneOpensWithItsLines()
    {
        var name = Unique("cart");
        Member(name);
        var number = Unique("N");
        // An order as OrderOk saves the basket (no page here fills the basket); with a product name, which
        // the back office's order ranking needs.
        Sql.Exec("insert into yx_orderform (yx_orderformid, yx_orderuser, yx_proname, yx_sumprice, yx_orderdate, yx_rgoodsuser, yx_rgoodsemail, yx_rgoodstel, yx_rgoodsaddr, yx_rgoodscode, yx_rgoodsfy, yx_ok) values (@p0, @p1, '购物车商品', '56.5', @p2, '李四', 'li@example.com', '020-1234', '广州路2号', '510000', '请尽快发货', 1)", number, name, DateTime.Now);
        Sql.Exec("insert into yx_shoping (yx_orderid, yx_user, yx_probianma, yx_proname, yx_proid, yx_orderpronum, yx_price, yx_shopprice) values (@p0, @p1, 'BM01', '购物车商品', 1, 2, 30, 24.25)", number, name);
        var b = LogIn(name);
        var list = b.Get("VipUser/Yx_VipOder.aspx");
        Assert.Contains("<td align='center'>56.5</td>", list);
        var detail = b.Get("VipUser/" + Regex.Match(list, "href='(Yx_OderSearch.aspx[^']*)'").Groups[1].Value);
        Assert.Contains("<td>广州路2号</td>", detail);
        Assert.Contains("<td>56.50 元</td>", detail);
        Assert.Contains(">购物车商品</td>", detail);

        var other = Unique("other");
        Member(other);
        Assert.Contains("无此订单号", LogIn(other).Get("VipUser/Yx_OderSearch.aspx?type=1&id=" + number));
    }

    [Fact]
    public void TheDeliveryAddressIsSavedAndShownAgain()
    {
        var name = Unique("addr");
        var id = Member(name);
        var b = LogIn(name);
        b.Get("VipUser/Yx_ProVipInfo.aspx");
        b.Post(new Dictionary<string, string> { ["vippname"] = "王五", ["vippaddr"] = "上海路3号", ["vippemail"] = "w@example.com", ["vipppost"] = "200000", ["vipptel"] = "021-5555" });
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("王五|上海路3号|200000", Sql.Scalar("select yx_productperson || '|' || yx_productaddr || '|' || yx_productcode from yx_userinfo where yx_userid=@p0", id));
        Assert.Contains("value=\"上海路3号\"", b.Get("VipUser/Yx_ProVipInfo.aspx"));
    }

    [Fact]
    public void PaymentSettingsAreSavedAndShownAgainUnchanged()
    {
        var name = Unique("alipay");
        var id = Member(name);
        var b = LogIn(name);
        b.Get("VipUser/YX_alipay.aspx");
        var settings = new Dictionary<string, string> { ["TextBox7"] = "pay@example.com", ["Text_key"] = "k123", ["Text_partner"] = "2088", ["TextBox1"] = "1200001", ["TextBox2"] = "tenkey", ["TextBox3"] = "10001", ["CheckBox1"] = "on" };
        b.Post(settings, "Button1");
        Assert.Contains("操作成功", b.Html);
        const string saved = "pay@example.com|1|k123|2088|1200001|tenkey|10001";
        const string row = "select yx_adiuser || '|' || yx_hankok || '|' || yx_hankuser || '|' || yx_hankxx || '|' || yx_caifutonguser || '|' || yx_caifutongkey || '|' || yx_caifutongzh from yx_onlinepayment where yx_userid=@p0 and yx_hankname='支付宝'";
        Assert.Equal(saved, Sql.Scalar(row, id));

        b.Get("VipUser/YX_alipay.aspx");
        Assert.Equal("1200001|tenkey", Browser.FormFields(b.Html)["TextBox1"] + "|" + Browser.FormFields(b.Html)["TextBox2"]);
        b.Post(new Dictionary<string, string>(), "Button1");
        Assert.Equal(saved, Sql.Scalar(row, id));
        Assert.Contains("pay@example.com", b.Get("VipUser/Default_vip.aspx"));

        b.Get("VipUser/YX_alipay.aspx");
        b.Post(new Dictionary<string, string> { ["Text_key"] = "k999", ["Text_partner"] = "" }, "Button1");
        Assert.Contains("提现设置不完整", b.Html);
        Assert.Equal(saved, Sql.Scalar(row, id));
    }

    [Fact]
    public void BankAccountsAreAddedListedAndOnlyTheMembersTickedOnesDeleted()
    {
        var name = Unique("bank");
        var id = Member(name);
        var b = LogIn(name);
        b.Get("VipUser/my_bankmng.aspx?action=add");
        var card = Unique("6222");
        b.Post(new Dictionary<string, string> { ["ddl1"] = "中国银行", ["account"] = card, ["Text_name"] = "赵六" }, "add");
        Assert.Contains("银行账号添加成功", b.Html);
        var mine = Convert.ToInt32(Sql.Scalar("select yx_id from yx_bankcard where yx_userid=@p0 and yx_bankname='中国银行' and yx_cardno=@p1 and yx_name='赵六'", id, card));
        b.Get("VipUser/my_bankmng.aspx?action=add");
        b.Post(new Dictionary<string, string> { ["ddl1"] = "中国银行", ["account"] = card, ["Text_name"] = "赵六" }, "add");
        Assert.Contains("银行账号不允许重复", b.Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_bankcard where yx_cardno=@p0", card));
        var list = b.Get("VipUser/my_bankmng.aspx");
        Assert.Contains("<td>" + card + "</td>", list);

        var others = Convert.ToInt32(Sql.Scalar("insert into yx_bankcard (yx_bankname, yx_cardno, yx_name, yx_userid) values ('招商银行', @p0, '别人', @p1) returning yx_id", Unique("6225"), Member(Unique("bank"))));
        b.Post(new Dictionary<string, string>(), "Button1");
        Assert.Contains("请选择要删除的银行账号", b.Html);
        b.Get("VipUser/my_bankmng.aspx");
        b.Post(new Dictionary<string, string> { ["YX_CH"] = mine + "," + others }, "Button1");
        Assert.DoesNotContain(card, b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_bankcard where yx_id=@p0", mine));
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_bankcard where yx_id=@p0", others));
    }
}
