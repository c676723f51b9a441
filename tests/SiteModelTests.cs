using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The back office's site models (admin/YX_SitModel/): template sets, custom tags, modules, shop
// levels, second-level shop names, mail to subscribers, members' marks.
[Collection("site")]
public class SiteModelTests
{
    const string Page = "admin/YX_SitModel/";

    // Makes a new template set whose home page template is `home` the selected one while `body`
    // runs, then selects again the set(s) selected before.
    internal static void WithHomeTemplate(string home, Action<int> body)
    {
        var before = (int[])Sql.Scalar("select coalesce(array_agg(yx_id), '{}') from yx_template where yx_template_selectedflag=1");
        var tid = Convert.ToInt32(Sql.Scalar("insert into yx_template (yx_template_name, yx_template_dir, yx_template_desc) values ('测试方案', 'default', '') returning yx_id"));
        Sql.Exec("insert into yx_cmsmodel (yx_cmsmodelname, yx_cmstype, yx_cmscontent, yx_templatetype, channelid) values ('default', '0', @p0, @p1, 0)", home, tid);
        Sql.Exec("update yx_template set yx_template_selectedflag = case when yx_id=@p0 then 1 else 0 end", tid);
        try { body(tid); }
        finally { Sql.Exec("update yx_template set yx_template_selectedflag = case when yx_id = any(@p0) then 1 else 0 end", before); }
    }

    [Fact]
    public void ATemplateSetAddedAndSelectedDrawsTheStorefront()
    {
        var name = "方案" + Guid.NewGuid().ToString("N")[..8];
        var b = AdminLogin.As();
        b.Get(Page + "YX_Tempalte.aspx?Flag=Add");
        b.Post(new() { ["t1"] = name, ["t2"] = "default", ["t3"] = "新方案" }, "Button3");
        Assert.Contains("操作成功", b.Html);
        var tid = Convert.ToInt32(Sql.Scalar("select yx_id from yx_template where yx_template_name=@p0", name));
        Sql.Exec("insert into yx_cmsmodel (yx_cmsmodelname, yx_cmstype, yx_cmscontent, yx_templatetype, channelid) values ('default', '0', @p0, @p1, 0)", "<h1>" + name + "首页</h1>", tid);
        var before = (int[])Sql.Scalar("select array_agg(yx_id) from yx_template where yx_template_selectedflag=1");
        try
        {
            b.Get(Page + "YX_Tempalte.aspx?Flag=Admin");
            Assert.Contains(name, b.Html);
            b.Post(new() { ["YX_CH"] = tid.ToString(), ["DropDownList1"] = "1" }, "Button2");
            Assert.Contains("操作成功", b.Html);
            Assert.Equal(tid, Convert.ToInt32(Sql.Scalar("select string_agg(yx_id::text, ',') from yx_template where yx_template_selectedflag=1")));
            Assert.Contains("<h1>" + name + "首页</h1>", new Browser().Get("Default.aspx"));
        }
        finally { Sql.Exec("update yx_template set yx_template_selectedflag = case when yx_id = any(@p0) then 1 else 0 end", before); }
    }

