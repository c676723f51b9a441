<%@ Control Language="C#" AutoEventWireup="true" Inherits="VipUser_Top_vip" %>
<%= showviptop() %>
