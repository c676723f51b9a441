<%@ Page Language="C#" AutoEventWireup="true" Inherits="OrderOk" %>
