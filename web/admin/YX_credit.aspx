<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_credit" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title>信用等级</title></head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" _Column="3" />
<h3>卖家信用等级</h3>
<asp:DataGrid ID="DataG" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
 OnItemCommand="DataG_ItemCommand" OnEditCommand="DataG_EditCommand" OnPageIndexChanged="DataG_PageIndexChanged" OnItemCreated="DataG_ItemCreated">
<Columns>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_grade" HeaderText="等级名称" />
<asp:BoundColumn DataField="yx_point" HeaderText="信用值" />
<asp:TemplateColumn HeaderText="图标"><ItemTemplate><img src="../<%# Eval("yx_map") %>" alt="" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<asp:LinkButton ID="Edit" runat="server" CommandName="Edit" Text="编辑" />
<asp:LinkButton ID="Delete" runat="server" CommandName="Delete" Text="删除" OnClientClick="return confirm('确定要删除吗？');" />
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
等级名称：<asp:TextBox ID="TextBox2" runat="server" /><br />
信用值：<asp:TextBox ID="TextBox1" runat="server" /><br />
图标：<asp:FileUpload ID="photo" runat="server" /> <asp:Image ID="Image2" runat="server" />
<asp:Button ID="Button1" runat="server" Text="预览" OnClick="Button1_Click" />
<asp:Button ID="But" runat="server" Text="显示" OnClick="But_Click" /><br />
<asp:Button ID="But_sc" runat="server" Text="添  加" OnClick="But_sc_Click" />
<asp:Button ID="But_xg" runat="server" Text="修  改" OnClick="But_xg_Click" />
</form>
</body>
</html>
