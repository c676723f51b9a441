<%@ Page Language="C#" AutoEventWireup="true" Inherits="shop_search" %>
<form id="form1" runat="server"></form>
