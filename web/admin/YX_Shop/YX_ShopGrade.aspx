<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_shop_YX_ShopGrade" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>商铺等级</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:RadioButtonList ID="rblShopGrade" runat="server" />
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
</form>
</body>
</html>
