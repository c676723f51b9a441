<%@ Page Language="C#" AutoEventWireup="true" Inherits="Productlist" %>
