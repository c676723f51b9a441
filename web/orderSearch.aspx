<%@ Page Language="C#" AutoEventWireup="true" Inherits="OrderSearch" %>
