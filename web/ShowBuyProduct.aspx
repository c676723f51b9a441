<%@ Page Language="C#" AutoEventWireup="true" Inherits="showbuyproduct" %>
