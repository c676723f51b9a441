<%@ Page Language="C#" AutoEventWireup="true" Inherits="SearchKey" %>
