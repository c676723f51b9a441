using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Member centre, part 1 (VipUser/): registration, the member home, profile, password and its
// recovery, messages to the site, favourites, points, the shop verification, buyers' messages
// to a seller, the recharge page and the second-level shop address.
[Collection("site")]
public class MemberAccountTests
{
    internal static string Hash(string password) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(password)));

    // A member as VipReg stores one (area "0,0": no province or city chosen).
    static int Member(string name, string password = "pw123456") =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userpasswd, yx_she, yx_useremail, yx_area, yx_userpwdquestion, yx_useranswer) values (@p0, @p1, 1, @p0 || '@example.com', '0,0', '我的宠物', '小白') returning yx_userid", name, Hash(password)));

    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    internal static Browser LogIn(string name, string password = "pw123456")
    {
        var b = new Browser();
        b.Get("Yx_VipLogin.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPassword"] = password });
        return b;
    }

    // The trial stops registration past 100 members: the test run's members that own nothing make room.
    internal static void RoomForMembers() =>
        Sql.Exec("delete from yx_userinfo where yx_userid not in (select yx_userid from yx_product) and yx_userid not in (select yx_shopuserid from yx_shop) and yx_userid not in (select yx_userid from yx_userinfo order by yx_userid desc limit 20)");

    internal static Browser Register(string name, string email, Action beforePost = null, string qq = "")
    {
        RoomForMembers();
        var b = new Browser();
        b.Get("VipUser/VipReg.aspx");
        beforePost?.Invoke();
        b.Post(new Dictionary<string, string>
        {
            ["vipname"] = name, ["vippassword"] = "reg12345", ["nickname"] = "小明", ["vippwdquestion"] = "我的生日",
            ["vippwdanswer"] = "五月", ["vipemail"] = email, ["vipqq"] = qq,
        });
        return b;
    }

    [Fact]
    public void ANewMemberRegistersAndLogsInToTheMemberHome()
    {
        var name = Unique("reg");
        var b = Register(name, name + "@example.com");
        Assert.EndsWith("success.aspx?vipstr=" + name, b.Address.ToString());
        Assert.Equal(Hash("reg12345") + "|小明|我的生日|五月|0|1|0,0", Sql.Scalar("select yx_userpasswd || '|' || yx_nickname || '|' || yx_userpwdquestion || '|' || yx_useranswer || '|' || yx_userqq || '|' || yx_she || '|' || yx_area from yx_userinfo where yx_user=@p0", name));

        var member = LogIn(name, "reg12345");
        var id = Convert.ToInt32(Sql.Scalar("select yx_userid from yx_userinfo where yx_user=@p0", name));
        Sql.Exec("insert into yx_orderform (yx_proname, yx_proid, yx_sumcount, yx_reuserid, yx_userid, yx_orderstart) values (@p1, 1, 1, @p0, 0, 1), (@p1, 1, 1, @p0, 0, 3)", id, name);
        var home = member.Get("VipUser/Default_vip.aspx");
        Assert.Contains("<span id=\"Label1\">" + name + "</span>", home);
        Assert.Contains("<span id=\"Label2\">2</span>", home);
        Assert.Contains("<span id=\"Label3\">1</span>", home);
        Assert.Contains("你还没有开通店铺", home);
        Assert.Contains("VipUser/Yx_VipInfo.aspx", member.Get("VipUser/Managevip_index.aspx"));
        Assert.Contains("你已经登录了", member.Get("VipUser/VipReg.aspx"));
    }

    [Fact]
    public void ARegistrationWithATakenNameOrMailOrAQqInLettersIsNotSaved()
    {
        var name = Unique("taken");
        Member(name);
        Assert.Contains("你所注册用户名已经被使用", Register(name, Unique("other") + "@example.com").Html);
        Assert.Contains("你所注册邮箱已经被使用", Register(Unique("other"), name + "@example.com").Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_userinfo where yx_user=@p0 or yx_useremail=@p0 || '@example.com'", name));
        // A QQ number the database cannot store: the error is shown, not the success page.
        var lettered = Unique("qq");
        var b = Register(lettered, lettered + "@example.com", qq: "abc");
        Assert.Contains("用户注册时出错", b.Html);
        Assert.DoesNotContain("success.aspx", b.Address.ToString());
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_userinfo where yx_user=@p0", lettered));
    }

    [Fact]
    public void ARegistrationPostedPastTheHundredMemberTrialLimitIsNotSaved()
    {
        var name = Unique("trial");
        var fill = Unique("fill");
        var b = Register(name, name + "@example.com", () => Sql.Exec("insert into yx_userinfo (yx_user, yx_useremail) select @p0 || n, @p0 || n from generate_series(1, 101) n", fill));
        Assert.Contains("限制注册会员数量为100个", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_userinfo where yx_user=@p0", name));
        Sql.Exec("delete from yx_userinfo where yx_user like @p0 || '%'", fill);
        Assert.EndsWith("success.aspx?vipstr=" + name, Register(name, name + "@example.com").Address.ToString());
    }

    [Fact]
    public void TheMemberPagesSendAVisitorWithoutTheMemberCookieToTheLogin()
    {
        Assert.Contains("请先登录", new Browser().Get("VipUser/Default_vip.aspx"));
        Assert.Contains("请先登录", new Browser().Get("VipUser/my_collect_list.aspx"));
        Assert.Contains("请重新登陆", new Browser().Get("VipUser/Managevip_index.aspx"));
    }

    [Fact]
    public void AMemberEditsHisProfile()
    {
        var name = Unique("info");
        var id = Member(name);
        var b = LogIn(name);
        b.Get("VipUser/Yx_VipInfo.aspx");
        b.Post(new Dictionary<string, string>
        {
            ["viprealname"] = "张三", ["vipsex"] = "1", ["vipborn"] = "1990-05-01", ["dq"] = "010", ["viptel"] = "12345678",
            ["vipmobile"] = "13800000000", ["vipqq"] = "12345", ["vipmsn"] = "zs@msn.example", ["vippost"] = "100000", ["vipanswer"] = "小黑",
        });
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("张三|1|1990-05-01|010-12345678|13800000000|12345|zs@msn.example|100000|小黑", Sql.Scalar("select yx_usertname || '|' || yx_usersex || '|' || yx_userbrithday || '|' || yx_usertel || '|' || yx_mobel || '|' || yx_userqq || '|' || yx_usermsn || '|' || yx_usercode || '|' || yx_useranswer from yx_userinfo where yx_userid=@p0", id));
        var form = Browser.FormFields(b.Get("VipUser/Yx_VipInfo.aspx"));
        Assert.Equal("010", form["dq"]);
        Assert.Equal("12345678", form["viptel"]);
        Assert.Equal("zs@msn.example", form["vipmsn"]);
        // A QQ that is not a number is not saved, and the page says so.
        b.Post(new Dictionary<string, string> { ["vipsex"] = "1", ["vipqq"] = "无" });
        Assert.Contains("修改用户信息时出错", b.Html);
        Assert.DoesNotContain("操作成功", b.Html);
    }

    [Fact]
    public void AMemberChangesHisPasswordAndLogsInWithTheNewOneButNotWithAWrongOldOne()
    {
        var name = Unique("pass");
        Member(name);
        var b = LogIn(name);
        b.Get("VipUser/Yx_ModiPass.aspx");
        b.Post(new Dictionary<string, string> { ["oldpassword"] = "wrong", ["newpassword"] = "new12345" });
        Assert.Contains("密码不正确", b.Html);
        b.Get("VipUser/Yx_ModiPass.aspx");
        b.Post(new Dictionary<string, string> { ["oldpassword"] = "pw123456", ["newpassword"] = "new12345" });
        Assert.Contains("操作成功", b.Html);
        Assert.Contains("帐号错误或密码错误", LogIn(name).Html);
        Assert.EndsWith("vipuser/default_vip.aspx", LogIn(name, "new12345").Address.ToString());
    }

    [Fact]
    public void AMemberWhoForgotHisPasswordSetsANewOneAfterAnsweringHisQuestion()
    {
        var name = Unique("find");
        Member(name);
        var b = new Browser();
        b.Get("VipUser/Yx_FindPass.aspx");
        b.Post(new Dictionary<string, string> { ["vipuser"] = name, ["question"] = "我的宠物", ["Daan"] = "小黑" });
        Assert.Contains("帐号错误或提示问题不对", b.Html);
        b.Get("VipUser/Yx_FindPass.aspx");
        b.Post(new Dictionary<string, string> { ["vipuser"] = name, ["question"] = "我的宠物", ["Daan"] = "小白" });
        Assert.EndsWith("FindPass2.aspx", b.Address.ToString());
        b.Post(new Dictionary<string, string> { ["pass1"] = "found123" });
        Assert.Contains("修改成功", b.Html);
        // The form sent again after that changes nothing and says so.
        b.Get("VipUser/FindPass2.aspx");
        b.Post(new Dictionary<string, string> { ["pass1"] = "again123" });
        Assert.Contains("修改密码时出错", b.Html);
        Assert.Equal(Hash("found123"), Sql.Scalar("select yx_userpasswd from yx_userinfo where yx_user=@p0", name));
    }

    [Fact]
    public void AMemberSendsAMessageReadsItWithTheReplyAndDeletesIt()
    {
        var name = Unique("msg");
        var id = Member(name);
        var b = LogIn(name);
        b.Get("VipUser/Yx_VipSend.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_MTitle"] = "退货咨询", ["Yx_MContent"] = "怎么退货" });
        Assert.Contains("消息发送成功", b.Html);
        var msg = Convert.ToInt32(Sql.Scalar("select yx_id from yx_messages where yx_sendid=@p0 and yx_username=@p1 and yx_title='退货咨询' and yx_content='怎么退货'", id, name));
        Sql.Exec("update yx_messages set yx_back='七天内可退', yx_hf=1 where yx_id=@p0", msg);

        var list = b.Get("VipUser/Yx_Messages.aspx");
        Assert.Contains("<a href='Yx_VipNews.aspx?id=" + msg + "'>退货咨询</a>", list);
        Assert.Contains("已处理", list);
        Assert.Contains("回复：七天内可退", b.Get("VipUser/Yx_VipNews.aspx?id=" + msg));
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_isread from yx_messages where yx_id=@p0", msg)));
        Assert.Contains("已阅读", b.Get("VipUser/Yx_Messages.aspx"));

        Assert.Contains("非法操作", b.Get("VipUser/Yx_Messages.aspx?YX_MID=x1"));
        b.Get("VipUser/Yx_Messages.aspx?YX_MID=" + msg);
        Assert.EndsWith("VipUser/Yx_Messages.aspx", b.Address.ToString());
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_messages where yx_id=@p0", msg));
    }

    [Fact]
    public void AMemberSeesHisFavouritesAndDeletesThem()
    {
        var name = Unique("fav");
        var id = Member(name);
        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid, yx_proprice, yx_bma) values ('收藏的茶壶', @p0, 12.5, @p1) returning yx_id", id, name));
        // as ShowProduct.aspx (a product) and showShop.aspx (a shop, YX_TypeClass 1) store them
        var fav = Convert.ToInt32(Sql.Scalar("insert into yx_collection (yx_colluser, yx_collname, yx_collid, yx_colltime) values (@p0, '收藏的茶壶', @p1, now()) returning yx_id", name, product));
        var shop = Convert.ToInt32(Sql.Scalar("insert into yx_shop (yx_shopuserid, yx_shopuser, yx_shopname) values (@p0, @p1, '茶具店') returning yx_shopid", id, name));
        var shopFav = Convert.ToInt32(Sql.Scalar("insert into yx_collection (yx_colluser, yx_collname, yx_collid, yx_typeclass) values (@p0, '茶具店', @p1, 1) returning yx_id", name, shop));
        var b = LogIn(name);

        var page = b.Get("VipUser/Yx_VipCollection.aspx");
        Assert.Contains(name + "</td>", page);
        Assert.Contains("<a href='DelColl.aspx?id=" + fav + "'>删除</a>", page);
        Assert.Contains("收藏的茶壶", b.Get("VipUser/my_collect_list.aspx"));
        Assert.Contains("showshop.aspx?uin=" + name, b.Get("VipUser/my_collect_list.aspx?iDepotType=2"));

        Assert.Contains("删除成功", b.Get("VipUser/my_collect_list.aspx?action=del&iDepotType=2&yx_id=" + shopFav));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_collection where yx_id=@p0", shopFav));
        b.Get("VipUser/DelColl.aspx?id=" + fav);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_collection where yx_id=@p0", fav));
        Assert.DoesNotContain("收藏的茶壶", b.Html);
    }

    [Fact]
    public void AMemberSpendsPointsOnAGiftButCannotSpendMoreThanHeHas()
    {
        var name = Unique("jf");
        var id = Member(name);
        Sql.Exec("update yx_userinfo set yx_jf=100 where yx_userid=@p0", id);
        var gift = Unique("礼品");
        var lp = Convert.ToInt32(Sql.Scalar("insert into yx_lp (yx_lpname, yx_lppic, yx_lpprie, yx_lpjf, yx_lpnum) values (@p0, '', 30, 60, 5) returning yx_id", gift));
        var b = LogIn(name);
        var page = b.Get("VipUser/YX_VipJF.aspx");
        Assert.Contains("我的积分：100", page);
        var link = System.Net.WebUtility.HtmlDecode(Regex.Match(page, "href='(\\?Flag=DH&YX_ID=" + lp + "&[^']*)'").Groups[1].Value);
        Assert.Contains("奖品兑换成功", b.Get("VipUser/YX_VipJF.aspx" + link));
        Assert.Equal(40, Convert.ToInt32(Sql.Scalar("select yx_jf from yx_userinfo where yx_userid=@p0", id)));
        Assert.Equal(4, Convert.ToInt32(Sql.Scalar("select yx_lpnum from yx_lp where yx_id=@p0", lp)));
        Assert.Equal(60.0, Convert.ToDouble(Sql.Scalar("select yx_jf from yx_okjp where yx_username=@p0 and yx_jpname=@p1", name, gift)));

        Assert.Contains("你的积分不够", b.Get("VipUser/YX_VipJF.aspx" + link));
        Assert.Equal(40, Convert.ToInt32(Sql.Scalar("select yx_jf from yx_userinfo where yx_userid=@p0", id)));
        page = b.Get("VipUser/YX_VipJF.aspx");
        Assert.Contains("我的积分：40", page);
        Assert.Contains("<tr><td height='20px'>" + gift + "</td><td>60分</td><td>未处理</td></tr>", page);
    }

    [Fact]
    public void AMemberAppliesForTheShopVerificationWithAnIdNumberNoOtherMemberUses()
    {
        var name = Unique("yz");
        var id = Member(name);
        var number = "1101" + new Random().Next(10000000, 99999999) + "123X";
        Sql.Exec("update yx_userinfo set yx_sfz=@p0 where yx_userid=@p1", number + "9", Member(Unique("other")));
        var b = LogIn(name);
        var fields = new Dictionary<string, string> { ["sName"] = "李四", ["cIdentitycardType"] = "身份证", ["sIdentityCardNum"] = number + "9", ["Telephone"] = "13900000000", ["Address"] = "上海路2号" };
        b.Get("VipUser/Vipuseryz.aspx");
        b.Post(fields, "Button1");
        Assert.Contains("此身份证已被使用", b.Html);
        fields["sIdentityCardNum"] = number;
        b.Get("VipUser/Vipuseryz.aspx");
        b.Post(fields, "Button1");
        Assert.Contains("认证资料已提交", b.Html);
        Assert.Equal("李四|身份证|2|13900000000|上海路2号|" + number, Sql.Scalar("select yx_usertname || '|' || yx_user_icd || '|' || yx_authentication || '|' || yx_mobel || '|' || yx_useraddr || '|' || yx_sfz from yx_userinfo where yx_userid=@p0", id));
    }

    [Fact]
    public void ASellerReadsPagesAndTabsOfBuyersMessagesAndDeletesOne()
    {
        var name = Unique("seller");
        var seller = Member(name);
        var asker = Member(Unique("asker"));
        var product = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_userid) values ('留言的茶壶', @p0) returning yx_id", seller));
        for (int i = 1; i <= 11; i++)
            Sql.Exec("insert into yx_vote (yx_selluser, yx_maiuser, yx_proid, yx_voidtype, yx_votecontent) values (@p0, @p1, @p2, 1, @p3)", seller, asker, product, "问题" + i + "号");
        Sql.Exec("insert into yx_vote (yx_selluser, yx_maiuser, yx_voidtype, yx_votecontent, yx_hfcontent) values (@p0, @p1, 0, '店铺留言', '已回')", seller, asker);
        var b = LogIn(name);

        var page = b.Get("VipUser/leavingmsg_seller.aspx");
        Assert.Contains("问题1号", page);
        Assert.DoesNotContain("问题11号", page);
        b.Post(new Dictionary<string, string> { ["__EVENTARGUMENT"] = "2" }, "WebPager1", eventTarget: true);
        Assert.Contains("问题11号", b.Html);
        Assert.DoesNotContain("问题1号", b.Html);
        b.Post(new Dictionary<string, string>(), "LinkButton4", eventTarget: true);
        Assert.Contains("店铺留言", b.Html);
        Assert.Contains("我已回复", b.Html);

        var delete = Regex.Match(b.Get("VipUser/leavingmsg_seller.aspx"), @"__doPostBack\(&#39;(DataGrid1\$ctl\d+\$ctl00)").Groups[1].Value;
        b.Post(new Dictionary<string, string>(), delete, eventTarget: true);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_vote where yx_selluser=@p0 and yx_votecontent='问题1号'", seller));
        Assert.DoesNotContain("问题1号", b.Html);
        Assert.Contains("问题2号", b.Html);
    }

    [Fact]
    public void TheRechargePageShowsTheOrderAndTheShopAddressFramesTheMembersShop()
    {
        var page = new Browser().Get("VipUser/YX_Worth.aspx?orderid=20261213999&money=50");
        Assert.Contains("<input type=\"hidden\" name=\"v_oid\" value=\"20261213999\">", page);
        Assert.Contains("充值金额：</td><td>50元", page);

        var shopUser = Unique("area");
        Sql.Exec("insert into yx_shop (yx_shopuser, yx_shopname, yx_stat) values (@p0, '二级域名店', 1)", shopUser);
        Assert.Contains("<frame src=\"http://127.0.0.1:8080/showshop.aspx?uin=" + shopUser + "\" />", new Browser().Get("VipUser/YX_SecondArea.aspx?username=" + shopUser));
    }
}
