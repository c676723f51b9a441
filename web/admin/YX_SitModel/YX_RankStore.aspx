<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SitModel_YX_RankStore" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../admin_btm.ascx" TagName="admin_btm" TagPrefix="uc2" %>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<html>
<head id="Head1" runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>店铺等级</title></head>
<body>
<form id="form1" runat="server">
<p><a href="YX_RankStore.aspx?falg=mager">店铺等级</a> | <a href="YX_RankStore.aspx?falg=add">添加等级</a> | <a href="YX_RankStore.aspx?falg=check">店铺升级审核</a></p>
<asp:Panel ID="P2" runat="server">
等级名称：<asp:TextBox ID="YX_Dl" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="YX_Dl" ValidationGroup="add" ErrorMessage="请填写等级名称" /><br>
价格：<asp:TextBox ID="YX_Je" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="YX_Je" ValidationGroup="add" ErrorMessage="请填写价格" /><br>
优先级：<asp:TextBox ID="Text_sx" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="Text_sx" ValidationGroup="add" ErrorMessage="请填写优先级" /><br>
商品数量：<asp:TextBox ID="Text_num" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="Text_num" ValidationGroup="add" ErrorMessage="请填写商品数量" /><br>
<asp:Button ID="But_add" runat="server" Text="添加" ValidationGroup="add" OnClick="But_add_Click" />
</asp:Panel>
<asp:Panel ID="P1" runat="server">
等级名称：<asp:TextBox ID="Text_dls" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Text_dls" ValidationGroup="edit" ErrorMessage="请填写等级名称" /><br>
价格：<asp:TextBox ID="Text_Jes" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Text_Jes" ValidationGroup="edit" ErrorMessage="请填写价格" /><br>
优先级：<asp:TextBox ID="Text_sxs" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="Text_sxs" ValidationGroup="edit" ErrorMessage="请填写优先级" /><br>
商品数量：<asp:TextBox ID="Text_nums" runat="server" /><asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="Text_nums" ValidationGroup="edit" ErrorMessage="请填写商品数量" /><br>
<asp:Button ID="But_edit" runat="server" Text="修改" ValidationGroup="edit" OnClick="But_edit_Click" />
<asp:Button ID="Button3" runat="server" Text="返回" CausesValidation="false" OnClientClick="history.back();return false;" />
</asp:Panel>
<asp:Panel ID="P3" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("YX_ID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_Name" HeaderText="等级名称" />
<asp:BoundColumn DataField="YX_Money" HeaderText="价格" />
<asp:BoundColumn DataField="YX_Ordinal" HeaderText="优先级" />
<asp:BoundColumn DataField="YX_Num" HeaderText="商品数量" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_RankStore.aspx?falg=edit&amp;YX_MID=<%# Eval("YX_ID") %>&amp;names=<%# Server.UrlEncode(Eval("YX_Name").ToString()) %>&amp;moneys=<%# Eval("YX_Money") %>&amp;xuehao=<%# Eval("YX_Ordinal") %>&amp;num=<%# Eval("YX_Num") %>">修改</a> <a href="YX_RankStore.aspx?falg=del&amp;YX_MID=<%# Eval("YX_ID") %>">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="YX_RankStore.aspx?falg=add">添加等级</asp:HyperLink>
<asp:Button ID="But_del" runat="server" Text="删除所选" CausesValidation="false" OnClick="But_del_Click" />
</asp:Panel>
<asp:Panel ID="P4" runat="server">
<a href="YX_RankStore.aspx?falg=check&amp;Stat=unload">未审核</a> | <a href="YX_RankStore.aspx?falg=check&amp;Stat=load">已审核</a> | <a href="YX_RankStore.aspx?falg=check&amp;Stat=ato">自助</a> | <a href="YX_RankStore.aspx?falg=check&amp;Stat=cal">申请</a> | <a href="YX_RankStore.aspx?falg=check&amp;Stat=old">已到期</a>
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="False" OnItemDataBound="dg2_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ShopID") %>"></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ShopName" HeaderText="店铺名称" />
<asp:BoundColumn DataField="YX_ShopUser" HeaderText="店主" />
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><%# Set_DJ(Convert.ToInt32(Eval("YX_ShopDJ"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品数量"><ItemTemplate><%# Set_SL(Convert.ToInt32(Eval("YX_ShopDJ"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="购买方式"><ItemTemplate><%# Set_MS(Convert.ToInt32(Eval("YX_ShopMS"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_EndTime" HeaderText="到期时间" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><a href="YX_RankStore.aspx?falg=start&amp;YX_MID=<%# Eval("YX_ShopUserID") %>&amp;djstart=<%# Eval("YX_ShopDJStart") %>&amp;dj=<%# Eval("YX_ShopDJ") %>"><%# Set_ZT(Convert.ToInt32(Eval("YX_ShopDJStart"))) %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label3" runat="server" /> <asp:Label ID="Label4" runat="server" />
<asp:HyperLink ID="starts" runat="server">首页</asp:HyperLink> <asp:HyperLink ID="prevs" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="nexts" runat="server">下一页</asp:HyperLink> <asp:HyperLink ID="maxs" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPages" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sics" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="YX_RankStore.aspx?falg=check">审核列表</asp:HyperLink>
<asp:DropDownList ID="DropD_type" runat="server">
<asp:ListItem Value="0">审核所选</asp:ListItem>
<asp:ListItem Value="1">到期续费或降级（自助）</asp:ListItem>
<asp:ListItem Value="2">到期续费或降级</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="But_check" runat="server" Text="执行" CausesValidation="false" OnClick="But_check_Click" />
</asp:Panel>
<uc2:admin_btm ID="cha" runat="server" />
</form>
</body>
</html>
