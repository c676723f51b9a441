<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_YX_UDClass" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
