<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_AdminChannel" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>频道管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="编号"><ItemTemplate><%# Eval("YX_ID") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="频道名称"><ItemTemplate><%# Eval("YX_ChannelName") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="目录"><ItemTemplate><%# Eval("YX_ChannelDir") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="模型"><ItemTemplate><%# ChannelModel_Name(Convert.ToInt32(Eval("YX_ChannelMode"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# ChannelTypeName(Convert.ToInt32(Eval("YX_ChannelType")), 0) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# ChannelTypeName(Convert.ToInt32(Eval("YX_ChannelOpen")), 1) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="模板方案"><ItemTemplate><%# dis(Convert.ToInt32(Eval("YX_TemplateType"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理"><ItemTemplate>
<a href="YX_AddArticleClass.aspx?YX_SF=Manage&ChannelID=<%# Eval("YX_ID") %>">栏目管理</a>
<a href="YX_AddArticleClass.aspx?ChannelID=<%# Eval("YX_ID") %>">添加栏目</a>
<a href="YX_Admin_SitModel.aspx?ChannelID=<%# Eval("YX_ID") %>">频道模板</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
