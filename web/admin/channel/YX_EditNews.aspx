<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_EditNews" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Assembly="FreeTextBox" Namespace="FreeTextBoxControls" TagPrefix="FTB" %>
<%@ Register TagPrefix="uc1" TagName="NewsClass" Src="~/admin/NewsClass.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>修改文章</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server">文章管理</asp:HyperLink> | <asp:HyperLink ID="HyperLink2" runat="server">文章列表</asp:HyperLink><br>
栏目：<uc1:NewsClass ID="news" runat="server" /><br>
标题：<asp:TextBox ID="CH2" runat="server" /><br>
属性：<asp:CheckBox ID="CH14" runat="server" Text="推荐" /> <asp:CheckBox ID="CH15" runat="server" Text="热门" /> <asp:CheckBox ID="CH16" runat="server" Text="置顶" /><br>
<asp:CheckBox ID="Checkbox2" runat="server" Text="图片文章" /> 图片地址：<input type="text" id="imgUrl" runat="server" /><br>
<FTB:FreeTextBox ID="FreeTextBox1" runat="server" Width="600px" Height="300px" /><br>
<asp:CheckBox ID="CheckBox1" runat="server" Text="审核通过" /><br>
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form>
</body>
</html>
