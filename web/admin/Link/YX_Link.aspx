<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Link" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>友情链接</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="YX_Link.aspx">链接列表</a> | <a href="YX_Link.aspx?YX_FS=Add">添加链接</a>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="网站名称"><ItemTemplate><a href="<%# Eval("YX_Url") %>" target="_blank"><%# Eval("YX_WebName") %></a><%# dismc(Convert.ToInt32(Eval("YX_ID"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# GetTypename(Convert.ToInt32(Eval("YX_Type"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="Logo"><ItemTemplate><%# Eval("YX_Logo") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><%# Ret_stat(Convert.ToInt32(Eval("YX_Ver"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Link.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_Link.aspx?YX_FS=SJ&YX_MID=<%# Eval("YX_ID") %>">审核</a>
<a href="YX_Link.aspx?YX_FS=NSJ&YX_MID=<%# Eval("YX_ID") %>">取消审核</a>
<a href="YX_Link.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>">删除</a>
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
<asp:HiddenField ID="HiddenField1" runat="server" />
类型：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="YX_Type" Text="图片" />
<asp:RadioButton ID="RadioButton2" runat="server" GroupName="YX_Type" Text="文字" /><br>
网站名称：<asp:TextBox ID="YX_fcname" runat="server" /><br>
网站地址：<asp:TextBox ID="YX_fcurl" runat="server" /><br>
Logo 地址：<asp:TextBox ID="imgUrl" runat="server" /><br>
<iframe src="YX_Upfile.aspx" width="400" height="40" frameborder="0" scrolling="no"></iframe><br>
<asp:CheckBox ID="tj" runat="server" Text="审核通过" /><br>
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</asp:Panel>
</form>
</body>
</html>
