<%@ Page Language="C#" AutoEventWireup="true" Inherits="update_02" %>
