<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_RetPinpai" %>
