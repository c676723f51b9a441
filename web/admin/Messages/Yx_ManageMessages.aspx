<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Messages_Yx_ManageMessages" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>站内信息</title></head>
<body>
<uc1:YX_CheckLogin ID="YX_CheckLogin1" runat="server" />
<form id="form1" runat="server">
<a href="Yx_SendVip.aspx">发送信息</a>
<asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" OnPageIndexChanging="GridView1_PageIndexChanging">
<Columns>
<asp:BoundField DataField="Yx_UserName" HeaderText="会员" />
<asp:BoundField DataField="Yx_Title" HeaderText="标题" />
<asp:BoundField DataField="Yx_Content" HeaderText="内容" />
<asp:BoundField DataField="Yx_Time" HeaderText="时间" />
<asp:TemplateField HeaderText="状态"><ItemTemplate><%# StateShow(Convert.ToInt32(Eval("Yx_Hf"))) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="操作"><ItemTemplate><a href='Yx_ManageMessagesH.aspx?id=<%# Eval("Yx_ID") %>'>回复</a> <a href='Yx_DelMessages.aspx?id=<%# Eval("Yx_ID") %>' onclick="return confirm('确定删除吗？')">删除</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
</form>
</body>
</html>
