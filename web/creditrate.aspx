<%@ Page Language="C#" AutoEventWireup="true" Inherits="creditrate" %>
<%@ Register Src="VipUser/Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="VipUser/YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>信用评价-<%= SetUrl() %></title>
<script type="text/javascript">
function sub() {
    location.href = "creditrate.aspx?action=" + document.getElementById("HiddenField1").value + "&userid=<%= userid %>&cerdit=" + document.getElementById("cerdit").value + "&data=" + document.getElementById("data").value;
}
</script>
</head>
<body>
<form id="formsp" runat="server">
<uc1:Top_vip ID="top1" runat="server" />
<asp:HiddenField ID="HiddenField1" runat="server" />
<div id="userinfo"><%= getuserinfo() %></div>
<div id="credit"><% s(); %></div>
<div>待评价的交易：<%= countpinjia() %></div>
<div id="menu">
<a href="creditrate.aspx?action=1&userid=<%= userid %>">来自买家的评价</a> |
<a href="creditrate.aspx?action=3&userid=<%= userid %>">来自卖家的评价</a> |
<a href="creditrate.aspx?action=4&userid=<%= userid %>">给卖家的评价</a> |
<a href="creditrate.aspx?action=2&userid=<%= userid %>">给买家的评价</a>
</div>
<div><span id="mr"></span><% mr(); %></div>
<asp:DataGrid ID="DataG" runat="server" Width="100%" />
<uc1:Foot_vip ID="foot1" runat="server" />
</form>
</body>
</html>
