<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_UDClass" %>
<html>
<head runat="server"><title></title></head>
<body></body>
</html>
