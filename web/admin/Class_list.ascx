<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_Class_list" %>
<%= ss() %>
