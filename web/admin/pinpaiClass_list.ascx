<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_pinpaiClass_list" %>
<%= ss() %>
