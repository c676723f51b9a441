<%@ Page Language="C#" AutoEventWireup="true" Inherits="YX_ShopVotere" %>
