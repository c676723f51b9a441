<%@ Control Language="C#" AutoEventWireup="true" Inherits="Admin_NewsClass" %>
<%= ss() %>
