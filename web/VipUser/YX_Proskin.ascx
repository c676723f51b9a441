<%@ Control Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_proskin" %>
<%= proskin() %>
