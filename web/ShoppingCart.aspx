<%@ Page Language="C#" AutoEventWireup="true" Inherits="ShoppingCart" %>
