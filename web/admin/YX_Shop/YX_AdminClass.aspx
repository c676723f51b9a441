<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Shop_YX_AdminClass" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>商铺分类</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<p><a href="YX_AdminClass.aspx?order=1">按会员排序</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ShopClassID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ShopClassID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ShopName" HeaderText="分类名称" />
<asp:BoundColumn DataField="YX_UserID" HeaderText="会员编号" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_AdminClass.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_ShopClassID") %>">修改</a>
<a href="YX_AdminClass.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ShopClassID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<br />
<asp:DropDownList ID="DropDownList1" runat="server"><asp:ListItem Value="0">删除选中分类</asp:ListItem></asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
分类名称：<asp:TextBox ID="TextBox1" runat="server" />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="botton" runat="server" Text="修改" OnClick="botton_Click" />
</asp:Panel>
</form>
</body>
</html>
