<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_Entrust" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>增值服务 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel2" runat="server">
<h3>帐户充值</h3>
<p><asp:Label ID="Label2" runat="server" /></p>
<p>充值金额：<asp:TextBox ID="Text_moenys" runat="server" Columns="10" /> 元 <asp:Button ID="ButtCz" runat="server" Text="充值" OnClick="ButtCz_Click" /></p>
<table><tr><th colspan="2">名称</th><th colspan="2">比例</th><th colspan="2">对照</th></tr><%= Setjf() %></table>
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
<h3>专柜等级</h3>
<p><asp:Label ID="Label3" runat="server" /></p>
<p>专柜等级：<asp:DropDownList ID="DropDdj" runat="server" AutoPostBack="True" OnSelectedIndexChanged="DropDdj_SelectedIndexChanged" />
费用：<asp:TextBox ID="Text_money" runat="server" ReadOnly="True" Columns="8" /> 元
商品发布量：<asp:TextBox ID="Text_num" runat="server" ReadOnly="True" Columns="6" /></p>
<p>开通时间：<asp:DropDownList ID="DropDDate" runat="server"><asp:ListItem Value="30">一个月</asp:ListItem><asp:ListItem Value="90">三个月</asp:ListItem><asp:ListItem Value="180">半年</asp:ListItem><asp:ListItem Value="365">一年</asp:ListItem></asp:DropDownList>
付费模式：<asp:DropDownList ID="DropDMs" runat="server"><asp:ListItem Value="0">自助</asp:ListItem><asp:ListItem Value="1">申请</asp:ListItem></asp:DropDownList>
<asp:Button ID="Butdj" runat="server" Text="开通" OnClick="Butdj_Click" /></p>
</asp:Panel>
<asp:Panel ID="Panel1" runat="server">
<h3>消费者保障计划</h3>
<p><asp:Label ID="Label1" runat="server" /> <a href="YX_Consume.aspx">申请加入</a> <asp:Button ID="But_del" runat="server" Text="终止" OnClick="But_del_Click" /></p>
</asp:Panel>
<asp:Panel ID="Panel4" runat="server">
<h3>提现</h3>
<p><asp:Label ID="Label4" runat="server" /></p>
<p>提现金额：<asp:TextBox ID="Text_Rui" runat="server" Columns="10" /> 元 <asp:Button ID="But_Rui" runat="server" Text="提现" OnClick="But_Rui_Click" /></p>
<asp:Panel ID="rui" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:BoundColumn DataField="yx_money" HeaderText="提现金额" />
<asp:BoundColumn DataField="yx_time" HeaderText="申请时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><%# RelStart(Convert.ToInt32(Eval("yx_start"))) %></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="L1" runat="server" /> <asp:Label ID="L2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="True" OnSelectedIndexChanged="sic" />
</asp:Panel>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
