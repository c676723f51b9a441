<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Yx_Reply" %>
