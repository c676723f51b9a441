<%@ Page Language="C#" AutoEventWireup="true" Inherits="QuHuo" %>
