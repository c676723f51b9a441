<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Messages_Yx_SendVip" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>发送信息</title></head>
<body>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
<form id="form1" runat="server">
<asp:RadioButtonList ID="kind" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" OnSelectedIndexChanged="kind_SelectedIndexChanged">
<asp:ListItem Value="0" Selected="True">发给单个会员</asp:ListItem>
<asp:ListItem Value="1">发给全部会员</asp:ListItem>
</asp:RadioButtonList>
<asp:Panel ID="Panel1" runat="server">
<table>
<tr><td>会员：</td><td><asp:DropDownList ID="username" runat="server" /></td></tr>
<tr><td>标题：</td><td><asp:TextBox ID="title1" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="content1" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="发送" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="False">
<table>
<tr><td>标题：</td><td><asp:TextBox ID="title2" runat="server" /></td></tr>
<tr><td>内容：</td><td><asp:TextBox ID="content2" runat="server" TextMode="MultiLine" Rows="6" Columns="50" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button2" runat="server" Text="群发" OnClick="Button2_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
