<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_YX_EditClaas" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>修改分类</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
所属分类：<%# ss() %><br />
分类名称：<asp:TextBox ID="ClassName" runat="server" /><br />
关键字：<asp:TextBox ID="Keys_Words" runat="server" /><br />
说明：<textarea id="content1" runat="server" rows="4" cols="40"></textarea><br />
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
</form>
</body>
</html>
