<%@ Page Language="C#" AutoEventWireup="true" Inherits="HotSell" %>
