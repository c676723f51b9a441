<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Matches_YX_OnlineHK" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>收款帐户</title></head>
<body>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
<form id="form1" runat="server">
<table>
<tr><th colspan="2">收款帐户 <asp:Label ID="Label1" runat="server" /></th></tr>
<tr><td>名称：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td>帐户：</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>支付宝帐户：</td><td><asp:TextBox ID="TextBox7" runat="server" /></td></tr>
<tr><td>启用：</td><td><asp:CheckBox ID="CheckBox1" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
<tr><th colspan="2">收款帐户 <asp:Label ID="Label2" runat="server" /></th></tr>
<tr><td>名称：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td>帐户：</td><td><asp:TextBox ID="TextBox5" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="TextBox6" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>启用：</td><td><asp:CheckBox ID="CheckBox2" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /></td></tr>
</table>
</form>
</body>
</html>
