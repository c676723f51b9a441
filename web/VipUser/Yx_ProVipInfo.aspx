<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_Yx_ProVipInfo" %>
