<%@ Page Language="C#" AutoEventWireup="true" Inherits="HighlevelSearch" %>
