<%@ Page Language="C#" AutoEventWireup="true" Inherits="serch" %>
