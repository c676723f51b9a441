<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_pals" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>会员标签</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_id") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_user" HeaderText="会员" />
<asp:BoundColumn DataField="yx_name" HeaderText="标签" />
<asp:BoundColumn DataField="yx_classname" HeaderText="商品分类" />
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button2" runat="server" Text="删除所选" OnClick="Button2_Click" />
</form>
</body>
</html>
