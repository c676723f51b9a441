<%@ Page Language="C#" AutoEventWireup="true" Inherits="UpdateViewNews" %>
