<%@ Page Language="C#" AutoEventWireup="true" Inherits="Help" %>
