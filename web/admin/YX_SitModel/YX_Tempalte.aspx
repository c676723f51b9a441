<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_Tempalte" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>模板方案</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><a href="YX_Tempalte.aspx?Flag=Admin">模板方案管理</a> | <a href="YX_Tempalte.aspx?Flag=Add">添加模板方案</a></p>
<asp:Panel ID="Panel1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_Template_Name" HeaderText="方案名称" />
<asp:BoundColumn DataField="YX_Template_Dir" HeaderText="皮肤目录" />
<asp:BoundColumn DataField="YX_Template_Desc" HeaderText="说明" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# Stat(Convert.ToInt32(Eval("YX_Template_SelectedFlag"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_Tempalte.aspx?Flag=Edit&amp;YX_FX=<%# Eval("YX_ID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:DropDownList ID="DropDownList1" runat="server">
<asp:ListItem Value="0">请选择操作</asp:ListItem>
<asp:ListItem Value="1">设为当前方案</asp:ListItem>
<asp:ListItem Value="2">删除</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button2" runat="server" Text="执行" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
方案名称：<asp:TextBox ID="t1" runat="server" /><br>
皮肤目录：<asp:TextBox ID="t2" runat="server" /><br>
说明：<asp:TextBox ID="t3" runat="server" /><br>
<asp:Button ID="Button3" runat="server" Text="添加" OnClick="Button3_Click" />
</asp:Panel>
<asp:Panel ID="panel4" runat="server">
方案名称：<asp:TextBox ID="et1" runat="server" /><br>
皮肤目录：<asp:TextBox ID="et2" runat="server" /><br>
说明：<asp:TextBox ID="et3" runat="server" /><br>
<asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" />
</asp:Panel>
</form>
</body>
</html>