    [Fact]
    public void ATemplateSetIsEditedAndOnlyAnUnselectedOneIsDeletedWithItsTemplates()
    {
        var b = AdminLogin.As();
        var tid = Convert.ToInt32(Sql.Scalar("insert into yx_template (yx_template_name, yx_template_dir, yx_template_desc) values ('待删方案', 'old', '') returning yx_id"));
        Sql.Exec("insert into yx_cmsmodel (yx_cmsmodelname, yx_cmscontent, yx_templatetype) values ('default', 'x', @p0)", tid);
        b.Get(Page + "YX_Tempalte.aspx?Flag=Edit&YX_FX=" + tid);
        Assert.Contains("value=\"待删方案\"", b.Html);
        b.Post(new() { ["et2"] = "blue" }, "Button1");
        Assert.Equal("blue", Sql.Scalar("select yx_template_dir from yx_template where yx_id=@p0", tid));

        // Ticked together with an unselected set, the selected set is still refused, and neither is deleted.
        WithHomeTemplate("<p>首页</p>", selected =>
        {
            b.Get(Page + "YX_Tempalte.aspx?Flag=Admin");
            b.Post(new() { ["YX_CH"] = tid + "," + selected, ["DropDownList1"] = "2" }, "Button2");
            Assert.Contains("选中状态的模板不能删除", b.Html);
            Assert.Equal(2L, Sql.Scalar("select count(*) from yx_template where yx_id in (@p0, @p1)", tid, selected));
        });

        b.Get(Page + "YX_Tempalte.aspx?Flag=Admin");
        b.Post(new() { ["YX_CH"] = tid.ToString(), ["DropDownList1"] = "2" }, "Button2");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_template where yx_id=@p0", tid));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_cmsmodel where yx_templatetype=@p0", tid));
    }

    [Fact]
    public void ACustomTagAddedAndEditedChangesTheHomePage()
    {
        WithHomeTemplate("<p>{$Hope_TestTag$}</p>", tid =>
        {
            var b = AdminLogin.As();
            b.Get(Page + "YX_Admin_SitCMS.aspx?YX_FS=CurCMS&ChannelID=0");
            b.Post(new() { ["TextBox1"] = "Hope_TestTag", ["TextBox4"] = "<b>甲标签</b>", ["TextBox5"] = "测试标签" }, "Button3");
            Assert.Contains("操作成功", b.Html);
            Assert.Contains("<p><b>甲标签</b></p>", new Browser().Get("Default.aspx"));

            var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_cms where yx_templatetype=@p0 and yx_cms_name='Hope_TestTag'", tid));
            Assert.Equal("测试标签", Sql.Scalar("select yx_cms_sm from yx_cms where yx_id=@p0", id));
            b.Get(Page + "YX_Amin_CMS.aspx?YX_FX=" + id);
            var description = "说明" + new string('长', 60);
            b.Post(new() { ["t4"] = "<i>乙标签</i>", ["t3"] = description }, "Button3");
            Assert.Contains("<p><i>乙标签</i></p>", new Browser().Get("Default.aspx"));
            Assert.Equal(description, Sql.Scalar("select yx_cms_sm from yx_cms where yx_id=@p0", id));

            b.Get(Page + "YX_Amin_CMS.aspx?YX_FS=Admin");
            Assert.Contains("Hope_TestTag", b.Html);
            b.Post(new() { ["YX_CH"] = id.ToString() }, "Button2");
            Assert.Equal(0L, Sql.Scalar("select count(*) from yx_cms where yx_id=@p0", id));
        });
    }

    [Fact]
    public void AModuleAddedShowsOnTheHomePageAndIsDeleted()
    {
        WithHomeTemplate("<div>{$Hope_TestMod$}</div>", tid =>
        {
            var b = AdminLogin.As();
            b.Get(Page + "YX_Module.aspx?YX_FS=AddCMS");
            b.Post(new() { ["t1"] = "Hope_TestMod", ["t3"] = "测试模块", ["t4"] = "<u>模块内容</u>" }, "Button3");
            Assert.Contains("操作成功", b.Html);
            var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_modcms where yx_templatetype=@p0 and yx_modcmsname='Hope_TestMod' and channeltype=0", tid));
            Assert.Contains("<div><u>模块内容</u></div>", new Browser().Get("Default.aspx"));

            // Edit mode fills the form from the custom tag named by YX_FX.
            var tag = Sql.Scalar("insert into yx_cms (yx_cms_name, yx_cms_sm, yx_cms_code, yx_templatetype) values ('Hope_EditMod', '编辑模块', 'x', @p0) returning yx_id", tid);
            b.Get(Page + "YX_Module.aspx?YX_FS=EditCMS&YX_FX=" + tag);
            Assert.Contains("value=\"Hope_EditMod\"", b.Html);

            b.Get(Page + "YX_Module.aspx");
            Assert.Contains("测试模块", b.Html);
            b.Post(new() { ["YX_CH"] = id.ToString() }, "Button2");
            Assert.Equal(0L, Sql.Scalar("select count(*) from yx_modcms where yx_id=@p0", id));
        });
    }

    [Fact]
    public void AShopLevelIsSavedAndEditedButNotWithAPriorityInUse()
    {
        var name = "金牌" + Guid.NewGuid().ToString("N")[..6];
        var ordinal = new Random().Next(1000, 100000);
        var b = AdminLogin.As();
        b.Get(Page + "YX_RankStore.aspx?falg=add");
        b.Post(new() { ["YX_Dl"] = name, ["YX_Je"] = "30", ["Text_sx"] = ordinal.ToString(), ["Text_num"] = "50" }, "But_add");
        Assert.Contains("添加成功", b.Html);
        var id = Convert.ToInt32(Sql.Scalar("select yx_id from yx_store where yx_name=@p0 and yx_money=30 and yx_ordinal=@p1 and yx_num=50", name, ordinal));

        b.Get(Page + "YX_RankStore.aspx?falg=add");
        b.Post(new() { ["YX_Dl"] = name + "2", ["YX_Je"] = "10", ["Text_sx"] = ordinal.ToString(), ["Text_num"] = "5" }, "But_add");
        Assert.Contains("店铺优先级已存在", b.Html);

        b.Get(Page + "YX_RankStore.aspx");
        Assert.Contains(name, b.Html);
        b.Get(Page + $"YX_RankStore.aspx?falg=edit&YX_MID={id}&names={Uri.EscapeDataString(name)}&moneys=30&xuehao={ordinal}&num=50");
        b.Post(new() { ["Text_Jes"] = "45" }, "But_edit");
        Assert.Contains("修改成功", b.Html);
        Assert.Equal(45.0, Convert.ToDouble(Sql.Scalar("select yx_money from yx_store where yx_id=@p0", id)));
    }

    [Fact]
    public void SecondLevelShopNamesAreOpenedAndClosed()
    {
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_shop (yx_shopuser, yx_shopname, yx_stat) values ('二级店主', '二级域名测试店', 0) returning yx_shopid"));
        var b = AdminLogin.As();
        b.Get(Page + "YX_SecondArea.aspx?searchtype=3&keyword=" + Uri.EscapeDataString("二级域名测试店"));
        Assert.Contains("二级域名测试店", b.Html);
        b.Post(new() { ["yx_id"] = id.ToString() }, "Button2");
        Assert.Equal(1, Convert.ToInt32(Sql.Scalar("select yx_stat from yx_shop where yx_shopid=@p0", id)));
        b.Get(Page + "YX_SecondArea.aspx?YX_FS=edit&falg=1&YX_MID=" + id);
        Assert.Equal(0, Convert.ToInt32(Sql.Scalar("select yx_stat from yx_shop where yx_shopid=@p0", id)));
    }

    [Fact]
    public void MailToSubscribersLandsInThePickupFolder()
    {
        var to = "sub" + Guid.NewGuid().ToString("N")[..10] + "@example.com";
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_mailsubscribe (yx_mail) values (@p0) returning yx_id", to));
        var b = AdminLogin.As();
        b.Get(Page + "YX_SendMail.aspx");
        var fields = new Dictionary<string, string> { ["yx_id"] = id.ToString(), ["TextBox1"] = "", ["TextBox3"] = "localhost", ["TextBox4"] = "shop@example.com", ["TextBox5"] = "pw" };
        b.Post(fields, "Button2");
        Assert.Contains("邮件内容填写完整", b.Html);
        Assert.DoesNotContain(Directory.GetFiles("/tmp/yxshop-mail"), f => File.ReadAllText(f).Contains(to));

        b.Get(Page + "YX_SendMail.aspx");
        fields["TextBox1"] = "新品上市";
        b.Post(fields, "Button2");
        Assert.Contains("发送成功", b.Html);
        Assert.Single(Directory.GetFiles("/tmp/yxshop-mail"), f => File.ReadAllText(f).Contains(to));
    }

    [Fact]
    public void MembersMarksAreListedAndDeleted()
    {
        var user = Convert.ToInt32(Sql.Scalar("insert into yx_userinfo (yx_user) values ('标签会员') returning yx_userid"));
        var cls = Convert.ToInt32(Sql.Scalar("insert into yx_productclass (yx_id, yx_classname) select coalesce(max(yx_id), 0) + 1, '标签分类' from yx_productclass returning yx_id"));
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_mark (yx_userid, yx_classid, yx_name) values (@p0, @p1, '会员收藏标签') returning yx_id", user, cls));
        var b = AdminLogin.As();
        b.Get(Page + "YX_pals.aspx");
        Assert.Contains("会员收藏标签", b.Html);
        b.Post(new() { ["YX_CH"] = id.ToString() }, "Button2");
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_mark where yx_id=@p0", id));
    }
}
