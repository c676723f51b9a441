<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_VipReg" %>
<form id="form1" runat="server">
<asp:Button ID="regnobtn" runat="server" Text="取消注册" OnClick="regnobtn_Click" />
</form>
