<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_Default_vip" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>会员中心 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<div id="main">
<p>您好，<asp:Label ID="Label1" runat="server" />！上次登录时间：<asp:Label ID="Label14" runat="server" /></p>
<h3>我是买家</h3>
<p>我买到的宝贝：<asp:Label ID="Label2" runat="server" /> 个（等待付款 <asp:Label ID="Label3" runat="server" />，已付款 <asp:Label ID="Label5" runat="server" />，卖家已发货 <asp:Label ID="Label4" runat="server" />）；我的提问：<asp:Label ID="Label6" runat="server" /></p>
<h3>我是卖家</h3>
<p>我卖出的宝贝：<asp:Label ID="Label7" runat="server" /> 个（等待买家付款 <asp:Label ID="Label9" runat="server" />，买家已付款 <asp:Label ID="Label8" runat="server" />，已发货 <asp:Label ID="Label10" runat="server" />）；买家留言：<asp:Label ID="Label11" runat="server" />；出售中的商品：<asp:Label ID="Label12" runat="server" /></p>
<p>支付宝帐户：<asp:Label ID="Label13" runat="server" /></p>
<h3>网站公告</h3>
<%= showgonggao() %>
</div>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
