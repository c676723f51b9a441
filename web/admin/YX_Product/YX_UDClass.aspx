<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Product_YX_UDClass" %>
