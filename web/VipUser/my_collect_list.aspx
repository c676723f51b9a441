<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.VipUser_my_collect_list" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>我的收藏 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<ul>
<li id="top1"><a id="LinkButton3" href="my_collect_list.aspx?iDepotType=1">收藏的商品</a></li>
<li id="top2"><a id="LinkButton4" href="my_collect_list.aspx?iDepotType=2">收藏的店铺</a></li>
</ul>
<form action="my_collect_list.aspx" method="get">
<input type="hidden" name="iDepotType" value="<%= Request["iDepotType"] == "2" ? "2" : "1" %>" />
名称：<input type="text" name="sTitle" /> <input type="submit" value="搜索" />
</form>
<form id="formsp" runat="server">
<asp:Panel ID="p1" runat="server" Visible="false">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><a href='../ShowProduct.aspx?YX_MID=<%# DataBinder.Eval(Container.DataItem, "yx_collid") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "yx_collname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_colltime" HeaderText="收藏时间" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><a href='my_collect_list.aspx?action=del&amp;iDepotType=1&amp;yx_id=<%# DataBinder.Eval(Container.DataItem, "yx_id") %>' onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</asp:Panel>
<asp:Panel ID="p2" runat="server" Visible="false">
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="店铺"><ItemTemplate><a href='../showshop.aspx?uin=<%# Server.UrlEncode(GetUserId(Convert.ToInt32(DataBinder.Eval(Container.DataItem, "yx_collid")))) %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "yx_collname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_colltime" HeaderText="收藏时间" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><a href='my_collect_list.aspx?action=del&amp;iDepotType=2&amp;yx_id=<%# DataBinder.Eval(Container.DataItem, "yx_id") %>' onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager2" runat="server" PageSize="10" OnPageChanged="WebPager2_PageChanged" />
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<%= skin() %>
</body>
</html>
