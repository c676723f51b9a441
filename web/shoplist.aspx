<%@ Page Language="C#" AutoEventWireup="true" Inherits="shoplist" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>店铺列表</title></head>
<body>
<p><a href="ViewProductClassInfo.aspx">店铺列表</a></p>
</body>
</html>
