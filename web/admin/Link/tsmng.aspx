<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Link_tsmng" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>投诉举报</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="tsmng.aspx?type=ts">商品投诉</a> | <a href="tsmng.aspx?type=jb">用户举报</a>
<asp:Panel ID="Panel1" runat="server">
<asp:TextBox ID="sj" runat="server" />
<select id="sclass" runat="server">
<option value="1">编号</option><option value="2">举报人</option><option value="3">被举报人</option><option value="4">内容</option>
<option value="5">已处理</option><option value="6">处理中</option><option value="7">成功</option><option value="8">失败</option>
</select>
<asp:Button ID="Button4" runat="server" Text="查询" OnClick="Button4_Click" />
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="举报人"><ItemTemplate><%# Eval("username") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="被举报人"><ItemTemplate><%# Eval("reusername") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="内容"><ItemTemplate><%# Eval("yx_tscontent") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# procstat(Convert.ToInt32(Eval("yx_tszt"))) %> <%# Eval("yx_tsjg") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="tsmng.aspx?type=jb&YX_FS=Del&YX_MID=<%# Eval("yx_id") %>">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:TextBox ID="sj1" runat="server" />
<select id="sclass1" runat="server">
<option value="1">编号</option><option value="2">投诉人</option><option value="3">商品名称</option><option value="4">内容</option>
<option value="5">已处理</option><option value="6">处理中</option><option value="7">成功</option><option value="8">失败</option>
</select>
<asp:Button ID="Button5" runat="server" Text="查询" OnClick="Button5_Click" />
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="投诉人"><ItemTemplate><%# Eval("yx_user") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><%# Eval("yx_productname") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="内容"><ItemTemplate><%# Eval("yx_tscontent") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# procstat(Convert.ToInt32(Eval("yx_tszt"))) %> <%# Eval("yx_tsjg") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="tsmng.aspx?type=ts&YX_FS=Del&YX_MID=<%# Eval("yx_id") %>">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0">处理成功</asp:ListItem>
<asp:ListItem Value="4">处理失败</asp:ListItem>
<asp:ListItem Value="1">删除所选</asp:ListItem>
<asp:ListItem Value="2">删除全部</asp:ListItem>
<asp:ListItem Value="3">全部处理成功</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</form>
</body>
</html>
