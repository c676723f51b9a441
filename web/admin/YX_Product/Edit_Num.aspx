<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_Edit_Num" %>
<html>
<head runat="server"><title>修改库存</title></head>
<body>
<form id="form1" runat="server">
库存：<asp:TextBox ID="Edit_Num" runat="server" />
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
</form>
</body>
</html>
