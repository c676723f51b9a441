<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_AdminWeb" %>
<html>
<head><title>后台管理</title></head>
<frameset rows="40,*" frameborder="0">
  <frame name="topFrame" src="YX_AdminTop.aspx" scrolling="no" noresize="noresize" />
  <frameset cols="160,*" frameborder="0">
    <frame name="leftFrame" src="Default.aspx" />
    <frame name="mainFrame" src="YX_readme.aspx" />
  </frameset>
</frameset>
</html>
