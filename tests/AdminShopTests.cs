using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// Back office, admin/YX_Shop and admin/YX_user: shops (approve, close, grade), shop payments
// (YX_Consume), shop classes, shop templates and members' favourites.
[Collection("site")]
public class AdminShopTests
{
    static readonly string Tag = (DateTime.Now.Ticks % 1000000).ToString();

    static int Shop(string name, int flag = 1, int gua = 0, int user = 0, int cls = 0) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_shop (yx_shopname, yx_shopuser, yx_shopflag, yx_guastart, yx_shopuserid, yx_shopclass) values (@p0, @p0, @p1, @p2, @p3, @p4) returning yx_shopid", name, flag, gua, user, cls));
    static int Member(string name, double money) =>
        Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user, yx_userrank, yx_money) values (@p0, 2, @p1) returning yx_userid", name, money));
    static object ShopCol(string col, int id) => Sql.Scalar("select " + col + " from yx_shop where yx_shopid=@p0", id);
    static double Money(int user) => Convert.ToDouble(Sql.Scalar("select yx_money from yx_userinfo where yx_userid=@p0", user));

    [Fact]
    public void AdminApprovesAShopAndClosesItAgain()
    {
        var id = Shop("待开通店" + Tag, flag: 0);
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_AdminShop.aspx");
        Assert.Contains("待开通店" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["YX_CH"] = id.ToString(), ["DropDownList1"] = "0" }, "Button2");
        Assert.Equal(1, ShopCol("yx_shopflag", id));
        b.Get("admin/YX_Shop/YX_AdminShop.aspx?YX_FS=Tag&YX_MID=" + id + "&ShopFlag=1");
        Assert.Equal(0, ShopCol("yx_shopflag", id));
    }

    [Fact]
    public void AdminChangesAShopsGradeToANewlyAddedGrade()
    {
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_AdminShop.aspx"); // the list keeps the grade names it has read
        var grade = Convert.ToInt32(Sql.Scalar("insert into yx_store (yx_name, yx_num) values (@p0, 10) returning yx_id", "金牌" + Tag));
        var id = Shop("升级店" + Tag);
        b.Get("admin/YX_Shop/YX_ShopGrade.aspx?shopid=" + id);
        b.Post(new Dictionary<string, string> { ["rblShopGrade"] = grade.ToString() }, "Button1");
        Assert.Equal(grade, ShopCol("yx_shopdj", id));
        Assert.Contains("金牌" + Tag, b.Html);
    }

    [Fact]
    public void ApprovingAShopPaymentChargesTheOwnerTheClassFeeUnlessTheBalanceIsShort()
    {
        var cls = Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_money) select coalesce(max(yx_id), 0) + 1, @p0, 0, '0', 30 from yx_productclass returning yx_id", "开店类" + Tag));
        int rich = Member("有钱店主" + Tag, 100), poor = Member("缺钱店主" + Tag, 10);
        int paid = Shop("付费店" + Tag, gua: 2, user: rich, cls: cls), unpaid = Shop("欠费店" + Tag, gua: 2, user: poor, cls: cls);
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_Consume.aspx?falg=start&YX_MID=" + paid);
        Assert.Equal(1, ShopCol("yx_guastart", paid));
        Assert.Equal(70, Money(rich));
        Assert.Contains("开店类" + Tag, b.Html);

        b.Get("admin/YX_Shop/YX_Consume.aspx?falg=start&YX_MID=" + unpaid);
        Assert.Contains("余额不足", b.Html);
        Assert.Equal(2, ShopCol("yx_guastart", unpaid));
        Assert.Equal(10, Money(poor));
    }

    [Fact]
    public void TheListShowsEveryPendingShopAndBulkApprovalChargesEachTickedShopOnce()
    {
        var cls = Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_money) select coalesce(max(yx_id), 0) + 1, @p0, 0, '0', 30 from yx_productclass returning yx_id", "批量类" + Tag));
        var owner = Member("批量店主" + Tag, 100);
        var shop = Shop("批量店" + Tag, gua: 2, user: owner, cls: cls);
        Shop("无类店" + Tag, gua: 2); // listed first, its class (0) missing
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_Consume.aspx?falg=shop");
        Assert.Contains("批量店" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["YX_CH"] = shop + ",99999999" }, "But_check");
        Assert.Contains("批量操作完成", b.Html);
        Assert.Equal(1, ShopCol("yx_guastart", shop));
        Assert.Equal(70, Money(owner));
    }

    [Fact]
    public void AdminRenamesPagesAndDeletesShopClasses()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_shopclass (yx_shopname, yx_userid) values (@p0, 0) returning yx_shopclassid", "店内分类" + Tag));
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_AdminClass.aspx?YX_FS=Edit&YX_MID=" + id);
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "改名分类" + Tag }, "botton");
        Assert.Contains("修改成功", b.Html);
        Assert.Equal("改名分类" + Tag, Sql.Scalar("select yx_shopname from yx_shopclass where yx_shopclassid=@p0", id));

        Sql.Exec("insert into yx_shopclass (yx_shopname, yx_userid) select @p0, 0 from generate_series(1, 20)", "后加分类" + Tag);
        b.Get("admin/YX_Shop/YX_AdminClass.aspx"); // 20 a page, newest first: the renamed class is on page 2
        b.Post(new Dictionary<string, string> { ["iPage"] = "2" }, "iPage", eventTarget: true);
        Assert.Contains("改名分类" + Tag, b.Html);
        // Sorted by member first (order=1), the page list keeps that sort: the highest member's class is on page 1 only.
        Sql.Exec("update yx_shopclass set yx_userid=@p0 where yx_shopclassid=@p1", int.MaxValue, id);
        Assert.Contains("改名分类" + Tag, b.Get("admin/YX_Shop/YX_AdminClass.aspx?order=1"));
        b.Post(new Dictionary<string, string> { ["iPage"] = "2" }, "iPage", eventTarget: true);
        Assert.DoesNotContain("改名分类" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["YX_CH"] = id.ToString() }, "Button2");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_shopclass where yx_shopclassid=@p0", id));
        Sql.Exec("delete from yx_shopclass where yx_shopname=@p0", "后加分类" + Tag);
    }

    [Fact]
    public void AdminAddsAShopTemplateWithAPictureChangesThePictureAndMakesItTheDefault()
    {
        var b = AdminLogin.As();
        b.Get("admin/YX_Shop/YX_AdminTemp.aspx?YX_FS=Add");
        b.Post(new Dictionary<string, string> { ["TextBox1"] = "模板" + Tag, ["TextBox2"] = "css" + Tag, ["TextBox3"] = "说明" }, "botton",
            files: new Dictionary<string, (string, byte[])> { ["photo"] = ("preview.gif", AdminUploadTests.Gif) });
        Assert.Contains("增加成功", b.Html);
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_shoptemplate where yx_shoptemplatename=@p0", "模板" + Tag));
        var pic = (string)Sql.Scalar("select yx_shoptemppic from yx_shoptemplate where yx_id=@p0", id);
        Assert.StartsWith("YX_Image/ShopTemplate/", pic);
        Assert.True(File.Exists(Path.Combine(SiteFixture.Root, "web", pic)));

        b.Get("admin/YX_Shop/YX_Upfile.aspx"); // the edit form's upload frame fills imgUrl
        b.Post(new Dictionary<string, string>(), "Button1", files: new Dictionary<string, (string, byte[])> { ["FileUpload1"] = ("new.gif", AdminUploadTests.Gif) });
        var newPic = Regex.Match(b.Html, "imgUrl\\.value='([^']+)'").Groups[1].Value;
        b.Get("admin/YX_Shop/YX_AdminTemp.aspx?YX_FS=Edit&YX_MID=" + id);
        b.Post(new Dictionary<string, string> { ["imgUrl"] = newPic }, "botton");
        Assert.Contains("修改成功", b.Html);
        Assert.Equal(newPic, Sql.Scalar("select yx_shoptemppic from yx_shoptemplate where yx_id=@p0", id));

        b.Get("admin/YX_Shop/YX_AdminTemp.aspx");
        b.Post(new Dictionary<string, string> { ["YX_CH"] = id.ToString() }, "Button1");
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_shoptemplate where yx_default=1"));
        Assert.Equal(1, Sql.Scalar("select yx_default from yx_shoptemplate where yx_id=@p0", id));
        b.Get("admin/YX_Shop/YX_AdminTemp.aspx?YX_FS=SZ&YX_MID=1"); // the seeded template again
        b.Get("admin/YX_Shop/YX_AdminTemp.aspx?YX_FS=Del&YX_MID=" + id);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_shoptemplate where yx_id=@p0", id));
        File.Delete(Path.Combine(SiteFixture.Root, "web", pic));
        File.Delete(Path.Combine(SiteFixture.Root, "web", newPic));
    }

    [Fact]
    public void AdminDeletesMembersFavourites()
    {
        int one = Convert.ToInt32(Sql.Scalar("insert into yx_collection (yx_colluser, yx_collname) values (@p0, @p1) returning yx_id", "收藏会员" + Tag, "收藏一" + Tag));
        int two = Convert.ToInt32(Sql.Scalar("insert into yx_collection (yx_colluser, yx_collname) values (@p0, @p1) returning yx_id", "收藏会员" + Tag, "收藏二" + Tag));
        var b = AdminLogin.As();
        b.Get("admin/YX_user/YX_UserCollection.aspx");
        Assert.Contains("收藏二" + Tag, b.Html);
        b.Get("admin/YX_user/YX_UserCollection.aspx?YX_FS=Del&YX_MID=" + one);
        b.Post(new Dictionary<string, string>(), "Button2"); // nothing ticked: the list again
        Assert.Contains("收藏二" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["YX_CH"] = two.ToString() }, "Button2");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_collection where yx_id in (@p0, @p1)", one, two));
    }
}
