using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Back office, admin/YX_Product: the product class tree (add.aspx, YX_EditClass, YX_UDClass) and a
// product list (AddProduct) with a product's stock and deletion (Edit_Num).
[Collection("site")]
public class AdminProductTests
{
    static readonly string Tag = (DateTime.Now.Ticks % 1000000).ToString();

    static int Class(string name) => Convert.ToInt32(Sql.Scalar("select yx_id from yx_productclass where yx_classname=@p0", name));
    static object Col(string col, int id) => Sql.Scalar("select " + col + " from yx_productclass where yx_id=@p0", id);

    static int AddClass(Browser b, string name, int parent)
    {
        b.Get("admin/YX_Product/add.aspx?action=add");
        b.Post(new Dictionary<string, string> { ["ClassName"] = name, ["classroot"] = parent.ToString() }, "Button1");
        Assert.Contains("操作成功", b.Html);
        return Class(name);
    }

    [Fact]
    public void AdminBuildsATwoLevelClassTreeAndDeletesALeaf()
    {
        var b = AdminLogin.As();
        var root = AddClass(b, "树根" + Tag, 0);
        var leaf = AddClass(b, "树叶" + Tag, root);
        Assert.Equal("0," + root, Col("yx_parentpath", leaf));
        Assert.Equal(1, Convert.ToInt32(Col("yx_child", root)));
        b.Get("admin/YX_Product/add.aspx?searchtype=2&keyword=" + Uri.EscapeDataString("树叶" + Tag));
        Assert.Contains("树叶" + Tag, b.Html);
        Assert.DoesNotContain("树根" + Tag, b.Html);

        b.Get("admin/YX_Product/add.aspx?action=del&yx_id=" + leaf);
        Assert.Contains("删除成功", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_productclass where yx_id=@p0", leaf));
        Assert.Equal(0, Convert.ToInt32(Col("yx_child", root)));
    }

    [Fact]
    public void AnEmptyNameAndDeletingAClassWithChildrenAreRefused()
    {
        var b = AdminLogin.As();
        b.Get("admin/YX_Product/add.aspx?action=add");
        b.Post(new Dictionary<string, string> { ["ClassName"] = "", ["classroot"] = "0" }, "Button1");
        Assert.Contains("名称不能为空", b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_productclass where yx_classname=''"));

        var root = AddClass(b, "有子分类" + Tag, 0);
        AddClass(b, "子分类" + Tag, root);
        b.Get("admin/YX_Product/add.aspx?action=del&yx_id=" + root);
        Assert.Contains("请先删除子栏目", b.Html);
        Assert.Equal(1L, Sql.Scalar("select count(*) from yx_productclass where yx_id=@p0", root));
    }

    [Fact]
    public void AdminMovesAClassUnderAnotherParent()
    {
        var b = AdminLogin.As();
        var from = AddClass(b, "移出" + Tag, 0);
        var to = AddClass(b, "移入" + Tag, 0);
        var moved = AddClass(b, "被移" + Tag, from);
        b.Get("admin/YX_Product/add.aspx?action=move&yx_id=" + moved);
        b.Post(new Dictionary<string, string> { ["classroot2"] = to.ToString() }, "Button2");
        Assert.Contains("移动成功", b.Html);
        Assert.Equal(to, Convert.ToInt32(Col("yx_parentid", moved)));
        Assert.Equal("0," + to, Col("yx_parentpath", moved));
        Assert.Equal(Col("yx_rootid", to), Col("yx_rootid", moved));
        Assert.Equal(0, Convert.ToInt32(Col("yx_child", from)));
        Assert.Equal(1, Convert.ToInt32(Col("yx_child", to)));
        // Back to the top level ("一级分类"), with its child one level up under it.
        var kid = AddClass(b, "被移子" + Tag, moved);
        b.Get("admin/YX_Product/add.aspx?action=move&yx_id=" + moved);
        b.Post(new Dictionary<string, string> { ["classroot2"] = "0" }, "Button2");
        Assert.Contains("移动成功", b.Html);
        Assert.Equal("0|0|0", Sql.Scalar("select yx_parentid || '|' || yx_parentpath || '|' || yx_depath from yx_productclass where yx_id=@p0", moved));
        Assert.Equal("0," + moved + "|1|" + Col("yx_rootid", moved), Sql.Scalar("select yx_parentpath || '|' || yx_depath || '|' || yx_rootid from yx_productclass where yx_id=@p0", kid));
        Assert.Equal(0, Convert.ToInt32(Col("yx_child", to)));
    }

    [Fact]
    public void AdminMovesASubclassWithChildrenUpBeforeItsPreviousSibling()
    {
        var b = AdminLogin.As();
        var root = AddClass(b, "上移根" + Tag, 0);
        var first = AddClass(b, "上移一" + Tag, root);
        var second = AddClass(b, "上移二" + Tag, root);
        var third = AddClass(b, "上移三" + Tag, root);
        var child1 = AddClass(b, "二之子一" + Tag, second);
        var child2 = AddClass(b, "二之子二" + Tag, second);
        b.Get("admin/YX_Product/add.aspx?action=uporder&yx_id=" + second);
        Assert.Contains("修改成功", b.Html);
        // The moved class and its children come first, then the previous sibling, then the next one, each on its own number.
        var order = new[] { second, child1, child2, first, third }.Select(id => Convert.ToInt32(Col("yx_orderid", id))).ToArray();
        Assert.Equal(order.OrderBy(o => o), order);
        Assert.Equal(5, order.Distinct().Count());
        Assert.Equal(first, Convert.ToInt32(Col("yx_nextid", second)));
        Assert.Equal(third, Convert.ToInt32(Col("yx_nextid", first)));
    }

    [Fact]
    public void ClassesWhoseIdsShareLeadingDigitsMoveOnlyWithTheirOwnSubtrees()
    {
        // Pages give a new class the id max+1, so the tree is set up with the ids wanted, each row linked
        // as add.aspx links a new last root or last child; the moves go through the page.
        int Row(int id, string name, int parent)
        {
            var prev = Convert.ToInt32(Sql.Scalar(parent == 0
                ? "select coalesce(max(yx_id), 0) from yx_productclass where yx_depath=0 and yx_rootid=(select max(yx_rootid) from yx_productclass)"
                : "select coalesce(max(yx_id), 0) from yx_productclass where yx_parentid=@p0 and yx_nextid=0", parent));
            Sql.Exec("insert into yx_productclass (yx_id, yx_classname, yx_parentid, yx_parentpath, yx_depath, yx_rootid, yx_child, yx_previd, yx_nextid, yx_orderid) " + (parent == 0
                ? "select @p0, @p1, 0, '0', 0, coalesce(max(yx_rootid), 0) + 1, 0, @p2, 0, 0 from yx_productclass"
                : "select @p0, @p1, @p3, yx_parentpath || ',' || @p3, yx_depath + 1, yx_rootid, 0, @p2, 0, (select max(yx_orderid) + 1 from yx_productclass c where c.yx_rootid=p.yx_rootid) from yx_productclass p where yx_id=@p3"), id, name, prev, parent);
            Sql.Exec("update yx_productclass set yx_nextid=@p0 where yx_id=@p1", id, prev);
            Sql.Exec("update yx_productclass set yx_child=yx_child+1 where yx_id=@p0", parent);
            return id;
        }
        var b = AdminLogin.As();
        int p = Row(3001, "前根" + Tag, 0), s = Row(3002, "前根子" + Tag, p), sc = Row(30022, "子一之子" + Tag, s);
        int t = Row(30020, "前根子二" + Tag, p), tc = Row(30021, "子二之子" + Tag, t);
        int m = Row(30010, "后根" + Tag, 0), mc = Row(30011, "后根子" + Tag, m), mg = Row(30012, "后根孙" + Tag, mc);

        // Moved up before s, t keeps its child right after it, and s's subtree follows.
        b.Get("admin/YX_Product/add.aspx?action=uporder&yx_id=" + t);
        var order = new[] { t, tc, s, sc }.Select(id => Convert.ToInt32(Col("yx_orderid", id))).ToArray();
        Assert.Equal(order.OrderBy(o => o), order);

        // s goes under t's child, which is no descendant of s, and takes only its own child along.
        b.Get("admin/YX_Product/add.aspx?action=move&yx_id=" + s);
        b.Post(new Dictionary<string, string> { ["classroot2"] = tc.ToString() }, "Button2");
        Assert.Contains("移动成功", b.Html);
        Assert.Equal("0," + p + "," + t, Col("yx_parentpath", tc));
        Assert.Equal("0," + p + "," + t + "," + tc + "," + s, Col("yx_parentpath", sc));

        // The root m moved up before p keeps its whole tree; p's tree takes m's old root number.
        b.Get("admin/YX_Product/add.aspx?action=uporder&yx_id=" + m);
        Assert.Equal(Col("yx_rootid", m), Col("yx_rootid", mg));
        Assert.Equal(Col("yx_rootid", p), Col("yx_rootid", tc));

        // m's id ends in 0: moved under p, its grandchild's path keeps every id whole.
        b.Get("admin/YX_Product/add.aspx?action=move&yx_id=" + m);
        b.Post(new Dictionary<string, string> { ["classroot2"] = p.ToString() }, "Button2");
        Assert.Equal("0," + p + "," + m + "," + mc, Col("yx_parentpath", mg));
        Sql.Exec("delete from yx_productclass where yx_id in (3001, 3002, 30010, 30011, 30012, 30020, 30021, 30022)");
    }

    [Fact]
    public void AdminEditsAClassAndMovesItDownAmongItsSiblings()
    {
        var b = AdminLogin.As();
        var root = AddClass(b, "排序根" + Tag, 0);
        var first = AddClass(b, "排序一" + Tag, root);
        var second = AddClass(b, "排序二" + Tag, root);

        b.Get("admin/YX_Product/YX_EditClass.aspx?YX_MID=" + first);
        Assert.Contains("排序一" + Tag, b.Html);
        b.Post(new Dictionary<string, string> { ["ClassName"] = "改名一" + Tag, ["Keys_Words"] = "关键字", ["content1"] = "说明文字" }, "Button1");
        Assert.Equal("改名一" + Tag, Col("yx_classname", first));
        Assert.Equal("关键字", Col("yx_keysword", first));
        Assert.Equal("说明文字", Col("yx_classtxt", first));

        b.Get("admin/YX_Product/YX_UDClass.aspx?Dic=Down&YX_MID=" + first);
        Assert.Contains("操作成功", b.Html);
        Assert.True(Convert.ToInt32(Col("yx_orderid", first)) > Convert.ToInt32(Col("yx_orderid", second)));
        Assert.Equal(second, Convert.ToInt32(Col("yx_previd", first)));
        Assert.Equal(first, Convert.ToInt32(Col("yx_nextid", second)));
    }

    [Fact]
    public void AdminChangesAProductsStockAndDeletesTheProductWithItsPicture()
    {
        var pic = "YX_UpFile/Small/库存测试" + Tag + ".gif";
        File.WriteAllBytes(Path.Combine(SiteFixture.Root, "web", pic), new byte[] { 71, 73, 70 });
        var id = Convert.ToInt32(Sql.Scalar("insert into yx_product (yx_productname, yx_kcnum, yx_spic) values (@p0, 5, @p1) returning yx_id", "库存商品" + Tag, pic));
        var b = AdminLogin.As();
        b.Get("admin/Default.aspx");
        b.Click("YX_Product/AddProduct.aspx?YX_FS=Admin");
        Assert.Contains("<td>库存商品" + Tag + "</td>", b.Html);
        b.Click("Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=" + id);
        Assert.Contains("value=\"5\"", b.Html);
        b.Post(new Dictionary<string, string> { ["Edit_Num"] = "42" }, "Button3");
        Assert.Contains("操作成功", b.Html);
        Assert.Contains("location.href='AddProduct.aspx?YX_FS=Admin'", b.Html);
        Assert.Equal(42, Sql.Scalar("select yx_kcnum from yx_product where yx_id=@p0", id));

        b.Click("AddProduct.aspx?YX_FS=Admin");
        Assert.Contains("<td>库存商品" + Tag + "</td><td>&nbsp;</td><td>0</td><td>42</td>", b.Html);
        b.Click("Edit_Num.aspx?YX_FS=Del&YX_MID=" + id);
        Assert.EndsWith("/AddProduct.aspx", b.Address.AbsolutePath);
        Assert.DoesNotContain("库存商品" + Tag, b.Html);
        Assert.Equal(0L, Sql.Scalar("select count(*) from yx_product where yx_id=@p0", id));
        Assert.False(File.Exists(Path.Combine(SiteFixture.Root, "web", pic)));
    }
}
