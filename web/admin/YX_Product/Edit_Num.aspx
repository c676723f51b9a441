<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_Edit_Num" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>修改库存</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
库存：<asp:TextBox ID="Edit_Num" runat="server" />
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
</form>
</body>
</html>
