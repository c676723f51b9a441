<%@ Page Language="C#" AutoEventWireup="true" Inherits="HSearchResult" %>
