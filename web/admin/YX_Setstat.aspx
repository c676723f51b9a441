<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Setstat" %>
<html>
<head runat="server"><title></title></head>
<body><form id="form1" runat="server"></form></body>
</html>
