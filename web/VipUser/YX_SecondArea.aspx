<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_SecondArea" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title><%= shopname() %></title>
</head>
<frameset rows="*">
<frame src="<%= Url() %>" />
</frameset>
</html>
