using System;
using System.Collections.Generic;
using Xunit;

// Back office: the site's payment accounts (admin/Matches), service accounts (admin/QQ),
// messages to members (admin/Messages) and product statistics (admin/Statistics).
[Collection("site")]
public class AdminAccountsTests
{
    static int Member(string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user) values (@p0) returning yx_userid", name));

    [Fact]
    public void PaymentAccountsAreSavedAndShownAgain()
    {
        var b = AdminLogin.As();
        b.Get("admin/Matches/YX_OnlineHK.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "工商银行", ["TextBox3"] = "6222000011112222", ["TextBox4"] = "张三", ["TextBox7"] = "pay@shop.test", ["CheckBox1"] = "on" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        b.Get("admin/Matches/YX_OnlineHK.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "网银在线", ["TextBox5"] = "20000123", ["TextBox6"] = "商户密钥" }, "Button2");
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_hankok from yx_onlinepayment where yx_id=1")));
        Assert.Equal("20000123", Sql.Scalar("select yx_hankuser from yx_onlinepayment where yx_id=2").ToString());
        var form = Browser.FormFields(b.Get("admin/Matches/YX_OnlineHK.aspx"));
        Assert.Equal("6222000011112222", form["TextBox3"]);
        Assert.Equal("pay@shop.test", form["TextBox7"]);
        Assert.Equal("on", form["CheckBox1"]);
        Assert.Equal("商户密钥", form["TextBox6"].Trim());
        Assert.False(form.ContainsKey("CheckBox2"));
    }

    [Fact]
    public void AServiceQQIsAddedAndShownOnTheStorefrontThenDeleted()
    {
        var b = AdminLogin.As();
        b.Get("admin/QQ/Yx_QQ.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "87654321", ["TextBox2"] = "售后客服", ["TextBox3"] = "01012345678", ["TextBox4"] = "kf@shop.test" }, "Button1");
        Assert.Contains("在线服务QQ添加成功", b.Html);
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_qq where yx_qq='87654321' and yx_title='售后客服'"));
        Assert.Contains("87654321", b.Get("admin/QQ/Yx_QQ.aspx"));
        Assert.Contains("售后客服 <a target=_blank href='http://wpa.qq.com/msgrd?v=3&uin=87654321&site=qq&menu=yes'>QQ:87654321</a>", new Browser().Get("Default.aspx"));
        Assert.DoesNotContain("87654321", b.Get("admin/QQ/Yx_QQ.aspx?id=" + id));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_qq where yx_id=@p0", id));
    }

    [Fact]
    public void AServiceQQWithMissingFieldsOrATitleNotInChineseIsRefused()
    {
        var b = AdminLogin.As();
        b.Get("admin/QQ/Yx_QQ.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "11223344", ["TextBox2"] = "客服", ["TextBox3"] = "", ["TextBox4"] = "" }, "Button1");
        Assert.Contains("请填写完整所有数据", b.Html);
        b.Get("admin/QQ/Yx_QQ.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "11223344", ["TextBox2"] = "Service", ["TextBox3"] = "123", ["TextBox4"] = "a@b.test" }, "Button1");
        Assert.Contains("请用中文输入", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_qq where yx_qq='11223344'"));
    }

    [Theory]
    [InlineData("YX_MSN", "yx_msnid")]
    [InlineData("YX_MYT", "yx_mytid")]
    public void AnMsnOrTradeManagerAccountIsAddedAndShownOnTheStorefrontThenDeleted(string page, string column)
    {
        var b = AdminLogin.As();
        b.Get("admin/QQ/" + page + ".aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = page + "@service.test", ["TextBox2"] = "客服一", ["TextBox3"] = "工作日" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from " + page + " where " + column + "=@p0", page + "@service.test"));
        Assert.Contains(page + "@service.test", b.Get("admin/QQ/" + page + ".aspx"));
        Assert.Contains("客服一 " + (page == "YX_MSN" ? "MSN:" : "贸易通:") + page + "@service.test", new Browser().Get("Default.aspx"));
        b.Get("admin/QQ/" + page + ".aspx?id=" + id);
        Assert.Equal(0L, Sql.Scalar("select count(*) from " + page + " where yx_id=@p0", id));
    }

    [Fact]
    public void AFifthMsnAccountIsRefused()
    {
        var have = Convert.ToInt32(Sql.Scalar("select count(*) from yx_msn"));
        for (int i = have; i < 4; i++) Sql.Exec("insert into yx_msn (yx_msnid, yx_name) values ('full@service.test', '满')");
        var b = AdminLogin.As();
        b.Get("admin/QQ/YX_MSN.aspx");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "fifth@service.test", ["TextBox2"] = "客服五" }, "Button1");
        Sql.Exec("delete from yx_msn where yx_msnid='full@service.test'");
        Assert.Contains("MSN的数目已经大于4个了", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_msn where yx_msnid='fifth@service.test'"));
    }

    [Fact]
    public void AMessageSentToAMemberIsReadInTheMemberCentreAndDeleted()
    {
        var member = Member("msg_member_one");
        var b = AdminLogin.As();
        b.Get("admin/Messages/Yx_SendVip.aspx");
        b.Post(new Dictionary<string, string> { ["username"] = member.ToString(), ["title1"] = "发货通知", ["content1"] = "您的订单已发货" }, "Button1");
        Assert.Contains("发送成功", b.Html);
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_messages where yx_sendid=@p0 and yx_username='msg_member_one' and yx_hf=1", member));

        Sql.Exec("update yx_userinfo set yx_userpasswd=@p0, yx_she=1 where yx_userid=@p1", MemberAccountTests.Hash("pw123456"), member);
        var news = MemberAccountTests.LogIn("msg_member_one").Get("VipUser/Yx_VipNews.aspx?id=" + id);
        Assert.Contains("发货通知", news);
        Assert.Contains("您的订单已发货", news);
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_isread from yx_messages where yx_id=@p0", id)));

        Assert.Contains("发货通知", b.Get("admin/Messages/Yx_ManageMessages.aspx"));
        b.Get("admin/Messages/Yx_DelMessages.aspx?id=" + id);
        Assert.Contains("删除成功", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_messages where yx_id=@p0", id));
    }

    [Fact]
    public void AMessageToAllMembersReachesEachMember()
    {
        var one = Member("msg_all_one");
        var two = Member("msg_all_two");
        var b = AdminLogin.As();
        b.Get("admin/Messages/Yx_SendVip.aspx");
        b.Post(new Dictionary<string, string> { ["kind"] = "1" });
        b.Post(new Dictionary<string, string> { ["title2"] = "群发公告", ["content2"] = "全场包邮" }, "Button2");
        Assert.Contains("发送成功", b.Html);
        Assert.Equal(2L, Sql.Scalar("select count(*) from yx_messages where yx_sendid in (@p0, @p1) and yx_title='群发公告'", one, two));
    }

    [Fact]
    public void AMemberMessageIsRepliedAndAnEmptyReplyIsRefused()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_messages (yx_sendid, yx_username, yx_title, yx_content) values (0, 'reply_member', '咨询退货', '怎么退货') returning yx_id"));
        var b = AdminLogin.As();
        b.Get("admin/Messages/Yx_ManageMessagesH.aspx?id=" + id);
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "  " }, "Button1");
        Assert.Contains("请输入回复的内容", b.Html);
        b.Get("admin/Messages/Yx_ManageMessagesH.aspx?id=" + id);
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "七天内可退" }, "Button1");
        Assert.Contains("回复成功", b.Html);
        Assert.Equal("七天内可退", Sql.Scalar("select yx_back from yx_messages where yx_id=@p0", id).ToString());
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_hf from yx_messages where yx_id=@p0", id)));
    }

    static void AssertInOrder(string html, params string[] names)
    {
        for (int i = 1; i < names.Length; i++)
            Assert.True(html.IndexOf(names[i - 1]) >= 0 && html.IndexOf(names[i - 1]) < html.IndexOf(names[i]), names[i - 1] + " before " + names[i]);
    }

    [Fact]
    public void ProductsAreRankedByQuantityOrdered()
    {
        foreach (var (name, count) in new[] { ("订购排行乙", 700001), ("订购排行甲", 400000), ("订购排行甲", 400002), ("订购排行丙", 600001) })
            Sql.Exec("insert into yx_orderform (yx_proname, yx_proid, yx_sumcount) values (@p0, 1, @p1)", name, count);
        // A basket order (OrderOk) carries no product name.
        Sql.Exec("insert into yx_orderform (yx_orderuser, yx_sumcount) values ('篮子', 3)");
        var html = AdminLogin.As().Get("admin/Statistics/YX_ProOrder.aspx");
        AssertInOrder(html, "订购排行甲", "订购排行乙", "订购排行丙");
        Assert.Contains("800002", html);
    }

    [Fact]
    public void TheOrderRankingPagePickerShowsTheChosenPage()
    {
        for (int i = 0; i < 21; i++)
            Sql.Exec("insert into yx_orderform (yx_proname, yx_proid, yx_sumcount) values (@p0, 1, @p1)", "翻页商品" + i, 500 + i);
        var b = AdminLogin.As();
        b.Get("admin/Statistics/YX_ProOrder.aspx");
        b.Post(new Dictionary<string, string> { ["iPage"] = "2" }, "iPage", eventTarget: true);
        Assert.Contains("第2/", b.Html);
        Assert.Contains("翻页商品0", b.Html);
    }

    [Theory]
    [InlineData("YX_ProSale", "yx_xsnum")]
    [InlineData("YX_Proview", "yx_viewnum")]
    public void ApprovedProductsAreRankedBySalesOrViews(string page, string column)
    {
        foreach (var (name, n, veri) in new[] { (page + "_B", 900002, 1), (page + "_A", 900003, 1), (page + "_C", 900001, 1), (page + "_X", 900009, 0) })
            Sql.Exec("insert into yx_product (yx_productname, yx_veri, yx_zt, yx_userid, yx_class, " + column + ") values (@p0, @p1, 0, 0, 0, @p2)", name, veri, n);
        var html = AdminLogin.As().Get("admin/Statistics/" + page + ".aspx");
        AssertInOrder(html, page + "_A", page + "_B", page + "_C");
        Assert.DoesNotContain(page + "_X", html);
    }
}
