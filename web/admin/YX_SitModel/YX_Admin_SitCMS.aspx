<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_Admin_SitCMS" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>自定义标签</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<p>全局标签</p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_CMS_Name" HeaderText="标签名称" />
<asp:BoundColumn DataField="YX_CMS_SM" HeaderText="说明" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Amin_CMS.aspx?YX_FX=<%# Eval("YX_ID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false"></asp:Panel>
<asp:Panel ID="Panel3" runat="server">
<p><a href="YX_Amin_CMS.aspx?YX_FS=Admin">自定义标签管理</a></p>
标签名称：<asp:TextBox ID="TextBox1" runat="server" /><br>
所属频道：<asp:DropDownList ID="DropDownList2" runat="server" /><br>
标签代码：<asp:TextBox ID="TextBox4" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /><br>
说明：<asp:TextBox ID="TextBox5" runat="server" /><br>
<asp:Button ID="Button3" runat="server" Text="添加" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
