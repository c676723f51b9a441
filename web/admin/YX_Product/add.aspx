<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_add" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../Class_list.ascx" TagName="Class_list" TagPrefix="uc2" %>
<%@ Register Src="../admin_btm.ascx" TagName="admin_btm" TagPrefix="uc3" %>
<html>
<head runat="server"><title>商品分类</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="add.aspx">分类列表</asp:HyperLink> |
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="add.aspx?action=add">添加分类</asp:HyperLink></p>
<asp:Panel ID="Panel1" runat="server" Visible="false">
所属分类：<uc2:Class_list ID="Pc" runat="server" /><br />
分类名称：<asp:TextBox ID="ClassName" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ClassName" ErrorMessage="请填写分类名称" /><br />
关键字：<asp:TextBox ID="Keys_Words" runat="server" /><br />
说明：<asp:TextBox ID="YX_Cs" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click2" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:TemplateColumn HeaderText="分类名称">
<ItemTemplate><%# strclass(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate>
<a href="YX_EditClass.aspx?YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="add.aspx?action=move&yx_id=<%# Eval("YX_ID") %>">移动</a>
<a href="add.aspx?action=uporder&yx_id=<%# Eval("YX_ID") %>">上移</a>
<a href="add.aspx?action=down&yx_id=<%# Eval("YX_ID") %>">下移</a>
<a href="YX_UDClass.aspx?Dic=Up&YX_MID=<%# Eval("YX_ID") %>">排序↑</a>
<a href="YX_UDClass.aspx?Dic=Down&YX_MID=<%# Eval("YX_ID") %>">排序↓</a>
<a href="add.aspx?action=del&yx_id=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a>
<%# Channel(Convert.ToInt32(Eval("YX_ID"))) %>
</ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
当前分类：<asp:Label ID="lm" runat="server" /><br />
所在位置：<asp:Label ID="sslm" runat="server" /><br />
移动到：<asp:Label ID="Label3" runat="server" /><br />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="Button2" runat="server" Text="移动" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel4" runat="server" Visible="false">
频道：<%= SelectChannel() %>
<asp:HiddenField ID="YX_id" runat="server" />
<asp:Button ID="Button3" runat="server" Text="设置" OnClick="Button3_Click" />
</asp:Panel>
</form>
<form action="add.aspx" method="get">搜索：<input name="keyword" /><select name="searchtype"><option value="1">编号</option><option value="2">名称</option></select><input type="submit" value="搜索" /></form>
<uc3:admin_btm ID="chp1" runat="server" />
</body>
</html>
