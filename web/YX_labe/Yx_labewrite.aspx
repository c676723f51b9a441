<%@ Page Language="C#" AutoEventWireup="true" Inherits="YX_labe_Yx_labewrite" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>生成标签代码</title></head>
<body>
<form id="form1" runat="server">
<p><a href="../admin/YX_labe/yx_labeview.aspx">标签管理</a> | <a href="Yx_labeadd.aspx">添加标签</a></p>
<p>标签：<asp:DropDownList ID="DropDown_name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDown_name_SelectedIndexChanged" />
<asp:PlaceHolder ID="PlaceHolder1" runat="server" /><br>
<asp:Button ID="Button1" runat="server" Text="生成代码" OnClick="Button1_Click" /></p>
<p>标签代码：<asp:TextBox ID="TextBox1" runat="server" Columns="60" /></p>
</form>
</body>
</html>
