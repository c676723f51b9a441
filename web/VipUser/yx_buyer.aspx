<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_buyer" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>我的求购 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<ul>
<li id="top1"><a id="LinkButton3" href="yx_buyer.aspx?type=1">有效的求购</a></li>
<li id="top2"><a id="LinkButton4" href="yx_buyer.aspx?type=2">过期的求购</a></li>
</ul>
<form action="yx_buyer.aspx" method="get">
<input type="hidden" name="type" value="<%= Request["type"] == "2" ? "2" : "1" %>" />
商品名称：<input type="text" name="sTitle" /> <input type="submit" value="搜索" />
</form>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnEditCommand="dg1_EditCommand" OnCancelCommand="dg1_CancelCommand" OnUpdateCommand="dg1_UpdateCommand" OnSelectedIndexChanged="dg1_SelectedIndexChanged">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("YX_ID") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="编号"><ItemTemplate><%# Eval("YX_ID") %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="求购商品"><ItemTemplate><%# dispic(Eval("YX_spic").ToString()) %> <a href='../showbuyproduct.aspx?YX_MID=<%# Eval("YX_ID") %>' target="_blank"><%# Eval("YX_ProductName") %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="期望价格" ReadOnly="True" />
<asp:TemplateColumn HeaderText="数量"><ItemTemplate><%# Eval("YX_KcNum") %></ItemTemplate><EditItemTemplate><asp:TextBox ID="TextBox1" runat="server" Text='<%# Eval("YX_KcNum") %>' Columns="5" /></EditItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ViewNum" HeaderText="浏览" ReadOnly="True" />
<asp:TemplateColumn HeaderText="到期时间"><ItemTemplate><%# sytime(Eval("YX_Proyxq"), Eval("YX_addtime")) %></ItemTemplate></asp:TemplateColumn>
<asp:EditCommandColumn ButtonType="PushButton" EditText="改数量" UpdateText="保存" CancelText="取消" HeaderText="数量" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><a href='yx_editbuy_type.aspx?yx_id=<%# Eval("YX_ID") %>'>修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<asp:Button ID="Button1" runat="server" Text="删除选中" OnClick="Button1_Click" OnClientClick="return confirm('确定删除选中的求购吗？')" />
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<%= skin() %>
</body>
</html>
