<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_QQ_YX_MYT" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>在线服务贸易通</title></head>
<body>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
<form id="form1" runat="server">
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundField DataField="YX_MYTID" HeaderText="贸易通帐号" />
<asp:BoundField DataField="YX_MYTName" HeaderText="名称" />
<asp:BoundField DataField="YX_MYTExe" HeaderText="说明" />
<asp:HyperLinkField DataNavigateUrlFields="YX_ID" DataNavigateUrlFormatString="YX_MYT.aspx?id={0}" Text="删除" HeaderText="操作" />
</Columns>
</asp:GridView>
<table>
<tr><td>贸易通帐号：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
<tr><td>名称：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
<tr><td>说明：</td><td><asp:TextBox ID="TextBox3" runat="server" /></td></tr>
<tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></td></tr>
</table>
</form>
</body>
</html>
