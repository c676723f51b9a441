<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Messages_Yx_ManageMessagesH" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>回复信息</title></head>
<body>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
<form id="form1" runat="server">
回复内容：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="6" Columns="50" />
<asp:Button ID="Button1" runat="server" Text="回复" OnClick="Button1_Click" />
</form>
</body>
</html>
