<%@ Page Language="C#" AutoEventWireup="true" Inherits="tenpay_med_aspx.md5_pay" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>财付通支付</title></head>
<body>
<form id="Form1" runat="server">
<asp:Button ID="btPay" runat="server" Text="财付通支付" OnClick="btPay_Click" />
<asp:Label ID="labErrmsg" runat="server" />
</form>
</body>
</html>
