<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_UDClass" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title></title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" /></body>
</html>
