<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_SystemMaster" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<%@ Register Src="admin_btm.ascx" TagName="admin_btm" TagPrefix="uc2" %>
<html>
<head runat="server"><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<h3>管理员列表</h3> <a href="YX_AddMaster.aspx">添加管理员</a>
<asp:DataList ID="YX_Dlist" runat="server">
<HeaderTemplate>编号 | 用户名 | 登录次数 | 状态 | 操作</HeaderTemplate>
<ItemTemplate>
<%# Eval("YX_ID") %> | <%# Eval("YX_AdminUser") %> | <%# Eval("YX_Num") %> | <%# Ret_Condition(Convert.ToInt32(Eval("YX_Stat"))) %> |
<a href="YX_Setstat.aspx?YX_MID=<%# Eval("YX_ID") %>&amp;YX_Stat=<%# Eval("YX_Stat") %>"><%# Convert.ToInt32(Eval("YX_Stat")) == 0 ? "冻结" : "解冻" %></a>
<a href="YX_MangerDiction.aspx?YX_MID=<%# Eval("YX_ID") %>">权限</a>
<a href="YX_AddMaster.aspx?EXC=XXX&amp;YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_DelMaster.aspx?YX_MId=<%# Eval("YX_ID") %>" onclick="return confirm('确定要删除吗？');">删除</a>
</ItemTemplate>
</asp:DataList>
<uc2:admin_btm ID="chp1" runat="server" />
</form>
</body>
</html>
