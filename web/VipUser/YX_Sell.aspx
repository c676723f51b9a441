<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_Sell" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>我要卖 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<div id="main">
<h3>请选择出售方式</h3>
<ul>
<li><a href="YX_sell_type.aspx?cSellType=1">一口价</a>：以固定价格出售</li>
<li><a href="YX_sell_type.aspx?cSellType=2">拍卖</a>：设定起拍价和加价幅度，价高者得</li>
</ul>
</div>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
