<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_AddProduct" %>
<%@ Register TagPrefix="uc1" TagName="YX_CheckLogin" Src="~/admin/YX_CheckLogin.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>商品列表</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanged="dg1_PageIndexChanged">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ProductName" HeaderText="商品名称" />
<asp:BoundColumn DataField="YX_User" HeaderText="卖家" />
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="价格" />
<asp:BoundColumn DataField="YX_KcNum" HeaderText="库存" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="Edit_Num.aspx?YX_FS=Admin_KC&YX_MID=<%# Eval("YX_ID") %>">修改库存</a> <a href="Edit_Num.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
