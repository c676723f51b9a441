<%@ Page Language="C#" AutoEventWireup="true" Inherits="BasketNext" %>
