<%@ Page Language="C#" AutoEventWireup="true" Inherits="AutoReceive" %>
