<%@ Page Language="C#" AutoEventWireup="true" Inherits="sendemall" %>
