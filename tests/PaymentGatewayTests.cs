using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

// The payment pages: Tenpay escrow (payonline/tenpay_med: md5_pay, paynotify, payshow) and ChinaBank
// (payonline/chinabank: Send, Receive, AutoReceive). The test plays the gateway: it checks the signed
// request itself and calls the return and notify pages with replies it signs.
[Collection("site")]
public class PaymentGatewayTests
{
    const string TenpayKey = "tenpay-site-key"; // web.config appSettings TenpayKey

    static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));

    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    static int Member(string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userpasswd, yx_she, yx_useremail) values (@p0, @p1, 1, @p0 || '@example.com') returning yx_userid", name, Md5("pw123456")));

    // A product of the seller at 10 (post 8, express 12, EMS 20).
    internal static int Product(int seller) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid, yx_proprice, yx_kcnum, yx_gmcount, yx_yhdyf, yx_py, yx_kd, yx_ems, yx_progmfs, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_jyfs) values (@p0, @p1, 10, 5, 0, 2, 8, 12, 20, 0, 1, 0, @p2, 30, 0) returning yx_id", Unique("支付商品"), seller, DateTime.Now));

    // A new buyer logs in (in b) and orders two pieces of the product by express (freight 12) through the
    // storefront; returns the order's YX_ID.
    internal static int Order(int product, Browser b = null)
    {
        var buyer = Unique("payer");
        var buyerId = Member(buyer);
        b ??= new Browser();
        b.Get("Yx_VipLogin.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_vipName"] = buyer, ["Yx_vipPassword"] = "pw123456" });
        b.Get("Basket.aspx?YX_ID=" + product);
        b.Post(new Dictionary<string, string>
        {
            ["yx_id"] = product.ToString(), ["dwnum"] = "2", ["yx_yhdyf"] = "2", ["yhfs"] = "2", ["news"] = "0",
            ["yx_userproname"] = "张三", ["yx_userprotel"] = "010-12345678", ["yx_userproaddress"] = "北京路1号", ["yx_userpropost"] = "100000", ["yx_userpromoble"] = "13800000000",
        });
        Assert.Contains("订购成功", b.Html);
        return Convert.ToInt32(Sql.Scalar("select yx_id from yx_orderform where yx_reuserid=@p0", buyerId));
    }

    // The buyer of Order goes on from "订购成功" to the order page (VipUser/Pay_state_info).
    internal static string OrderPage(Browser b) => b.Get(Regex.Match(b.Html, "location.href='([^']*)'").Groups[1].Value);

    // The order page's 财付通 (中介担保) link to payonline/tenpay_med/md5_pay.aspx.
    const string EscrowLink = "href=([^ ]*md5_pay.aspx[^ ]*) target=_blank title=\"[(]中介担保[)]\">财付通";

    // The logged-in seller sells a fixed-price product at 10 (post 8, express 12, EMS 20) in the class through
    // the given way (cSendType) on YX_sell_type; returns the form that offered the ways.
    static string Sell(Browser s, int cls, string title, string way) =>
        MemberShopTests.Sell(s, 1, cls, new Dictionary<string, string> { ["stitle"] = title, ["content"] = "说明", ["dwNum"] = "5", ["dwPrice_bin"] = "10", ["cTransportType"] = "2", ["dwNormalMailPrice"] = "8", ["dwExpressMailPrice"] = "12", ["dwEMSMailPrice"] = "20", ["cSendType"] = way });

    static int OrderState(int order) => Convert.ToInt32(Sql.Scalar("select yx_orderstart from yx_orderform where yx_id=@p0", order));

    // Tenpay's reply (notify or return): the fields in the signed order, then sign.
    static string TenpayReply(string page, string seller, int order, string key)
    {
        var fields = new[] { ("cmdno", "12"), ("retcode", "0"), ("status", "3"), ("seller", seller), ("cft_tid", "T" + order), ("total_fee", "3200"), ("transport_fee", "1200"), ("mch_vno", order.ToString()) };
        var sign = Md5(string.Join("&", fields.Select(f => f.Item1 + "=" + f.Item2)) + "&key=" + key);
        return new Browser().Get("payonline/tenpay_med/" + page + "?" + string.Join("&", fields.Select(f => f.Item1 + "=" + Uri.EscapeDataString(f.Item2))) + "&sign=" + sign);
    }

    // A seller enters his Tenpay (QQ) and 网银在线 accounts in the member centre and sells a product through
    // 财付通: with the shipped YX_GuaOpen (1) the order page links the escrow payment beside 官方担保, which
    // pays a second order from the balance; his product sold through 网银支付 links ChinaBank's signed form.
    [Fact]
    public void TenpayPayFromTheOrderPageBuildsTheSignedEscrowRequestAndTheNotificationMarksTheOrderPaid()
    {
        var name = Unique("tseller");
        var seller = MemberShopTests.Seller(name);
        var cls = MemberShopTests.Class(Unique("类"));
        var account = new Random().Next(10000, 99999999).ToString();
        var s = MemberShopTests.LogIn(name);
        s.Get("VipUser/YX_alipay.aspx");
        s.Post(new Dictionary<string, string> { ["TextBox3"] = account, ["Text_key"] = "cb-" + account, ["Text_partner"] = "20001", ["CheckBox1"] = "on" }, "Button1");
        int Sold(string way)
        {
            var title = Unique("支付商品");
            Assert.Contains("value = " + way + "  name=cSendType", Sell(s, cls, title, way));
            Assert.Contains("商品发布成功", s.Html);
            return Convert.ToInt32(Sql.Scalar("select yx_id from yx_product where yx_productname=@p0", title));
        }
        var product = Sold("6");

        var b = new Browser();
        var order = Order(product, b);
        OrderPage(b);
        Assert.Contains("财付通支付&nbsp;&nbsp;&nbsp;<font color=red>官方担保</font>", b.Html);
        Assert.Contains(">官方担保</a>", b.Html);
        b.Click(Regex.Match(b.Html, EscrowLink).Groups[1].Value);
        b.Post(new Dictionary<string, string>(), "btPay");
        Assert.StartsWith("http://127.0.0.1:8080/payonline/gateway/tenpay?", b.Address.ToString());
        var q = HttpUtility.ParseQueryString(b.Address.Query);
        Assert.Equal((account, order.ToString(), "2000", "1200"), (q["seller"], q["mch_vno"], q["mch_price"], q["transport_fee"]));
        var names = new[] { "cmdno", "encode_type", "seller", "mch_vno", "mch_name", "mch_price", "transport_fee", "mch_desc", "mch_returl", "show_url" };
        Assert.Equal(Md5(string.Join("&", names.Select(n => n + "=" + q[n])) + "&key=" + TenpayKey), q["sign"]);
        Assert.EndsWith("payonline/tenpay_med/paynotify.aspx", q["mch_returl"]);

        Assert.Contains("retcode:0", TenpayReply("paynotify.aspx", account, order, TenpayKey));
        Assert.Equal(2, OrderState(order));

        var second = new Browser();
        var secondOrder = Order(product, second);
        Sql.Exec("update yx_userinfo set yx_money=50 where yx_userid=(select yx_reuserid from yx_orderform where yx_id=@p0)", secondOrder);
        OrderPage(second);
        Assert.Contains("通过官方担保支付成功", second.Click(Regex.Match(second.Html, "<a href=(\\?falg=guarantee[^>]*)>官方担保</a>").Groups[1].Value));
        Assert.Equal(2, OrderState(secondOrder));

        var bank = new Browser();
        var bankOrder = Order(Sold("5"), bank);
        OrderPage(bank);
        var form = Browser.FormFields(bank.Click(Regex.Match(bank.Html, "href=([^ ]*chinabank/Send.aspx[^ ]*) target=_blank>网银在线").Groups[1].Value));
        Assert.Equal(("20001", bankOrder.ToString(), "20"), (form["v_mid"], form["v_oid"], form["v_amount"]));
        Assert.Equal(Md5("20CNY" + bankOrder + "20001" + form["v_url"] + "cb-" + account), form["v_md5info"]);
    }

    // The sell form offers each way a seller's accounts allow once, then the offline ways once: a seller with
    // only a Tenpay QQ account sells through 财付通, whose order page links the escrow payment; one with only
    // an Alipay account gets 支付宝.
    [Fact]
    public void ASellerWithOnlyAQqOrAlipayAccountIsOfferedItOnceBesideTheOfflineWays()
    {
        var cls = MemberShopTests.Class(Unique("类"));
        var title = Unique("支付商品");
        string[] Ways(string field, string way)
        {
            var name = Unique("wseller");
            MemberShopTests.Seller(name);
            var s = MemberShopTests.LogIn(name);
            s.Get("VipUser/YX_alipay.aspx");
            Assert.Contains("操作成功", s.Post(new Dictionary<string, string> { [field] = new Random().Next(10000, 99999999).ToString(), ["CheckBox1"] = "on" }, "Button1"));
            var form = Sell(s, cls, title + field, way);
            return Regex.Matches(form, "value = (\\d) +name=cSendType").Select(m => m.Groups[1].Value).ToArray();
        }
        Assert.Equal(new[] { "4", "1", "2", "3" }, Ways("TextBox7", "4"));
        Assert.Equal(new[] { "6", "1", "2", "3" }, Ways("TextBox3", "6"));
        var product = Convert.ToInt32(Sql.Scalar("select yx_id from yx_product where yx_productname=@p0 and yx_jyfs=6", title + "TextBox3"));

        var b = new Browser();
        var order = Order(product, b);
        OrderPage(b);
        Assert.Contains("btPay", b.Click(Regex.Match(b.Html, EscrowLink).Groups[1].Value));
        Assert.EndsWith("payonline/tenpay_med/md5_pay.aspx?type=1&id=" + order, b.Address.ToString());
    }

    [Fact]
    public void TenpayRepliesWithAWrongSignChangeNothingAndTheReturnPageShowsAPaidOrder()
    {
        var seller = Member(Unique("tseller"));
        var order = Order(Product(seller));
        Assert.Contains("认证签名失败", TenpayReply("payshow.aspx", "123", order, "not-the-key"));
        Assert.DoesNotContain("retcode:", TenpayReply("paynotify.aspx", "123", order, "not-the-key"));
        Assert.Equal(0, OrderState(order));
        Assert.Contains("支付成功", TenpayReply("payshow.aspx", "123", order, TenpayKey));
        Assert.Equal(2, OrderState(order));
    }

    // ChinaBank's reply to v_url (Receive) or its notification (AutoReceive with v_url's query).
    static string ChinaBankReply(string page, string query, string oid, string amount, string key) =>
        new Browser().Get("payonline/chinabank/" + page + "?" + query + "&v_oid=" + oid + "&v_pstatus=20&v_pstring=" + Uri.EscapeDataString("支付成功") + "&v_pmode=bank&v_amount=" + amount + "&v_moneytype=CNY&v_md5str=" + Md5(oid + "20" + amount + "CNY" + key));

    [Fact]
    public void ChinaBankSendSignsTheOrderAmountAndASignedNotificationMarksTheOrderPaid()
    {
        var seller = Member(Unique("cseller"));
        var key = Unique("cbkey");
        Sql.Exec("insert into yx_onlinepayment (yx_hankname, yx_hankuser, yx_hankxx, yx_userid) values ('支付宝', @p0, '20001', @p1)", key, seller);
        var order = Order(Product(seller));

        var form = Browser.FormFields(new Browser().Get("payonline/chinabank/Send.aspx?falg=user&v_oid=" + order));
        Assert.Equal(("20001", order.ToString(), "20", "CNY"), (form["v_mid"], form["v_oid"], form["v_amount"], form["v_moneytype"]));
        Assert.EndsWith("payonline/chinabank/Receive.aspx?falg=user&userid=" + order, form["v_url"]);
        Assert.Equal(Md5("20CNY" + order + "20001" + form["v_url"] + key), form["v_md5info"]);

        var query = new Uri(form["v_url"]).Query.TrimStart('?');
        Assert.Equal("error", ChinaBankReply("AutoReceive.aspx", query, order.ToString(), "20", "not-the-key"));
        Assert.Contains("校验结果：error", ChinaBankReply("Receive.aspx", query, order.ToString(), "20", "not-the-key"));
        Assert.Equal(0, OrderState(order));
        Assert.Equal("ok", ChinaBankReply("AutoReceive.aspx", query, order.ToString(), "20", key));
        Assert.Equal(2, OrderState(order));
        Assert.Contains("校验结果：ok", ChinaBankReply("Receive.aspx", query, order.ToString(), "20", key));
    }

    [Fact]
    public void AChinaBankTopUpRaisesTheMembersBalanceOnce()
    {
        var member = Member(Unique("topup"));
        var key = Unique("sitekey");
        Sql.Exec("update yx_onlinepayment set yx_hankuser=@p0, yx_hankxx='30002' where yx_id=2", key);
        var oid = Unique("W");
        Sql.Exec("insert into yx_worth (yx_orderid, yx_userid, yx_money) values (@p0, @p1, 100.5)", oid, member);

        var form = Browser.FormFields(new Browser().Get("payonline/chinabank/Send.aspx?v_oid=" + oid + "&v_amount=100.5&userid=" + member));
        Assert.Equal(Md5("100.5CNY" + oid + "30002" + form["v_url"] + key), form["v_md5info"]);
        var query = new Uri(form["v_url"]).Query.TrimStart('?');

        Assert.Equal("error", ChinaBankReply("AutoReceive.aspx", query, oid, "100.5", "not-the-key"));
        Assert.Equal(0.0, Convert.ToDouble(Sql.Scalar("select yx_money from yx_userinfo where yx_userid=@p0", member)));
        Assert.Equal("ok", ChinaBankReply("AutoReceive.aspx", query, oid, "100.5", key));
        Assert.Contains("校验结果：ok", ChinaBankReply("Receive.aspx", query, oid, "100.5", key));
        Assert.Equal("100.5|20", Sql.Scalar("select u.yx_money || '|' || w.yx_start from yx_userinfo u join yx_worth w on w.yx_userid=u.yx_userid where u.yx_userid=@p0", member));
    }
}
