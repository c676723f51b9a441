<%@ Page Language="C#" AutoEventWireup="true" Inherits="YX_AddMaster" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="P2" runat="server">
<h3>添加管理员</h3>
用户名：<asp:TextBox ID="YX_Manage" runat="server" MaxLength="20" /><br />
密码：<asp:TextBox ID="YX_Pwd" runat="server" TextMode="Password" /><br />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="P1" runat="server">
<h3>修改管理员</h3>
用户名：<asp:TextBox ID="Tb1" runat="server" MaxLength="20" /><br />
原密码：<asp:TextBox ID="tb2" runat="server" TextMode="Password" /><br />
新密码：<asp:TextBox ID="tb3" runat="server" TextMode="Password" /><br />
<asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" />
</asp:Panel>
<a href="YX_SystemMaster.aspx">返回管理员列表</a>
</form>
</body>
</html>
