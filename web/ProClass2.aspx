<%@ Page Language="C#" AutoEventWireup="true" Inherits="ProClass2" %>
