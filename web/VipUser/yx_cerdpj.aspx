<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_cerdpj" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>评价管理 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<p><a href="yx_cerditedit.aspx">我的信用评价</a></p>
<asp:Panel ID="Panel1" runat="server" Visible="false">
<form id="formsp" runat="server">
<h3>我买到的宝贝：给卖家评价</h3>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><a href='../showProduct.aspx?YX_MID=<%# DataBinder.Eval(Container.DataItem, "yx_proid") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "yx_proname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="评价"><ItemTemplate><a href='yx_cerdpj.aspx?action=pj&amp;orderid=<%# DataBinder.Eval(Container.DataItem, "yx_id") %>'>评价卖家</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<asp:Panel ID="Panel3" runat="server" Visible="false">
<h3>我卖出的宝贝：给买家评价</h3>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><a href='../showProduct.aspx?YX_MID=<%# DataBinder.Eval(Container.DataItem, "yx_proid") %>' target="_blank"><%# DataBinder.Eval(Container.DataItem, "yx_proname") %></a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="评价"><ItemTemplate><a href='yx_cerdpj.aspx?action=pj2&amp;orderid=<%# DataBinder.Eval(Container.DataItem, "yx_id") %>'>评价买家</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager2" runat="server" PageSize="10" OnPageChanged="WebPager2_PageChanged" />
</asp:Panel>
</form>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<form method="post" action="yx_cerdpj.aspx?Action=insert">
<%= addssband() %>
<h3>评价卖家</h3>
<p>卖家：<asp:Label ID="Label1" runat="server" />　商品：<asp:Label ID="Label2" runat="server" /></p>
<p><input type="radio" name="YX_pjtype" value="好评" checked="checked" />好评 <input type="radio" name="YX_pjtype" value="中评" />中评 <input type="radio" name="YX_pjtype" value="差评" />差评</p>
<p>沟通联系：<select name="yx_lxfs"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select>
发货速度：<select name="yx_fhsj"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select>
描述相符：<select name="yx_xfcd"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select>
服务态度：<select name="yx_ddzt"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select>
退换服务：<select name="yx_thfw"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select></p>
<p>评价内容：<textarea name="YX_sellcontent" rows="4" cols="50"></textarea></p>
<p><input type="submit" value="提交评价" /></p>
</form>
</asp:Panel>
<asp:Panel ID="Panel4" runat="server" Visible="false">
<form method="post" action="yx_cerdpj.aspx?Action=insert2">
<%= addssband2() %>
<h3>评价买家</h3>
<p>买家：<asp:Label ID="Label3" runat="server" />　商品：<asp:Label ID="Label4" runat="server" /></p>
<p><input type="radio" name="YX_pjtype" value="好评" checked="checked" />好评 <input type="radio" name="YX_pjtype" value="中评" />中评 <input type="radio" name="YX_pjtype" value="差评" />差评</p>
<p>沟通联系：<select name="yx_lxfs"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select>
付款速度：<select name="yx_fhsj"><option value="5">5分</option><option value="4">4分</option><option value="3">3分</option><option value="2">2分</option><option value="1">1分</option></select></p>
<p>评价内容：<textarea name="YX_sellcontent" rows="4" cols="50"></textarea></p>
<p><input type="submit" value="提交评价" /></p>
</form>
</asp:Panel>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
