<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_AdminWeb" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>网站后台管理</title></head>
<frameset rows="60,*" frameborder="0">
<frame name="topFrame" src="YX_AdminTop.aspx" scrolling="no" />
<frameset cols="180,*" frameborder="0">
<frame name="leftFrame" src="Default.aspx" />
<frame name="mainFrame" src="YX_readme.aspx" />
</frameset>
</frameset>
</html>
