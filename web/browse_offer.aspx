<%@ Page Language="C#" AutoEventWireup="true" Inherits="browse_offer" %>
