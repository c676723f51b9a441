<%@ Page Language="C#" AutoEventWireup="true" Inherits="HistoryProduct" %>
