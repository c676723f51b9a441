<%@ Page Language="C#" AutoEventWireup="true" Inherits="votes" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>调查结果</title></head>
<body>
<h2>调查结果</h2>
<table width="600" border="0" cellspacing="0" cellpadding="0">
<%= names %>
</table>
</body>
</html>
