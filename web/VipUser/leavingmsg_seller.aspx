<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.VipUser_leavingmsg_seller" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>买家留言 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form id="form1" runat="server">
<ul>
<li id="top1"><asp:LinkButton ID="LinkButton3" runat="server" OnClick="LinkButton1_Click">商品留言</asp:LinkButton></li>
<li id="top2"><asp:LinkButton ID="LinkButton4" runat="server" OnClick="LinkButton2_Click">店铺留言</asp:LinkButton></li>
<li id="top3"><asp:LinkButton ID="LinkButton5" runat="server" OnClick="LinkButton5_Click">求购留言</asp:LinkButton></li>
</ul>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" DataKeyField="yx_id" OnDeleteCommand="DataGrid1_DeleteCommand">
<Columns>
<asp:BoundColumn DataField="yx_productname" HeaderText="商品" />
<asp:BoundColumn DataField="yx_user" HeaderText="留言人" />
<asp:BoundColumn DataField="yx_votecontent" HeaderText="留言内容" />
<asp:BoundColumn DataField="yx_votetiem" HeaderText="留言时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# diszt(Convert.ToString(DataBinder.Eval(Container.DataItem, "yx_hfcontent"))) %></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn CommandName="Delete" Text="删除" HeaderText="删除" />
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="False" DataKeyField="yx_id">
<Columns>
<asp:BoundColumn DataField="yx_user" HeaderText="留言人" />
<asp:BoundColumn DataField="yx_votecontent" HeaderText="留言内容" />
<asp:BoundColumn DataField="yx_votetiem" HeaderText="留言时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><a href='../YX_ShopVotere.aspx?proid=<%# Eval("yx_proid") %>&amp;voteid=<%# Eval("yx_id") %>'><%# diszt(Convert.ToString(DataBinder.Eval(Container.DataItem, "yx_hfcontent"))) %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager2" runat="server" PageSize="10" OnPageChanged="WebPager2_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server" Visible="false">
<asp:DataGrid ID="DataGrid3" runat="server" AutoGenerateColumns="False" DataKeyField="yx_id">
<Columns>
<asp:BoundColumn DataField="yx_productname" HeaderText="求购信息" />
<asp:BoundColumn DataField="yx_user" HeaderText="留言人" />
<asp:BoundColumn DataField="yx_votecontent" HeaderText="留言内容" />
<asp:BoundColumn DataField="yx_votetiem" HeaderText="留言时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# diszt(Convert.ToString(DataBinder.Eval(Container.DataItem, "yx_hfcontent"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager3" runat="server" PageSize="10" OnPageChanged="WebPager3_PageChanged" />
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<%= skin() %>
</body>
</html>
