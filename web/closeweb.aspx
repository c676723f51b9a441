<%@ Page Language="C#" AutoEventWireup="true" Inherits="closeweb" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title><%= webname %></title></head>
<body>
<h1><%= webname %></h1>
<p>网站暂时关闭：<%= webclose %></p>
</body>
</html>
