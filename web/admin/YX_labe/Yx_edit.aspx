<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_labe_Yx_edit" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>修改标签</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><a href="yx_labeview.aspx">标签列表</a></p>
<p>标签：<asp:DropDownList ID="DropDown_name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDown_name_SelectedIndexChanged" /><br>
标签名称：<asp:TextBox ID="TextBox2" runat="server" /><br>
标签代码：<asp:TextBox ID="TextBox1" runat="server" ReadOnly="true" /><br>
<asp:Button ID="But_xg" runat="server" Text="修  改" OnClick="But_xg_Click" />
<asp:Button ID="But_sc" runat="server" Text="删除标签" OnClick="But_sc_Click" OnClientClick="return confirm('删除标签及其全部参数？');" /></p>
<asp:DataGrid ID="DataG" runat="server" AutoGenerateColumns="False" AllowPaging="true" OnEditCommand="DataG_EditCommand" OnPageIndexChanged="DataG_PageIndexChanged" OnItemCommand="DataG_ItemCommand">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_name" HeaderText="参数/选项" />
<asp:ButtonColumn CommandName="Edit" Text="编辑" />
<asp:ButtonColumn CommandName="Delete" Text="删除" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
