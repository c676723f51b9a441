<%@ Control Language="C#" AutoEventWireup="true" Inherits="VipUser_Foot_vip" %>
<%= showvipfoot() %>
