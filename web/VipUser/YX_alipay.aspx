<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.YX_alipay" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>支付设置 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel2" runat="server">
<h3>支付宝</h3>
<table>
<tr><td>支付宝帐户：</td><td><asp:TextBox ID="TextBox7" runat="server" /></td></tr>
<tr><td>交易安全校验码（key）：</td><td><asp:TextBox ID="Text_key" runat="server" /></td></tr>
<tr><td>合作者身份（partner）：</td><td><asp:TextBox ID="Text_partner" runat="server" /></td></tr>
</table>
<h3>财付通</h3>
<table>
<tr><td>财付通商户号：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td>财付通密钥：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td>财付通帐号（QQ）：</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
</table>
<p><asp:CheckBox ID="CheckBox1" runat="server" Text="启用在线收款" /></p>
<p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
