<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_GetNewsHtml" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="admin_btm.ascx" TagName="admin_btm" TagPrefix="uc2" %>
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>生成静态文章</title></head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="5" />
<h3>生成文章静态页面</h3>
按编号：从 <asp:TextBox ID="TextBox1" runat="server" /> 到 <asp:TextBox ID="TextBox2" runat="server" />
<asp:Button ID="Button1" runat="server" Text="生成" OnClick="Button1_Click" /><br />
按时间：从 <input type="text" name="TextBox3" /> 到 <input type="text" name="TextBox4" />
<asp:Button ID="Button3" runat="server" Text="生成" OnClick="Button3_Click" /><br />
<asp:Button ID="Button2" runat="server" Text="全部生成" OnClick="Button2_Click" />
<asp:Button ID="Button4" runat="server" Text="生成未生成的" OnClick="Button4_Click" />
<uc2:admin_btm ID="ChangHope_btm1" runat="server" />
</form>
</body>
</html>
