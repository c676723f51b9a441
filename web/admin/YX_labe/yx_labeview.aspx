<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_labe_yx_labeview" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>标签管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><a href="yx_labeview.aspx">标签列表</a> | <a href="../../YX_labe/Yx_labeadd.aspx">添加标签</a> | <a href="Yx_edit.aspx">修改标签</a> | <a href="../../YX_labe/Yx_labewrite.aspx">生成标签代码</a></p>
<asp:Panel ID="Panel1" runat="server">
<select id="lclass" runat="server">
<option value="0">全部标签</option>
<option value="1">静态标签</option>
<option value="2">动态标签</option>
</select>
<select id="sclass" runat="server">
<option value="1">编号</option>
<option value="2">名称</option>
<option value="3">标签值</option>
</select>
<asp:TextBox ID="sj" runat="server" />
<asp:Button ID="Button4" runat="server" Text="搜索" OnClick="Button4_Click" />
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound" OnSelectedIndexChanged="dg1_SelectedIndexChanged">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_Name" HeaderText="标签名称" />
<asp:BoundColumn DataField="YX_Value" HeaderText="标签值" />
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# Cmstypename(Convert.ToInt32(Eval("YX_Type"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="参数"><ItemTemplate><a href="yx_labeview.aspx?YX_FX=<%# Eval("YX_ID") %>">参数</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="Button2" runat="server" Text="删除所选标签" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_Name" HeaderText="参数名称" />
<asp:BoundColumn DataField="YX_Value" HeaderText="参数值" />
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# Cmstypename2(Convert.ToInt32(Eval("YX_Tpye"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选项"><ItemTemplate><%# Cmstypename3(Convert.ToInt32(Eval("YX_ID")), Convert.ToInt32(Eval("YX_Tpye"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Button ID="Button3" runat="server" Text="删除所选参数" OnClick="Button3_Click" />
</asp:Panel>
</form>
</body>
</html>
