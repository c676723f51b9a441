<%@ Page Language="C#" AutoEventWireup="true" Inherits="showNewsViewnum" %>
