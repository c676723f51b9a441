<%@ Page Language="C#" AutoEventWireup="true" Inherits="Map" %>
