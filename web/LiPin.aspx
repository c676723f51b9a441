<%@ Page Language="C#" AutoEventWireup="true" Inherits="LiPin" %>
