<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_DelMaster" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" />
</form>
</body>
</html>
