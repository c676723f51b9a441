<%@ Page Language="C#" AutoEventWireup="true" Inherits="Vipuser_Pay_state_info" %>
