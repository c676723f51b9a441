<%@ Page Language="C#" AutoEventWireup="true" Inherits="OkOrderSave" %>
