<%@ Page Language="C#" AutoEventWireup="true" Inherits="tenpay_med_aspx.payshow" %>
<form id="Form1" runat="server"></form>
