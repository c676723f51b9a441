<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_cerditedit" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>信用评价 - <%= SetUrl() %></title>
<script type="text/javascript">
function sub() {
    location.href = "yx_cerditedit.aspx?action=" + document.getElementById("HiddenField1").value + "&cerdit=" + document.getElementById("cerdit").value + "&data=" + document.getElementById("data").value;
}
</script>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server">
<asp:HiddenField ID="HiddenField1" runat="server" />
<div id="credit"><% s(); %></div>
<div>待评价的交易：<%= countpinjia() %> <a href="yx_cerdpj.aspx">去评价</a></div>
<div id="menu">
<a href="yx_cerditedit.aspx?action=1">来自买家的评价</a> |
<a href="yx_cerditedit.aspx?action=3">来自卖家的评价</a> |
<a href="yx_cerditedit.aspx?action=4">给卖家的评价</a> |
<a href="yx_cerditedit.aspx?action=2">给买家的评价</a>
</div>
<div><span id="mr"></span><% mr(); %></div>
<asp:DataGrid ID="DataG" runat="server" Width="100%" />
</form>
</body>
</html>
