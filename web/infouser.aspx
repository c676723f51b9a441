<%@ Page Language="C#" AutoEventWireup="true" Inherits="infouser" %>
