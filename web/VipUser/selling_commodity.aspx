<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_selling_commodity" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>出售中的商品 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form action="selling_commodity.aspx" method="get">
商品名称：<input type="text" name="sTitle" />
排序：<select name="iorder"><option value="0"></option><option value="1">发布时间↑</option><option value="2">发布时间↓</option><option value="3">价格↑</option><option value="4">价格↓</option><option value="5">浏览量↑</option><option value="6">浏览量↓</option><option value="7">库存↑</option><option value="8">库存↓</option></select>
<input type="checkbox" name="Repeat" value="1" />只看重复的商品
<input type="submit" value="搜索" />
</form>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("yx_id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><%# dispic(Eval("YX_Spic").ToString()) %> <a href='../ShowProduct.aspx?YX_MID=<%# Eval("yx_id") %>' target="_blank"><%# Eval("YX_ProductName") %></a><%# gmfs(Convert.ToInt32(Eval("YX_progmfs"))) %> <%# Eval("yx_comity") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="价格" />
<asp:BoundColumn DataField="YX_KcNum" HeaderText="库存" />
<asp:BoundColumn DataField="YX_ViewNum" HeaderText="浏览" />
<asp:BoundColumn DataField="YX_addtime" HeaderText="发布时间" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href='YX_editsell_type.aspx?yx_id=<%# Eval("yx_id") %>'>修改</a> <a href='YX_edittype.aspx?YX_ID=<%# Eval("yx_id") %>'>推荐</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<asp:Button ID="Button1" runat="server" Text="推荐" OnClick="Button1_Click" />
<asp:Button ID="Button5" runat="server" Text="取消推荐" OnClick="Button5_Click" />
<asp:Button ID="Button2" runat="server" Text="下架" OnClick="Button2_Click" />
<input type="submit" name="submit22" value="删除" onclick="if(!confirm('确定删除选中的商品吗？'))return false;this.form.action='selling_commodity.aspx?del=del';" />
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
