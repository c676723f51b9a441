<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_AdminWeb" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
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
