<%@ Page Language="C#" AutoEventWireup="true" Inherits="showShop" %>
