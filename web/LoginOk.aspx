<%@ Page Language="C#" AutoEventWireup="true" Inherits="LoginOK" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>登录成功</title></head>
<body>
<p>登录成功！<a href="Default.aspx">返回首页</a> | <a href="VipUser/">会员中心</a></p>
</body>
</html>
