<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_WebInfo_YX_WebHelp" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>帮助信息</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="YX_WebHelp.aspx">帮助列表</a> | <a href="YX_WebHelp.aspx?YX_FS=Add">添加帮助</a>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><%# Eval("YX_TitleHelp") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时间"><ItemTemplate><%# Eval("YX_Addtime") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_WebHelp.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_WebHelp.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
标题：<asp:TextBox ID="YX_fcname" runat="server" /><br>
内容：<textarea id="content1" runat="server" rows="10" cols="80"></textarea><br>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
标题：<asp:TextBox ID="TextBox1" runat="server" /><br>
内容：<textarea id="content2" runat="server" rows="10" cols="80"></textarea><br>
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" />
</asp:Panel>
</form>
</body>
</html>
