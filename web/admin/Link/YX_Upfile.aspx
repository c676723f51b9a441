<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Link_YX_Upfile" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>上传图片</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:FileUpload ID="FileUpload1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
</form>
</body>
</html>
