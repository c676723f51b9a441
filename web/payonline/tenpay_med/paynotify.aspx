<%@ Page Language="C#" AutoEventWireup="true" Inherits="tenpay_med_aspx.paynotify" %>
<form id="Form1" runat="server"></form>
