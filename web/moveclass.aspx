<%@ Page Language="C#" AutoEventWireup="true" Inherits="moveclass" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>分类转移</title></head>
<body>
<p>分类转移</p>
</body>
</html>
