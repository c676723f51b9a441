<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_AddArticleClass" %>
<%@ Register Src="~/admin/NewsClass.ascx" TagName="NewsClass" TagPrefix="uc1" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title></title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<form id="form1" runat="server">
<a href="YX_AddArticleClass.aspx?ChannelID=<%= Server.UrlEncode(Request["ChannelID"]) %>">添加栏目</a> | <a href="YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=<%= Server.UrlEncode(Request["ChannelID"]) %>">栏目管理</a>
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Panel ID="Panel1" runat="server">
上级栏目：<uc1:NewsClass ID="news" runat="server" /><br>
栏目名称：<asp:TextBox ID="ClassName" runat="server" /><br>
关键字：<asp:TextBox ID="Keys_Words" runat="server" /><br>
<asp:CheckBox ID="CheckBox1" runat="server" Text="单页栏目" /><br>
单页内容：<textarea name="content1" rows="10" cols="80"></textarea><br>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="栏目名称"><ItemTemplate><%# Str_Class(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# ShowPage(Convert.ToInt32(Eval("YX_PageType"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_UDClass.aspx?Dic=Up&YX_MID=<%# Eval("YX_ID") %>&ChannelID=<%# Eval("YX_ChannelClass") %>">上移</a>
<a href="YX_UDClass.aspx?Dic=Down&YX_MID=<%# Eval("YX_ID") %>&ChannelID=<%# Eval("YX_ChannelClass") %>">下移</a>
<a href="YX_AddArticleClass.aspx?YX_SF=Del&YX_MID=<%# Eval("YX_ID") %>&ChannelID=<%# Eval("YX_ChannelClass") %>">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
</form>
</body>
</html>
