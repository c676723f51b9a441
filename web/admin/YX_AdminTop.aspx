<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_AdminTop" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<html>
<head><title></title></head>
<body>
<b>后台管理</b> |
<a href="YX_readme.aspx" target="mainFrame">后台首页</a> |
<a href="../Default.aspx" target="_blank">网站首页</a> |
<a href="Logout.aspx" target="_top">退出登录</a>
</body>
</html>
