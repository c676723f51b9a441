<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Image" %>
