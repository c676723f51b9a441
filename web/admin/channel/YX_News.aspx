<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_channel_YX_News" %>
<%@ Register Assembly="FreeTextBox" Namespace="FreeTextBoxControls" TagPrefix="FTB" %>
<%@ Register TagPrefix="uc1" TagName="NewsClass" Src="~/admin/NewsClass.ascx" %>
<%@ Register TagPrefix="uc1" TagName="YX_CheckLogin" Src="~/admin/YX_CheckLogin.ascx" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>文章管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:HyperLink ID="HyperLink1" runat="server">文章列表</asp:HyperLink> | <asp:HyperLink ID="HyperLink2" runat="server">添加文章</asp:HyperLink><br>
<asp:Panel ID="List" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_NewsTitle" HeaderText="标题" />
<asp:BoundColumn DataField="YX_ClassName" HeaderText="栏目" />
<asp:BoundColumn DataField="YX_Addtime" HeaderText="发布时间" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><%# Convert.ToInt32(Eval("YX_NewsSH")) == 1 ? "已审核" : "未审核" %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_EditNews.aspx?YX_MID=<%# Eval("YX_ID") %>&ChannelID=<%# Request["ChannelID"] %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Panel ID="Add" runat="server">
栏目：<uc1:NewsClass ID="news" runat="server" /><br>
标题：<asp:TextBox ID="CH2" runat="server" /><br>
属性：<asp:CheckBox ID="CH14" runat="server" Text="推荐" /> <asp:CheckBox ID="CH15" runat="server" Text="热门" /> <asp:CheckBox ID="CH16" runat="server" Text="置顶" /><br>
<asp:CheckBox ID="Checkbox2" runat="server" Text="图片文章" /> 图片地址：<input type="text" id="imgUrl" runat="server" /><br>
<FTB:FreeTextBox ID="FreeTextBox1" runat="server" Width="600px" Height="300px" /><br>
<asp:CheckBox ID="CheckBox1" runat="server" Text="审核通过" Checked="true" /><br>
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Panel>
</form>
</body>
</html>
