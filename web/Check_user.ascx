<%@ Control Language="C#" AutoEventWireup="true" Inherits="Check_user" %>
