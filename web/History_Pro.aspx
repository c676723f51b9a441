<%@ Page Language="C#" AutoEventWireup="true" Inherits="History_Pro" %>
