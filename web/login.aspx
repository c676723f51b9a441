<%@ Page Language="C#" AutoEventWireup="true" Inherits="login" %>
<form id="form1" runat="server">
<asp:LinkButton ID="vipManagedesk" runat="server" OnClick="vipManagedesk_Click">管理桌面</asp:LinkButton>
<asp:LinkButton ID="vipcenter" runat="server" OnClick="vipcenter_Click">会员中心</asp:LinkButton>
<asp:LinkButton ID="vipout" runat="server" OnClick="vipout_Click">退出</asp:LinkButton>
<asp:LinkButton ID="goout" runat="server" OnClick="goout_Click">注销</asp:LinkButton>
</form>
