<%@ Page Language="C#" AutoEventWireup="true" Inherits="buyproduct_comp" %>
