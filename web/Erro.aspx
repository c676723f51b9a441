<%@ Page Language="C#" AutoEventWireup="true" Inherits="Erro" %>
