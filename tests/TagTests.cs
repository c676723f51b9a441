using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Template tags (YX_labe/ define a tag and write its code; admin/YX_labe/ list, edit, delete).
[Collection("site")]
public class TagTests
{
    [Fact]
    public void ATagDefinedAndWrittenIsRenderedInAPageUsingItsCode()
    {
        var name = "商品展示" + Guid.NewGuid().ToString("N")[..6];
        var b = AdminLogin.As();
        b.Get("YX_labe/Yx_labeadd.aspx");
        b.Post(new() { ["Name"] = name, ["value"] = "Hope_ShowPro", ["CheckBox1"] = "on" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        var tag = Convert.ToInt32(Sql.Scalar("select yx_id from yx_labewrite where yx_name=@p0 and yx_type=1", name));
        b.Post(new() { ["Name"] = name, ["value"] = "Hope_Other" }, "Button1");
        Assert.Contains("标签名也存在", b.Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_labewrite where yx_name=@p0", name));

        b.Get("YX_labe/Yx_labewrite.aspx");
        b.Post(new() { ["DropDown_name"] = name }, "DropDown_name", eventTarget: true);
        b.Post(new(), "Button1");
        Assert.Equal("{#Hope_ShowPro#}", Browser.FormFields(b.Html)["TextBox1"]);

        b.Get("YX_labe/Yx_labeadd.aspx");
        b.Post(new() { ["DropDownList1"] = name }, "DropDownList1", eventTarget: true);
        foreach (var p in new[] { "行数", "字数", "类型" })
            b.Post(new() { ["TextBox1"] = p, ["TextBox2"] = "", ["CheckBox2"] = "on" }, "Button2");
        var ids = new[] { "行数", "字数", "类型" }.Select(p => Sql.Scalar("select yx_id from yx_labeviwe where yx_bigid=@p0 and yx_paretid=0 and yx_tpye=0 and yx_name=@p1", tag, p)).ToArray();

        b.Get("YX_labe/Yx_labewrite.aspx");
        b.Post(new() { ["DropDown_name"] = name }, "DropDown_name", eventTarget: true);
        b.Post(new() { ["tb" + ids[0]] = "1", ["tb" + ids[1]] = "30", ["tb" + ids[2]] = "0" }, "Button1");
        var code = Browser.FormFields(b.Html)["TextBox1"];
        Assert.Equal("{#Hope_ShowPro*1,30,0#}", code);
        // The page lies outside admin/: global.asax turns away a postback carrying the code's "*".
        b.Post(new(), "Button1");
        Assert.EndsWith("/default.aspx", b.Address.AbsolutePath, StringComparison.OrdinalIgnoreCase);

        var product = "标签商品" + Guid.NewGuid().ToString("N")[..6];
        Sql.Exec("insert into yx_product (yx_productname, yx_proprice, yx_veri, yx_zt, yx_addtime, yx_proyxq, yx_userid, yx_class) values (@p0, 8, 1, 0, @p1, 30, 0, 0)", product, DateTime.Now.AddMinutes(1));
        SiteModelTests.WithHomeTemplate("<div id=tagged>" + code + "</div>", _ =>
        {
            var home = new Browser().Get("Default.aspx");
            Assert.Contains(product, home);
            Assert.DoesNotContain("{#", home);
        });
    }

    [Fact]
    public void ATagsOptionIsEditedAndDeletedTheTagRenamedAndDeletedWithItsParameters()
    {
        var u = Guid.NewGuid().ToString("N")[..6];
        var tag = Convert.ToInt32(Sql.Scalar("insert into yx_labewrite (yx_name, yx_type, yx_value) values (@p0, 1, @p1) returning yx_id", "排序标签" + u, "Hope_Sort" + u));
        var param = Convert.ToInt32(Sql.Scalar("insert into yx_labeviwe (yx_name, yx_value, yx_tpye, yx_bigid, yx_paretid) values ('排序', '', 1, @p0, 0) returning yx_id", tag));
        var option = Convert.ToInt32(Sql.Scalar("insert into yx_labeviwe (yx_name, yx_value, yx_tpye, yx_bigid, yx_paretid) values ('按时间', '0', 0, @p0, @p1) returning yx_id", tag, param));
        var b = AdminLogin.As();

        b.Get("admin/YX_labe/yx_labeupdat.aspx?upnum=" + option);
        b.Post(new() { ["TextBox2"] = "按点击", ["TextBox3"] = "1" }, "Button1");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("按点击", Sql.Scalar("select yx_name from yx_labeviwe where yx_id=@p0 and yx_value='1'", option));

        b.Get("admin/YX_labe/Yx_edit.aspx");
        b.Post(new() { ["DropDown_name"] = "排序标签" + u }, "DropDown_name", eventTarget: true);
        Assert.Contains("{$Hope_Sort" + u + "$}", b.Html);
        Assert.Contains("├按点击", b.Html);
        var del = Regex.Match(b.Html, "├按点击.*?__doPostBack\\(&#39;(DataG\\$\\w+\\$\\w+)&#39;,&#39;&#39;\\)\">删除", RegexOptions.Singleline).Groups[1].Value;
        b.Post(new(), del, eventTarget: true);
        Assert.Contains("操作成功", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_labeviwe where yx_id=@p0", option));
        b.Post(new(), "But_xg");
        b.Post(new() { ["TextBox2"] = "新排序标签" + u, ["TextBox1"] = "Hope_NewSort" + u }, "But_xg");
        Assert.Contains("操作成功", b.Html);
        Assert.Equal("新排序标签" + u, Sql.Scalar("select yx_name from yx_labewrite where yx_id=@p0 and yx_value=@p1", tag, "Hope_NewSort" + u));

        b.Get("admin/YX_labe/yx_labeview.aspx?YX_FX=" + tag);
        Assert.Contains("排序", b.Html);
        b.Get("admin/YX_labe/yx_labeview.aspx");
        b.Post(new() { ["lclass"] = "0", ["sclass"] = "2", ["sj"] = "新排序标签" + u }, "Button4");
        Assert.Contains("新排序标签" + u, b.Html);
        b.Post(new() { ["YX_CH"] = tag.ToString() }, "Button2");
        Assert.EndsWith("/yx_labeview.aspx", b.Address.AbsolutePath);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_labewrite where yx_id=@p0", tag));
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_labeviwe where yx_bigid=@p0", tag));
    }
}
