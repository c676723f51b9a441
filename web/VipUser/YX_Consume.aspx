<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_Consume" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>消费者保障计划 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form id="form1" runat="server">
<p><%= Show() %></p>
<asp:Panel ID="p1" runat="server">
<p>加入消费者保障计划，向买家承诺先行赔付，让买家放心购物。</p>
<asp:Button ID="But_sq" runat="server" Text="申请加入" OnClick="But_sq_Click" />
</asp:Panel>
<asp:Panel ID="p2" runat="server">
<p>消费者保障服务协议：卖家加入本计划后，交易中买家的合法权益受到损害时，由卖家先行赔付；保障金在审核通过后从卖家帐户扣除。</p>
<asp:Button ID="But_tj" runat="server" Text="同意协议" OnClick="But_tj_Click" />
</asp:Panel>
<asp:Panel ID="p3" runat="server">
<p><asp:Label ID="Label_type" runat="server" /></p>
<p><asp:Label ID="Label_money" runat="server" /></p>
<asp:Button ID="But_send" runat="server" Text="提交申请" OnClick="But_send_Click" />
</asp:Panel>
<asp:Panel ID="p4" runat="server">
<p>申请已提交，请等待官方审核。</p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
