<%@ Page Language="C#" AutoEventWireup="true" Inherits="YX_labe_Yx_labeadd" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>添加标签</title></head>
<body>
<form id="form1" runat="server">
<p><a href="../admin/YX_labe/yx_labeview.aspx">标签管理</a> | <a href="Yx_labewrite.aspx">生成标签代码</a></p>
<p>标签名称：<asp:TextBox ID="Name" runat="server" /><br>
标签值：<asp:TextBox ID="value" runat="server" /><br>
<asp:CheckBox ID="CheckBox1" runat="server" Text="动态标签" /><br>
<asp:Button ID="Button1" runat="server" Text="添加标签" OnClick="Button1_Click2" /></p>
<p>标签：<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /><br>
参数名称：<asp:TextBox ID="TextBox1" runat="server" /><br>
参数值：<asp:TextBox ID="TextBox2" runat="server" /><br>
<asp:CheckBox ID="CheckBox2" runat="server" Text="填写类型" /><br>
<asp:Button ID="Button2" runat="server" Text="添加参数" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
