<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_Amin_CMS" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>自定义标签管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_CMS_Name" HeaderText="标签名称" />
<asp:BoundColumn DataField="YX_CMS_SM" HeaderText="说明" />
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# Cmstypename(Convert.ToInt32(Eval("YX_CMS_Type"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Amin_CMS.aspx?YX_FX=<%# Eval("YX_ID") %>&amp;ChannelID=<%# Eval("ChannelType") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
标签名称：<asp:TextBox ID="t1" runat="server" /><br>
所属频道：<asp:DropDownList ID="DropDownList2" runat="server" /><br>
标签代码：<asp:TextBox ID="t4" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /><br>
说明：<asp:TextBox ID="t3" runat="server" /><br>
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
