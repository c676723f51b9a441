<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Login_info" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<script type="text/javascript">function isdel(){return confirm('确定要删除所选记录吗？');}</script>
</head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<h3>管理员登录日志</h3>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_AdminUser" HeaderText="用户名" />
<asp:BoundColumn DataField="YX_LoginTime" HeaderText="登录时间" />
<asp:BoundColumn DataField="YX_LoginIP" HeaderText="登录IP" />
<asp:TemplateColumn HeaderText="成功"><ItemTemplate><%# check_login(Convert.ToInt32(Eval("YX_LoginSuccess"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Login_info.aspx?YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？');">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="Button1" runat="server" Text="删除所选" OnClick="Button1_Click" />
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server" Text="首页" /> <asp:HyperLink ID="prev" runat="server" Text="上一页" />
<asp:HyperLink ID="next" runat="server" Text="下一页" /> <asp:HyperLink ID="max" runat="server" Text="尾页" />
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
</form>
</body>
</html>
