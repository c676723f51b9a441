<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_shop_YX_Consume" %>
<%@ Register Src="../YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="../admin_btm.ascx" TagName="admin_btm" TagPrefix="uc2" %>
<html>
<head id="Head1" runat="server"><title>商铺费用</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="P1" runat="server">
分类编号：<asp:Label ID="Label5" runat="server" /><br />
分类名称：<asp:TextBox ID="Text_name" runat="server" ReadOnly="true" /><br />
开店费用：<asp:TextBox ID="Text_moeny" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Text_moeny" ErrorMessage="请填写费用" /><br />
<asp:Button ID="But_edit" runat="server" Text="修改" OnClick="But_edit_Click" />
<asp:Button ID="Button3" runat="server" Text="返回" CausesValidation="false" OnClick="btn3" />
</asp:Panel>
<asp:Panel ID="P2" runat="server">
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="YX_Consume.aspx?falg=shop">商铺开通审核</asp:HyperLink></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="yx_id" value="<%# Eval("yx_id") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_id" HeaderText="编号" />
<asp:BoundColumn DataField="yx_classname" HeaderText="分类名称" />
<asp:BoundColumn DataField="yx_money" HeaderText="开店费用" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_Consume.aspx?falg=edit&YX_MID=<%# Eval("yx_id") %>&names=<%# urltran(Eval("yx_classname").ToString()) %>&moneys=<%# Eval("yx_money") %>">修改</a>
<a href="YX_Consume.aspx?falg=cle&YX_MID=<%# Eval("yx_id") %>">清零</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="But_del" runat="server" Text="选中清零" CausesValidation="false" OnClick="But_del_Click" />
</asp:Panel>
<asp:Panel ID="P3" runat="server">
<p><asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="YX_Consume.aspx?falg=mager">开店费用</asp:HyperLink> | <a href="YX_Consume.aspx?falg=shop&Stat=uncheck">未审核</a> | <a href="YX_Consume.aspx?falg=shop&Stat=check">已审核</a> | <a href="YX_Consume.aspx?falg=shop&Stat=stop">已终止</a></p>
<asp:DataGrid ID="dg2" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg2_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("yx_shopid") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_shopid" HeaderText="编号" />
<asp:BoundColumn DataField="yx_shopuser" HeaderText="商铺账户" />
<asp:BoundColumn DataField="yx_shopname" HeaderText="商铺名称" />
<asp:TemplateColumn HeaderText="分类"><ItemTemplate><%# Set_ClassName(Convert.ToInt32(Eval("yx_shopclass"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="费用"><ItemTemplate><%# Set_Money(Convert.ToInt32(Eval("yx_shopclass"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><a href="YX_Consume.aspx?falg=start&YX_MID=<%# Eval("yx_shopid") %>"><%# Set_ZT(Convert.ToInt32(Eval("yx_guastart"))) %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="yx_guatime" HeaderText="申请时间" />
<asp:TemplateColumn HeaderText="开通"><ItemTemplate><a href="YX_Consume.aspx?falg=Tag&YX_MID=<%# Eval("yx_shopid") %>&ShopFlag=<%# Eval("YX_ShopFlag") %>"><%# Ret_stat(Convert.ToInt32(Eval("YX_ShopFlag")), "") %></a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label3" runat="server" /> <asp:Label ID="Label4" runat="server" />
<asp:HyperLink ID="starts" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prevs" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="nexts" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="maxs" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPages" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sics" />
<asp:Button ID="But_check" runat="server" Text="审核选中商铺" CausesValidation="false" OnClick="But_check_Click" />
</asp:Panel>
</form>
<form action="YX_Consume.aspx" method="get"><input type="hidden" name="falg" value="shop" />搜索商铺：<input name="keyword" /><select name="searchtype"><option value="1">编号</option><option value="2">商铺账户</option><option value="3">商铺名称</option><option value="4">状态</option><option value="5">分类</option></select><input type="submit" value="搜索" /></form>
<uc2:admin_btm ID="cha" runat="server" />
</body>
</html>
