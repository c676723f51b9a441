<%@ Page Language="C#" AutoEventWireup="true" Inherits="Pinglun" %>
<form id="form1" runat="server">
<asp:Button ID="Button1" runat="server" Text="刷新" OnClick="Button1_Click" />
</form>
