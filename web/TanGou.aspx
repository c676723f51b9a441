<%@ Page Language="C#" AutoEventWireup="true" Inherits="TanGou" %>
