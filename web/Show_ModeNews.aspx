<%@ Page Language="C#" AutoEventWireup="true" Inherits="Show_ModeNews" %>
