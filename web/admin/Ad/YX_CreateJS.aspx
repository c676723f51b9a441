<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Ad_YX_CreateJS" %>
