<%@ Page Language="C#" AutoEventWireup="true" Inherits="ViewProductClassInfo" %>
