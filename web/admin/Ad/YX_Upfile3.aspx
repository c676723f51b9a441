<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Ad_YX_Upfile3" %>
<html>
<head runat="server"><title>上传图片</title></head>
<body>
<form id="form3" runat="server">
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
</form>
</body>
</html>
