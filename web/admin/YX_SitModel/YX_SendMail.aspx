<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_SendMail" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>邮件订阅</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_Mail" HeaderText="订阅邮箱" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_SendMail.aspx?YX_FS=Del&amp;YX_MID=<%# Eval("YX_ID") %>">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<p>邮件主题：<asp:TextBox ID="TextBox1" runat="server" /><br>
SMTP 服务器：<asp:TextBox ID="TextBox3" runat="server" /><br>
发件帐号：<asp:TextBox ID="TextBox4" runat="server" /><br>
密码：<asp:TextBox ID="TextBox5" runat="server" TextMode="Password" /><br>
<asp:Button ID="Button2" runat="server" Text="发送新品邮件" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
