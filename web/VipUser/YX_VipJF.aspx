<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_VipJF" %>
