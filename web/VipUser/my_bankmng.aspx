<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_my_bankmng" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>银行帐户 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<ul>
<li id="top1"><a id="LinkButton1" href="my_bankmng.aspx?action=admin">我的银行帐户</a></li>
<li id="top2"><a id="LinkButton2" href="my_bankmng.aspx?action=add">添加银行帐户</a></li>
</ul>
<form id="form1" runat="server">
<asp:Panel ID="pnl1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# DataBinder.Eval(Container.DataItem, "yx_id") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_bankname" HeaderText="开户银行" />
<asp:BoundColumn DataField="yx_cardno" HeaderText="帐号" />
<asp:BoundColumn DataField="yx_name" HeaderText="开户人" />
</Columns>
</asp:DataGrid>
<asp:Button ID="Button1" runat="server" Text="删除选中的帐户" OnClick="Button1_Click" OnClientClick="return confirm('确定删除吗？');" />
</asp:Panel>
<asp:Panel ID="pnl2" runat="server" Visible="false">
<table>
<tr><td>开户银行：</td><td><asp:DropDownList ID="ddl1" runat="server">
<asp:ListItem>中国工商银行</asp:ListItem>
<asp:ListItem>中国农业银行</asp:ListItem>
<asp:ListItem>中国银行</asp:ListItem>
<asp:ListItem>中国建设银行</asp:ListItem>
<asp:ListItem>交通银行</asp:ListItem>
<asp:ListItem>招商银行</asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>银行帐号：</td><td><asp:TextBox ID="account" runat="server" /><asp:RequiredFieldValidator ID="rfv1" runat="server" ControlToValidate="account" ErrorMessage="请填写银行帐号" /></td></tr>
<tr><td>开户人：</td><td><asp:TextBox ID="Text_name" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Text_name" ErrorMessage="请填写开户人" /></td></tr>
<tr><td></td><td><asp:Button ID="add" runat="server" Text="添加" OnClick="add_click" /></td></tr>
</table>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<%= skin() %>
</body>
</html>
