<%@ Page Language="C#" AutoEventWireup="true" Inherits="Basket_cjNext" %>
