<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Link_Inves" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>网站调查</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="Inves.aspx">调查选项</a> | <a href="Inves.aspx?YX_FS=Add">添加选项</a>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选项"><ItemTemplate><%# Eval("YX_InvesName") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="票数"><ItemTemplate><%# Eval("yx_oknum") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="比例"><ItemTemplate><%# toupiaoshu(Eval("yx_oknum").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="Inves.aspx?YX_FS=Mod&YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="Inves.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:HiddenField ID="HiddenField1" runat="server" />
选项名称：<asp:TextBox ID="YX_fcname" runat="server" />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="重置" OnClick="Button2_Click" />
</asp:Panel>
</form>
</body>
</html>
