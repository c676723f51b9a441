<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_shop_YX_ShopGrade" %>
<html>
<head runat="server"><title>商铺等级</title></head>
<body>
<form id="form1" runat="server">
<asp:RadioButtonList ID="rblShopGrade" runat="server" />
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
</form>
</body>
</html>
