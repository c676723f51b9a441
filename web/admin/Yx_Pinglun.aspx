<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Yx_Pinglun" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="2" />
</form>
