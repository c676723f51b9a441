using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Member centre, part 2 (VipUser/): the seller's shop (YX_ShopBasis, YX_Entrust, YX_Consume), selling
// (YX_Sell, YX_sell_type, YX_editsell_type, selling_commodity, violation_commodity), complaints
// (law_list) and buy offers (yx_buygoods, yx_buyer, yx_editbuy_type).
[Collection("site")]
public class MemberShopTests
{
    static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

    // A member whose shop verification went through (YX_Authentication=1), with a balance.
    internal static int Seller(string name, double money = 0) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userpasswd, yx_she, yx_useremail, yx_authentication, yx_money) values (@p0, @p1, 1, @p0 || '@example.com', 1, @p2) returning yx_userid",
            name, Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("pw123456"))), money));

    static int Shop(int seller, string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_shop (yx_shopuserid, yx_shopuser, yx_shopname, yx_shopclass) select @p0, yx_user, @p1, 1 from yx_userinfo where yx_userid=@p0 returning yx_shopid", seller, name));

    // A top-level product class.
    internal static int Class(string name) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_depath, yx_rootid) select coalesce(max(yx_id), 0) + 1, @p0, 0, '0', 0, coalesce(max(yx_id), 0) + 1 from yx_productclass returning yx_id", name));

    // A class one level below parent.
    static int SubClass(string name, int parent) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_depath, yx_rootid) select max(yx_id) + 1, @p0, @p1, '0,' || @p1, 1, @p1 from yx_productclass returning yx_id", name, parent));

    internal static Browser LogIn(string name)
    {
        var b = new Browser();
        b.Get("Yx_VipLogin.aspx");
        b.Post(new Dictionary<string, string> { ["Yx_vipName"] = name, ["Yx_vipPassword"] = "pw123456" });
        return b;
    }

    // YX_sell_type: choose the class, then fill the form (cSellType 1 = fixed price, 2 = auction); returns the form.
    internal static string Sell(Browser b, int sellType, int cls, Dictionary<string, string> fields, bool picture = false)
    {
        b.Get("VipUser/YX_sell_type.aspx?cSellType=" + sellType);
        var form = b.Post(new Dictionary<string, string> { ["classroot"] = cls.ToString() }, "nextID");
        b.Post(fields, "Button1", files: picture ? new Dictionary<string, (string, byte[])> { ["photo"] = ("pic.gif", Gif) } : null);
        return form;
    }

    [Fact]
    public void ASellerSetsUpHisShopWithALogoANoticeAndAShopClass()
    {
        var name = Unique("shop");
        var id = Seller(name);
        var cls = Class(Unique("类"));
        var brand = Convert.ToInt32(Sql.Scalar("insert into yx_pinpai (yx_pinpainame, yx_classid) values (@p0, @p1) returning yx_id", "牌" + name, cls.ToString()));
        var b = LogIn(name);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=1");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "小店" + name, ["DropDownList1"] = cls.ToString(), ["DropDownList3"] = brand.ToString(), ["Xiangmu"] = "数码配件", ["content"] = "本店介绍" + name },
            "Button1", files: new Dictionary<string, (string, byte[])> { ["file"] = ("logo.gif", Gif) });
        Assert.Contains("操作成功", b.Html);
        var logo = (string)Sql.Scalar("select yx_shoplogo from yx_shop where yx_shopuserid=@p0", id);
        Assert.StartsWith("YX_UpFile/User_Logo/", logo);
        Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", logo)));
        Assert.Equal("小店" + name + "|" + cls + "|" + brand + "|数码配件|本店介绍" + name + "|2", Sql.Scalar("select s.yx_shopname || '|' || s.yx_shopclass || '|' || s.yx_shoppinpai || '|' || s.yx_shopproject || '|' || s.yx_shopcontent || '|' || u.yx_userrank from yx_shop s join yx_userinfo u on u.yx_userid=s.yx_shopuserid where s.yx_shopuserid=@p0", id));

        b.Get("VipUser/YX_ShopBasis.aspx?Action=2");
        b.Post(new Dictionary<string, string> { ["content1"] = "公告" + name }, "Button2");
        b.Get("VipUser/YX_ShopBasis.aspx?Action=6");
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "分类" + name, ["TextBox3"] = "1" }, "Button5");
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_shopclass where yx_userid=@p0 and yx_shopname=@p1", id, "分类" + name));

        var shop = new Browser().Get("showshop.aspx?uin=" + name);
        Assert.Contains("小店" + name, shop);
        Assert.Contains("公告" + name, shop);
        Assert.Contains("分类" + name, shop);
    }

    // The whole chain through the pages: registration, shop verification, shop info, the back office's
    // approval, notice, shop class and a product, then the shop page and its second-level address.
    [Fact]
    public void ANewMemberOpensAShopThatTheBackOfficeApprovesAndTheStorefrontShows()
    {
        var name = Unique("chain");
        var cls = Class(Unique("类"));
        MemberAccountTests.Register(name, name + "@example.com");
        var b = MemberAccountTests.LogIn(name, "reg12345");
        b.Get("VipUser/Vipuseryz.aspx");
        b.Post(new Dictionary<string, string> { ["sName"] = "王五", ["cIdentitycardType"] = "身份证", ["sIdentityCardNum"] = "3101" + new Random().Next(10000000, 99999999) + "0012", ["Telephone"] = "13700000000", ["Address"] = "广州路3号" }, "Button1");
        Assert.Contains("认证资料已提交", b.Html);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=1");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "链店" + name, ["DropDownList1"] = cls.ToString(), ["Xiangmu"] = "茶叶", ["content"] = "介绍" + name }, "Button1");
        Assert.Contains("操作成功", b.Html);

        var admin = AdminLogin.As();
        admin.Get("admin/YX_Shop/YX_AdminShop.aspx?searchtype=2&keyword=" + name);
        var approve = Regex.Match(admin.Html, "href=(\\?Action=Ok&UserId=\\d+)><span[^>]*>申请中").Groups[1].Value;
        Assert.Contains("开通</span>", admin.Click(approve));

        b.Get("VipUser/YX_ShopBasis.aspx?Action=2");
        b.Post(new Dictionary<string, string> { ["content1"] = "公告" + name }, "Button2");
        b.Get("VipUser/YX_ShopBasis.aspx?Action=6");
        b.Post(new Dictionary<string, string> { ["TextBox2"] = "分类" + name, ["TextBox3"] = "1" }, "Button5");
        // An apostrophe in the product name stays inside the picture's alt text.
        Sell(b, 1, cls, new Dictionary<string, string> { ["stitle"] = "链品" + name + "'s", ["content"] = "说明", ["dwNum"] = "2", ["dwPrice_bin"] = "9" });
        b.Get("VipUser/selling_commodity.aspx");
        b.Post(new Dictionary<string, string> { ["YX_CH"] = Sql.Scalar("select yx_id from yx_product where yx_productname=@p0", "链品" + name + "'s").ToString() }, "Button1");
        foreach (var text in new[] { "链店" + name, "公告" + name, "分类" + name, "alt='链品" + name + "&#39;s'" })
            Assert.Contains(text, new Browser().Get("showShop.aspx?uin=" + name));

        admin.Get("admin/YX_SitModel/YX_SecondArea.aspx?searchtype=3&keyword=" + Uri.EscapeDataString("链店" + name));
        admin.Post(new() { ["yx_id"] = Sql.Scalar("select yx_shopid from yx_shop where yx_shopuser=@p0", name).ToString() }, "Button2");
        Assert.Contains("showshop.aspx?uin=" + name, new Browser().Get("VipUser/YX_SecondArea.aspx?username=" + name));
    }

    [Fact]
    public void ASellerPostsAFixedPriceAndAnAuctionProductThatTheProductPageShows()
    {
        var name = Unique("sell");
        var id = Seller(name);
        Shop(id, "店" + name);
        var cls = Class(Unique("类"));
        // The class's attribute "颜色" (red, blue) and a brand of the class.
        var colour = Convert.ToInt32(Sql.Scalar("insert into yx_prosx (yx_parentid, yx_classid, yx_name, yx_check) values (0, @p0, '颜色', 1) returning yx_id", cls));
        var red = Convert.ToInt32(Sql.Scalar("insert into yx_prosx (yx_parentid, yx_classid, yx_name) values (@p0, 0, '红色'), (@p0, 0, '蓝色') returning yx_id", colour));
        var brand = Convert.ToInt32(Sql.Scalar("insert into yx_pinpai (yx_pinpainame, yx_classid) values (@p0, @p1) returning yx_id", "牌" + name, cls.ToString()));
        var b = LogIn(name);
        Assert.Contains("YX_sell_type.aspx?cSellType=2", b.Get("VipUser/YX_Sell.aspx"));
        var form = Sell(b, 1, cls, new Dictionary<string, string> { ["stitle"] = "一口价" + name, ["content"] = "说明" + name, ["dwNum"] = "5", ["dwPrice_bin"] = "99.5", ["prosx"] = red.ToString(), ["propp"] = brand.ToString(), ["cInvoiceType"] = "1" }, picture: true);
        Assert.Contains("蓝色", form);
        Assert.Contains("牌" + name, form);
        Assert.Contains("商品发布成功", b.Html);
        var fixedId = Convert.ToInt32(Sql.Scalar("select yx_id from yx_product where yx_productname=@p0", "一口价" + name));
        Assert.Equal(red + "|" + brand, Sql.Scalar("select yx_prosxid || '|' || yx_pinpai from yx_product where yx_id=@p0", fixedId));
        Assert.Equal(id + "|" + cls + "|0|99.5|5|5|0|1", Sql.Scalar("select yx_userid || '|' || yx_class || '|' || yx_progmfs || '|' || yx_proprice || '|' || yx_kcnum || '|' || yx_ynnum || '|' || yx_zt || '|' || yx_veri from yx_product where yx_id=@p0", fixedId));
        var pic = (string)Sql.Scalar("select yx_spic from yx_product where yx_id=@p0", fixedId);
        Assert.StartsWith("YX_UpFile/Small/", pic);
        Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", pic)));

        Sell(b, 2, cls, new Dictionary<string, string> { ["stitle"] = "拍卖" + name, ["content"] = "说明", ["dwNum"] = "1", ["dwPrice_auc"] = "10", ["dwPriceToAdd"] = "2" });
        Assert.Contains("商品发布成功", b.Html);
        var auctionId = Convert.ToInt32(Sql.Scalar("select yx_id from yx_product where yx_productname=@p0", "拍卖" + name));
        Assert.Equal("1|10|2", Sql.Scalar("select yx_progmfs || '|' || yx_proprice || '|' || yx_projjfd from yx_product where yx_id=@p0", auctionId));

        var page = new Browser().Get("ShowProduct.aspx?YX_MID=" + fixedId);
        Assert.Contains("一口价" + name, page);
        Assert.Contains("99.5", page);
        Assert.Contains("<B>颜色：</B>红色", page);
        Assert.Contains("牌" + name, page);
        Assert.Contains("无保修 </LI> <LI><B>发　　票：</B> 有发票", page);
        Assert.Contains("拍卖" + name, new Browser().Get("ShowProduct.aspx?YX_MID=" + auctionId));
        var staticPage = File.ReadAllText(Path.Combine(SiteFixture.Root, "web", "shops", "ShowProduct_" + fixedId + ".html"));
        Assert.Contains("一口价" + name, staticPage);
        Assert.Matches("开始时间.*结束时间.*无保修.*有发票.*付款方式", staticPage);
    }

    // A product on sale as YX_sell_type stores one (fixed price, 14 days, seller pays the postage).
    static int Product(int seller, string name, int state = 0, string reason = null) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_userid, yx_class, yx_productname, yx_procon, yx_ynnum, yx_kcnum, yx_proyxq, yx_yb, yx_yhdyf, yx_jyfs, yx_proprice, yx_progmfs, yx_num, yx_zt, yx_wgyy, yx_veri, yx_addtime, yx_spic) values (@p0, 0, @p1, '说明', 3, 3, 14, 1, 1, 1, 20, 0, 0, @p2, @p3, 1, @p4, '') returning yx_id",
            seller, name, state, (object)reason ?? DBNull.Value, DateTime.Now));

    [Fact]
    public void ASellerEditsAProductTakesOneOffSaleAndDeletesAnother()
    {
        var name = Unique("edit");
        var id = Seller(name);
        int edited = Product(id, "原名" + name), off = Product(id, "下架" + name), gone = Product(id, "删除" + name);
        var b = LogIn(name);
        b.Get("VipUser/YX_editsell_type.aspx?yx_id=" + edited);
        Assert.Contains("原名" + name, b.Html);
        b.Post(new Dictionary<string, string> { ["sTitle"] = "新名" + name, ["dwPrice_bin"] = "88", ["dwNum"] = "7" }, "Button1");
        Assert.Contains("商品修改成功", b.Html);
        Assert.Equal("新名" + name + "|88|7|0|说明", Sql.Scalar("select yx_productname || '|' || yx_proprice || '|' || yx_kcnum || '|' || yx_zt || '|' || yx_procon from yx_product where yx_id=@p0", edited));
        var cls = Class(Unique("类"));
        b.Get("VipUser/YX_editsell_type.aspx?yx_id=" + edited);
        b.Click(WebUtility.HtmlDecode(Regex.Match(b.Html, "href=\"(YX_editsell_type.aspx[?]Action=selecttype[^\"]*)\"").Groups[1].Value));
        b.Post(new Dictionary<string, string> { ["classroot"] = cls.ToString() }, "nextID");
        b.Post(new Dictionary<string, string>(), "Button1");
        Assert.Equal(cls + "|说明", Sql.Scalar("select yx_class || '|' || yx_procon from yx_product where yx_id=@p0", edited));
        Assert.Contains("新名" + name, new Browser().Get("ShowProduct.aspx?YX_MID=" + edited));

        Assert.Contains("下架" + name, b.Get("VipUser/selling_commodity.aspx"));
        b.Post(new Dictionary<string, string> { ["YX_CH"] = off.ToString() }, "Button2");
        Assert.Equal(1, Sql.Scalar("select yx_zt from yx_product where yx_id=@p0", off));
        var list = b.Get("VipUser/selling_commodity.aspx");
        Assert.DoesNotContain("下架" + name, list);
        Assert.Contains("新名" + name, list);
        // The delete button sends the form to selling_commodity.aspx?del=del.
        b.Post(new Dictionary<string, string> { ["YX_CH"] = gone.ToString(), ["del"] = "del", ["submit22"] = "删除" }, "submit22");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", gone));
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", edited));
    }

    [Fact]
    public void ASellerRecommendsAProductFromHisListAndEditsTheRecommendation()
    {
        var name = Unique("rec");
        var id = Seller(name);
        var top = Class(Unique("类"));
        var sub = SubClass(Unique("子类"), top);
        var product = Product(id, "推荐品" + name);
        Sql.Exec("update yx_product set yx_class=@p0 where yx_id=@p1", sub, product);
        var b = LogIn(name);
        foreach (var (title, price, days, cls) in new[] { ("新品推荐", "18", "30", top), ("特价推荐", "15", "7", sub) })
        {
            b.Get("VipUser/selling_commodity.aspx");
            b.Click("YX_edittype.aspx?YX_ID=" + product);
            Assert.Contains("推荐品" + name, b.Html);
            b.Post(new Dictionary<string, string> { ["TextBox2"] = title, ["TextBox1"] = price, ["TextBox3"] = "说明" + title, ["dwValidDuration"] = days, ["classid"] = cls.ToString() }, "Button1");
            Assert.Contains("商品推荐成功", b.Html);
            Assert.Equal(string.Join("|", id, cls, days, title, price, "说明" + title), Sql.Scalar("select string_agg(yx_userid || '|' || yx_classid || '|' || yx_days || '|' || yx_name || '|' || yx_price || '|' || yx_special, ';') from yx_commend where yx_productid=@p0", product));
        }
        b.Get("VipUser/YX_edittype.aspx?YX_ID=" + product);
        Assert.Contains("<span id=\"commend\">特价推荐 15 7 说明特价推荐 </span>", b.Html);
    }

    [Fact]
    public void ASellerSeesHisTakenDownProductsWithTheReasonAndPutsOneBackOnSale()
    {
        var name = Unique("viol");
        var id = Seller(name);
        int back = Product(id, "违规" + name, 2, "重复铺货"), gone = Product(id, "再删" + name, 2, "广告商品");
        var b = LogIn(name);
        var html = b.Get("VipUser/violation_commodity.aspx");
        Assert.Contains("违规" + name, html);
        Assert.Contains("重复铺货", html);
        b.Post(new Dictionary<string, string> { ["YX_CH"] = back.ToString() }, "Button2");
        Assert.Equal(0, Sql.Scalar("select yx_zt from yx_product where yx_id=@p0", back));
        Assert.DoesNotContain("违规" + name, b.Html);
        // The delete button sends the ticked boxes to violation_commodity.aspx?del=del without the page state.
        b.Get("VipUser/violation_commodity.aspx?del=del&submitdel=" + Uri.EscapeDataString("删除") + "&YX_CH=" + gone);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", gone));
    }

    [Fact]
    public void AMemberPostsEditsAndListsABuyOffer()
    {
        var name = Unique("buy");
        var id = Seller(name);
        var cls = Class(Unique("类"));
        var b = LogIn(name);
        // A subclass is offered its own attributes, not its root's.
        var sub = SubClass(Unique("子类"), cls);
        foreach (var (c, attr) in new[] { (cls, "根色"), (sub, "子色") })
            Sql.Exec("with a as (insert into yx_prosx (yx_parentid, yx_classid, yx_name) values (0, @p0, @p1) returning yx_id) insert into yx_prosx (yx_parentid, yx_classid, yx_name) select yx_id, 0, '值' from a", c, attr);
        b.Get("VipUser/yx_buygoods.aspx");
        var form = b.Post(new Dictionary<string, string> { ["classroot"] = cls.ToString(), ["DropDownList2"] = sub.ToString() }, "nextID");
        Assert.Contains("子色", form);
        Assert.DoesNotContain("根色", form);
        b.Get("VipUser/yx_buygoods.aspx");
        b.Post(new Dictionary<string, string> { ["classroot"] = cls.ToString() }, "nextID");
        b.Post(new Dictionary<string, string> { ["stitle"] = "求购" + name, ["content"] = "要新的", ["dwNum"] = "4", ["dwPrice_bin"] = "30" }, "Button1");
        Assert.Contains("求购信息发布成功", b.Html);
        var offer = Convert.ToInt32(Sql.Scalar("select yx_id from yx_buyproduct where yx_productname=@p0", "求购" + name));
        Assert.Equal(id + "|" + cls + "|4|30|要新的", Sql.Scalar("select yx_userid || '|' || yx_class || '|' || yx_kcnum || '|' || yx_proprice || '|' || yx_procon from yx_buyproduct where yx_id=@p0", offer));
        Assert.Contains("求购" + name, new Browser().Get("showbuyproduct.aspx?YX_MID=" + offer));

        b.Get("VipUser/yx_editbuy_type.aspx?yx_id=" + offer);
        b.Post(new Dictionary<string, string> { ["sTitle"] = "改求购" + name, ["dwPrice_bin"] = "45" }, "Button1");
        Assert.Contains("求购信息修改成功", b.Html);
        Assert.Equal("改求购" + name + "|45|4", Sql.Scalar("select yx_productname || '|' || yx_proprice || '|' || yx_kcnum from yx_buyproduct where yx_id=@p0", offer));
        Assert.Contains("改求购" + name, new Browser().Get("showbuyproduct.aspx?YX_MID=" + offer));

        Assert.Contains("改求购" + name, b.Get("VipUser/yx_buyer.aspx"));
        b.Post(new Dictionary<string, string>(), Regex.Match(b.Html, "name=\"([^\"]+)\" value=\"改数量\"").Groups[1].Value);
        b.Post(new Dictionary<string, string> { [Regex.Match(b.Html, "name=\"([^\"]+TextBox1)\"").Groups[1].Value] = "9" }, Regex.Match(b.Html, "name=\"([^\"]+)\" value=\"保存\"").Groups[1].Value);
        Assert.Equal(9, Sql.Scalar("select yx_kcnum from yx_buyproduct where yx_id=@p0", offer));
        b.Get("VipUser/yx_buyer.aspx");
        b.Post(new Dictionary<string, string> { ["YX_CH"] = offer.ToString() }, "Button1");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_buyproduct where yx_id=@p0", offer));
    }

    [Fact]
    public void APostWithoutAQuantityIsRefusedAndTheHundredProductLimitHolds()
    {
        var name = Unique("rule");
        var id = Seller(name);
        var cls = Class(Unique("类"));
        var b = LogIn(name);
        Sell(b, 1, cls, new Dictionary<string, string> { ["stitle"] = "空数量" + name, ["content"] = "说明", ["dwNum"] = "", ["dwPrice_bin"] = "5" });
        Assert.Contains("商品数量必须为数字", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_product where yx_userid=@p0", id));

        b.Get("VipUser/YX_sell_type.aspx?cSellType=1");
        b.Post(new Dictionary<string, string> { ["classroot"] = cls.ToString() }, "nextID");
        Sql.Exec("insert into yx_product (yx_userid, yx_productname, yx_zt, yx_veri) select @p0, 'p' || n, 1, 0 from generate_series(1, 101) n", id);
        b.Post(new Dictionary<string, string> { ["stitle"] = "过限" + name, ["content"] = "说明", ["dwNum"] = "3", ["dwPrice_bin"] = "5" }, "Button1");
        Assert.Contains("限制会员发布商品数量为100个", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_product where yx_productname=@p0", "过限" + name));
    }

    [Fact]
    public void ASellerOpensAShopCounterPaidFromHisBalanceButNotBeyondIt()
    {
        var grade = Convert.ToInt32(Sql.Scalar("insert into yx_store (yx_name, yx_money, yx_num) values (@p0, 50, 500) returning yx_id", Unique("金牌")));
        var name = Unique("grade");
        var id = Seller(name, 80);
        Shop(id, "店" + name);
        var b = LogIn(name);
        b.Get("VipUser/YX_Entrust.aspx");
        b.Post(new Dictionary<string, string> { ["DropDdj"] = grade.ToString() }, "DropDdj", eventTarget: true);
        Assert.Equal("50.00", Browser.FormFields(b.Html)["Text_money"]);
        b.Post(new Dictionary<string, string> { ["DropDDate"] = "90" }, "Butdj");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal(grade + "|90|30", Sql.Scalar("select s.yx_shopdj || '|' || s.yx_daytime || '|' || u.yx_money from yx_shop s join yx_userinfo u on u.yx_userid=s.yx_shopuserid where s.yx_shopuserid=@p0", id));
        Assert.Equal(DateTime.Now.AddDays(90).Date, ((DateTime)Sql.Scalar("select yx_endtime from yx_shop where yx_shopuserid=@p0", id)).Date);

        var poor = Unique("poor");
        var poorId = Seller(poor, 10);
        Shop(poorId, "店" + poor);
        b = LogIn(poor);
        b.Get("VipUser/YX_Entrust.aspx");
        b.Post(new Dictionary<string, string> { ["DropDdj"] = grade.ToString() }, "DropDdj", eventTarget: true);
        b.Post(new Dictionary<string, string>(), "Butdj");
        Assert.Contains("余额不足", b.Html);
        Assert.Equal("0|10", Sql.Scalar("select s.yx_shopdj || '|' || u.yx_money from yx_shop s join yx_userinfo u on u.yx_userid=s.yx_shopuserid where s.yx_shopuserid=@p0", poorId));
    }

    [Fact]
    public void ASellerOrdersARechargeAndWithdrawsToHisBankAccount()
    {
        var name = Unique("rui");
        var id = Seller(name, 300);
        var b = LogIn(name);
        b.Get("VipUser/YX_Entrust.aspx");
        b.Post(new Dictionary<string, string> { ["Text_moenys"] = "25" }, "ButtCz");
        Assert.Contains("VipUser/YX_Worth.aspx?orderid=", b.Address.ToString());
        Assert.Equal(25.0, Sql.Scalar("select yx_money from yx_worth where yx_userid=@p0", id));

        b.Get("VipUser/YX_Entrust.aspx");
        b.Post(new Dictionary<string, string> { ["Text_Rui"] = "120" }, "But_Rui");
        Assert.Contains("尚未设置网银", b.Html);
        Sql.Exec("insert into yx_onlinepayment (yx_userid, yx_hankname, yx_hankuser) values (@p0, '支付宝', '6222000011112222')", id);
        b.Get("VipUser/YX_Entrust.aspx");
        b.Post(new Dictionary<string, string> { ["Text_Rui"] = "120" }, "But_Rui");
        Assert.Contains("提现成功", b.Html);
        Assert.Equal("120|0|180", Sql.Scalar("select r.yx_money || '|' || r.yx_start || '|' || u.yx_money from yx_rui r join yx_userinfo u on u.yx_userid=r.yx_userid where r.yx_userid=@p0", id));
        Assert.Contains("未入帐", b.Get("VipUser/YX_Entrust.aspx"));
    }

    [Fact]
    public void ASellerAppliesToTheConsumerProtectionPlan()
    {
        var name = Unique("gua");
        var id = Seller(name);
        var cls = Class(Unique("保障类"));
        Sql.Exec("update yx_productclass set yx_money=200 where yx_id=@p0", cls);
        Sql.Exec("update yx_shop set yx_shopclass=@p1 where yx_shopid=@p0", Shop(id, "店" + name), cls);
        var b = LogIn(name);
        b.Get("VipUser/YX_Consume.aspx");
        b.Post(new Dictionary<string, string>(), "But_sq");
        b.Post(new Dictionary<string, string>(), "But_tj");
        Assert.Contains("保障金为：<font color=red>200.00</font>", b.Html);
        b.Post(new Dictionary<string, string>(), "But_send");
        Assert.Contains("请等待官方审核", b.Html);
        Assert.Equal(2, Sql.Scalar("select yx_guastart from yx_shop where yx_shopuserid=@p0", id));
    }

    [Fact]
    public void AMemberComplainsAboutAProductAndTheSellerSeesTheComplaint()
    {
        string sellerName = Unique("accused"), buyerName = Unique("plaint");
        var seller = Seller(sellerName);
        var buyer = Seller(buyerName);
        var product = Product(seller, "被诉" + sellerName);
        var b = LogIn(buyerName);
        b.Get("VipUser/law_list.aspx?falg=context&YX_MID=" + product + "&Proname=" + Uri.EscapeDataString("被诉" + sellerName) + "&type=3");
        Assert.Contains(sellerName, b.Html);
        b.Post(new Dictionary<string, string> { ["text"] = "卖违禁品" + buyerName }, "But_add");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal(seller + "|出售禁售品|卖违禁品" + buyerName, Sql.Scalar("select yx_tsuserid || '|' || yx_tstype || '|' || yx_tscontent from yx_ts where yx_userid=@p0 and yx_proid=@p1", buyer, product));
        Assert.Contains("卖违禁品" + buyerName, b.Get("VipUser/law_list.aspx?falg=ts"));

        var s = LogIn(sellerName);
        s.Get("VipUser/law_list.aspx?falg=ts");
        s.Post(new Dictionary<string, string>(), "LinkButton2", eventTarget: true);
        Assert.Contains("卖违禁品" + buyerName, s.Html);
        Assert.Contains("被诉" + sellerName, s.Html);
    }

    [Fact]
    public void TheClassPickerListsTheChildClassesOfAClass()
    {
        var root = Class(Unique("根"));
        var child = Unique("子");
        SubClass(child, root);
        var xml = new Browser().Get("VipUser/RetPinpai.aspx?state=" + root);
        Assert.Contains("<PinPai>", xml);
        Assert.Contains(child, xml);
    }

    static string Button(string html, string text) => Regex.Match(html, "name=\"([^\"]+)\" value=\"" + text + "\"").Groups[1].Value;

    [Fact]
    public void ASellerSetsHisBannerAndStyleAndLinksAnotherShop()
    {
        string name = Unique("banner"), other = Unique("friend");
        var id = Seller(name);
        Shop(id, "店" + name);
        Shop(Seller(other), "友店" + other);
        var b = LogIn(name);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=3");
        b.Post(new Dictionary<string, string> { ["banner_display_radio"] = "1", ["banermode"] = "1", ["zpwz"] = "横幅" + name, ["lxfs"] = "010-1234", ["xcy"] = "全场包邮", ["content2"] = "<b>自定义</b>" }, "Button3");
        Assert.Equal("1|1|横幅" + name + "|010-1234|全场包邮|<b>自定义</b>", Sql.Scalar("select yx_addisplay || '|' || yx_adtype || '|' || yx_adtitle || '|' || yx_adtel || '|' || yx_adtext || '|' || yx_banercontent from yx_shop where yx_shopuserid=@p0", id));
        b.Get("VipUser/YX_ShopBasis.aspx?Action=4");
        b.Post(new Dictionary<string, string> { ["DropDownList2"] = "1" }, "Button8");
        Assert.Equal(1, Sql.Scalar("select yx_shoptemplate from yx_shop where yx_shopuserid=@p0", id));
        b.Get("VipUser/YX_ShopBasis.aspx?Action=5");
        b.Post(new Dictionary<string, string> { ["shopusername"] = other }, "Button4");
        Assert.Contains("执行成功", b.Html);
        Assert.Equal("友店" + other, Sql.Scalar("select l.yx_webname from yx_link l join yx_userinfo u on u.yx_userid=l.yx_linkuserid where l.yx_userid=@p0 and u.yx_user=@p1", id, other));
        Assert.Contains("友店" + other, new Browser().Get("showshop.aspx?uin=" + name));
        // A second link, then the first one's 删除 (the form's __EVENTVALIDATION passes the request filter).
        string third = Unique("friend");
        Shop(Seller(third), "友店" + third);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=5");
        b.Post(new Dictionary<string, string> { ["shopusername"] = third }, "Button4");
        Assert.Contains("执行成功", b.Html);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=5");
        Assert.Contains("已有 <span id=\"Label1\">2</span> 个", b.Html);
        b.Post(new Dictionary<string, string>(), Regex.Match(b.Html, "友店" + other + "[^<]*<a[^>]*__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value, eventTarget: true);
        Assert.Contains("执行成功", b.Html);
        Assert.Equal("友店" + third, Sql.Scalar("select string_agg(yx_webname, ',') from yx_link where yx_userid=@p0", id));
    }

    [Fact]
    public void ASellerRenamesAShopClassAndFilesAProductIntoAnother()
    {
        var name = Unique("cls");
        var id = Seller(name);
        Shop(id, "店" + name);
        int first = Convert.ToInt32(Sql.Scalar("insert into yx_shopclass (yx_shopname, yx_userid) values (@p0, @p1) returning yx_shopclassid", "甲" + name, id));
        int second = Convert.ToInt32(Sql.Scalar("insert into yx_shopclass (yx_shopname, yx_userid) values (@p0, @p1) returning yx_shopclassid", "乙" + name, id));
        var product = Product(id, "货" + name);
        Sql.Exec("update yx_product set yx_shopclassid=@p1 where yx_id=@p0", product, first);
        var b = LogIn(name);
        b.Get("VipUser/YX_ShopBasis.aspx?Action=6");
        var row = Regex.Match(b.Html, "value=\"甲" + name + "\" name=\"([^\"]+)shopname\"").Groups[1].Value;
        b.Post(new Dictionary<string, string> { [row + "shopname"] = "丙" + name }, row + "edit");
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_shopclass where yx_shopclassid=@p0 and yx_shopname=@p1", first, "丙" + name));
        b.Get("VipUser/YX_ShopBasis.aspx?Action=7");
        Assert.Contains("货" + name, b.Html);
        b.Post(new Dictionary<string, string> { [Regex.Match(b.Html, "name=\"([^\"]+DropDownList4)\"").Groups[1].Value] = second.ToString() }, Button(b.Html, "修改分类"));
        Assert.Equal(second, Sql.Scalar("select yx_shopclassid from yx_product where yx_id=@p0", product));
    }
}
