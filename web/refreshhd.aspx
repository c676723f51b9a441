<%@ Page Language="C#" AutoEventWireup="true" Inherits="updatetype" %>
<form id="form1" runat="server"></form>
