<%@ Page Language="C#" AutoEventWireup="true" Inherits="_ProClass_list" %>
