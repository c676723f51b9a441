<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_Module" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>模块管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><asp:HyperLink ID="HyperLink1" runat="server">模块管理</asp:HyperLink> | <asp:HyperLink ID="HyperLink2" runat="server">添加模块</asp:HyperLink></p>
<asp:Panel ID="Panel1" runat="server">
<select id="sclass" runat="server">
<option value="1">编号</option>
<option value="2">名称</option>
<option value="3">说明</option>
</select>
<asp:TextBox ID="sj" runat="server" />
<asp:Button ID="Button4" runat="server" Text="搜索" OnClick="Button4_Click" />
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ModCMSName" HeaderText="模块名称" />
<asp:BoundColumn DataField="YX_ModCMSSM" HeaderText="说明" />
</Columns>
</asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
模块名称：<asp:TextBox ID="t1" runat="server" /><br>
所属频道：<asp:DropDownList ID="DropDownList2" runat="server" /><br>
模块代码：<asp:TextBox ID="t4" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /><br>
说明：<asp:TextBox ID="t3" runat="server" /><br>
<asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
