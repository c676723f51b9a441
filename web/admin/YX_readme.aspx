<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_readme" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>使用说明</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<h3>网站后台管理</h3>
<p>请从左侧菜单选择要管理的项目。</p>
</body>
</html>
