<%@ Control Language="C#" AutoEventWireup="true" Inherits="VipUser_shopclass" %>
<%= shopclasslist() %>
