<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_WebInfo_YX_FileInfo" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>空间占用</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<p>网站目录：<%= cutstr(Syspath) %></p>
<table>
<tr><td>名称</td><td>大小</td><td>创建时间</td></tr>
<%= RetfileInfo("\\YX_UpFile", "上传文件") %>
<%= RetInfo("App_Data", "数据库文件") %>
</table>
</body>
</html>
