<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_WebInfo_YX_UserContent" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>留言管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<a href="YX_UserAnnounce.aspx?YX_FS=0">全部留言</a> | <a href="YX_UserAnnounce.aspx?YX_FS=1">未回复</a> | <a href="YX_UserAnnounce.aspx?YX_FS=2">已回复</a>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="留言时间"><ItemTemplate><%# Eval("YX_LyTime") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="回复人"><ItemTemplate><%# Eval("YX_HFProson") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="回复内容"><ItemTemplate><%# Eval("YX_HFContent") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><%# Stat(Convert.ToInt32(Eval("YX_ID")), Convert.ToInt32(Eval("YX_LyHF"))) %></ItemTemplate></asp:TemplateColumn>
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
回复人：<asp:TextBox ID="TextBox3" runat="server" /><br>
回复内容：<asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" /><br>
<asp:CheckBox ID="CheckBox2" runat="server" Text="显示" /><br>
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
回复人：<asp:TextBox ID="TextBox1" runat="server" /><br>
回复内容：<asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" /><br>
<asp:Button ID="Button3" runat="server" Text="回复" OnClick="Button3_Click1" />
</asp:Panel>
</form>
</body>
</html>
