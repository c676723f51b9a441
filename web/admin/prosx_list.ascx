<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_prosx_list" %>
<%= ss() %>
