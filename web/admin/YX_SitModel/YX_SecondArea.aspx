<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_SecondArea" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>二级域名</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p>
<select name="searchtype">
<option value="1">店铺编号</option>
<option value="2">用户名</option>
<option value="3">店铺名称</option>
<option value="4">状态</option>
</select>
<input type="text" name="keyword">
<input type="submit" value="搜索">
</p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnSelectedIndexChanged="dg1_SelectedIndexChanged">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("yx_shopid") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_shopid" HeaderText="编号" />
<asp:BoundColumn DataField="yx_shopuser" HeaderText="用户名" />
<asp:BoundColumn DataField="yx_shopname" HeaderText="店铺名称" />
<asp:TemplateColumn HeaderText="二级域名"><ItemTemplate><a href="YX_SecondArea.aspx?YX_FS=edit&amp;YX_MID=<%# Eval("yx_shopid") %>&amp;falg=<%# Eval("yx_stat") %>"><%# setstat(Convert.ToInt32(Eval("yx_stat"))) %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button2" runat="server" Text="开通所选" OnClick="Button2_Click" />
</form>
</body>
</html>
