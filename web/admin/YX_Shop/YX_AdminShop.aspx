<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Shop_YX_AdminShop" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../admin_btm.ascx" TagName="admin_btm" TagPrefix="uc2" %>
<html>
<head runat="server"><title>商铺管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="YX_AdminShop.aspx?Stat=reging">未推荐商铺</asp:HyperLink> |
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="YX_AdminShop.aspx?Stat=regOk">推荐商铺</asp:HyperLink></p>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ShopID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ShopID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ShopName" HeaderText="商铺名称" />
<asp:BoundColumn DataField="YX_ShopUser" HeaderText="店主" />
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><a href="YX_ShopGrade.aspx?shopid=<%# Eval("YX_ShopID") %>"><%# GetShopGrade(Convert.ToInt32(Eval("YX_ShopDJ"))) %></a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="推荐"><ItemTemplate><a href="YX_AdminShop.aspx?YX_FS=Tj&YX_MID=<%# Eval("YX_ShopID") %>&Tj=<%# Eval("YX_ShopTJ") %>"><%# SelRank(Convert.ToInt32(Eval("YX_ShopTJ"))) %></a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开通"><ItemTemplate><a href="YX_AdminShop.aspx?YX_FS=Tag&YX_MID=<%# Eval("YX_ShopID") %>&ShopFlag=<%# Eval("YX_ShopFlag") %>"><%# Ret_stat(Convert.ToInt32(Eval("YX_ShopFlag")), "") %></a></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="认证"><ItemTemplate><%# GetSringStat(DrabeTra.SolsaLio_ExcUser.User_column("YX_UserInfo", Eval("YX_ShopUserID"), "YX_Authentication", "YX_UserID").ToString() == "1" ? 1 : 0, Convert.ToInt32(Eval("YX_ShopUserID")), DrabeTra.DrabeTra_fc.Checknumber(DrabeTra.SolsaLio_ExcUser.User_column("YX_UserInfo", Eval("YX_ShopUserID"), "YX_UserRank", "YX_UserID").ToString())) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_AdminShop.aspx?YX_FS=Login&YX_MID=<%# Eval("YX_ShopUserID") %>" target="_blank">登录</a>
<a href="YX_AdminShop.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ShopID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<br />
<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0">开通选中商铺</asp:ListItem>
<asp:ListItem Value="1">关闭选中商铺</asp:ListItem>
<asp:ListItem Value="5">推荐选中商铺</asp:ListItem>
<asp:ListItem Value="4">取消推荐选中商铺</asp:ListItem>
<asp:ListItem Value="3">开通全部商铺</asp:ListItem>
<asp:ListItem Value="2">关闭全部商铺</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</asp:Panel>
</form>
<form action="YX_AdminShop.aspx" method="get">搜索：<input name="keyword" /><select name="searchtype"><option value="1">编号</option><option value="2">店主</option><option value="3">商铺名称</option></select><input type="submit" value="搜索" /></form>
<uc2:admin_btm ID="raltafen1" runat="server" />
</body>
</html>
