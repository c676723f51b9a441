<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_labe_yx_labeupdat" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>修改参数</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
编号：<asp:TextBox ID="TextBox1" runat="server" ReadOnly="true" /><br>
名称：<asp:TextBox ID="TextBox2" runat="server" /><br>
值：<asp:TextBox ID="TextBox3" runat="server" /><br>
类型：<asp:TextBox ID="TextBox4" runat="server" /><br>
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
</form>
</body>
</html>
