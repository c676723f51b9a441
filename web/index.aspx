<%@ Page Language="C#" AutoEventWireup="true" Inherits="index" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>系统升级</title></head>
<body>
<form id="form1" runat="server">
<p>当前版本：<%= index.getsysedition() %></p>
<asp:Button ID="Button1" runat="server" Text="升级数据库" OnClick="Button1_Click" />
</form>
</body>
</html>
