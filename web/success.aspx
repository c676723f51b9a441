<%@ Page Language="C#" AutoEventWireup="true" Inherits="success" %>
