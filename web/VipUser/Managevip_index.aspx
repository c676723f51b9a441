<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_Managevip_index" %>
