<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_cerdit" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>评价记录 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<div id="menu">
<a href="yx_cerdit.aspx?action=3">来自买家的评价</a> |
<a href="yx_cerdit.aspx?action=1">来自卖家的评价</a> |
<a href="yx_cerdit.aspx?action=4">给卖家的评价</a> |
<a href="yx_cerdit.aspx?action=2">给买家的评价</a> |
<a href="yx_cerditedit.aspx">信用评价</a>
</div>
<asp:DataGrid ID="DataG" runat="server" Width="100%" />
</body>
</html>
