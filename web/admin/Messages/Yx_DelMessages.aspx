<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Messages_Yx_DelMessages" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
