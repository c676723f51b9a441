<%@ Page Language="C#" AutoEventWireup="true" Inherits="Mailsubscribe" %>
