<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_YX_NewsList" %>
<%= ss() %>
