<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_WebInfo_YX_BackDatabase" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>数据库备份</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="YX_BackDatabase.aspx">备份数据库</a> | <a href="YX_BackDatabase.aspx?YX_FS=HF">恢复数据库</a>
<asp:Panel ID="Panel2" runat="server">
备份文件名（App_Data 下）：<asp:TextBox ID="TextBox3" runat="server" />
<asp:Button ID="Button1" runat="server" Text="备份" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel1" runat="server">
恢复文件名（App_Data 下）：<asp:TextBox ID="TextBox5" runat="server" />
<asp:Button ID="Button2" runat="server" Text="恢复" OnClick="Button2_Click" />
</asp:Panel>
</form>
</body>
</html>
