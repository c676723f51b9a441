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

    // A buyer logs in (in b) and orders two pieces at 10 (post, freight 12) of a product sold for the payment
    // yx_jyfs from the seller through the storefront; returns the order's YX_ID.
    static int Order(int seller, Browser b = null, int jyfs = 0)
    {
        var buyer = Unique("payer");
        var buyerId = Member(buyer);
        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid, yx_proprice, yx_kcnum, yx_gmcount, yx_yhdyf, yx_py, yx_kd, yx_ems, yx_progmfs, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_jyfs) values (@p0, @p1, 10, 5, 0, 2, 8, 12, 20, 0, 1, 0, @p2, 30, @p3) returning yx_id", Unique("支付商品"), seller, DateTime.Now, jyfs));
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

    static int OrderState(int order) => Convert.ToInt32(Sql.Scalar("select yx_orderstart from yx_orderform where yx_id=@p0", order));

    // Tenpay's reply (notify or return): the fields in the signed order, then sign.
    static string TenpayReply(string page, string seller, int order, string key)
    {
        var fields = new[] { ("cmdno", "12"), ("retcode", "0"), ("status", "3"), ("seller", seller), ("cft_tid", "T" + order), ("total_fee", "3200"), ("transport_fee", "1200"), ("mch_vno", order.ToString()) };
        var sign = Md5(string.Join("&", fields.Select(f => f.Item1 + "=" + f.Item2)) + "&key=" + key);
        return new Browser().Get("payonline/tenpay_med/" + page + "?" + string.Join("&", fields.Select(f => f.Item1 + "=" + Uri.EscapeDataString(f.Item2))) + "&sign=" + sign);
    }

    // The seller's switched-on Tenpay account (QQ) and a product sold through Tenpay (yx_jyfs 6), with the
    // sellers' own accounts in use (YX_GuaOpen 1): the order page links the escrow payment.
    [Fact]
    public void TenpayPayFromTheOrderPageBuildsTheSignedEscrowRequestAndTheNotificationMarksTheOrderPaid()
    {
        var seller = Member(Unique("tseller"));
        var account = Unique("qq");
        Sql.Exec("insert into yx_onlinepayment (yx_hankname, yx_hankok, yx_userid, yx_caifutongzh) values ('支付宝', 1, @p0, @p1)", seller, account);
        Sql.Exec("update yx_webinfo set yx_guaopen=1");
        var b = new Browser();
        int order;
        try
        {
            order = Order(seller, b, 6);
            b.Get(Regex.Match(b.Html, "location.href='([^']*)'").Groups[1].Value);
            b.Click(Regex.Match(b.Html, "href=([^ ]*md5_pay.aspx[^ ]*) target=_blank title=\"[(]中介担保[)]\">财付通").Groups[1].Value);
        }
        finally { Sql.Exec("update yx_webinfo set yx_guaopen=0"); }
        b.Post(new Dictionary<string, string>(), "btPay");
        Assert.StartsWith("http://127.0.0.1:8080/payonline/gateway/tenpay?", b.Address.ToString());
        var q = HttpUtility.ParseQueryString(b.Address.Query);
        Assert.Equal((account, order.ToString(), "2000", "1200"), (q["seller"], q["mch_vno"], q["mch_price"], q["transport_fee"]));
        var names = new[] { "cmdno", "encode_type", "seller", "mch_vno", "mch_name", "mch_price", "transport_fee", "mch_desc", "mch_returl", "show_url" };
        Assert.Equal(Md5(string.Join("&", names.Select(n => n + "=" + q[n])) + "&key=" + TenpayKey), q["sign"]);
        Assert.EndsWith("payonline/tenpay_med/paynotify.aspx", q["mch_returl"]);

        Assert.Contains("retcode:0", TenpayReply("paynotify.aspx", account, order, TenpayKey));
        Assert.Equal(2, OrderState(order));
    }

    [Fact]
    public void TenpayRepliesWithAWrongSignChangeNothingAndTheReturnPageShowsAPaidOrder()
    {
        var seller = Member(Unique("tseller"));
        var order = Order(seller);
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
        var order = Order(seller);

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
