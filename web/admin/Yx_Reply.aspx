<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Yx_Reply" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
