<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_channel_SitModel" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>频道模板</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server">模板列表</asp:HyperLink> | <asp:HyperLink ID="HyperLink2" runat="server">添加模板</asp:HyperLink>
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:HiddenField ID="HiddenField2" runat="server" />
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="模板名称"><ItemTemplate><%# Eval("YX_CMSModelName") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="说明"><ItemTemplate><%# Eval("YX_CMSSM") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Admin_SitModel.aspx?YX_FS=Edit&YX_ID=<%# Eval("YX_ID") %>&ChannelID=<%# Eval("ChannelID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
模板名称：<asp:TextBox ID="YX_fcname" runat="server" /><br>
模板类型：<asp:DropDownList ID="DropDownList2" runat="server"><asp:ListItem Value="0">页面模板</asp:ListItem><asp:ListItem Value="1">频道模板</asp:ListItem></asp:DropDownList><br>
所属频道：<asp:DropDownList ID="DropDownList4" runat="server" /><br>
说明：<asp:TextBox ID="TextBox2" runat="server" /><br>
模板内容：<textarea id="content1" runat="server" rows="15" cols="80"></textarea><br>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
模板名称：<asp:TextBox ID="TextBox1" runat="server" /><br>
模板类型：<asp:DropDownList ID="DropDownList3" runat="server"><asp:ListItem Value="0">页面模板</asp:ListItem><asp:ListItem Value="1">频道模板</asp:ListItem></asp:DropDownList><br>
所属频道：<asp:DropDownList ID="DropDownList5" runat="server" /><br>
说明：<asp:TextBox ID="TextBox5" runat="server" /><br>
模板内容：<asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" Rows="15" Columns="80" /><br>
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
