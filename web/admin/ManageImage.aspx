<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageImage" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
