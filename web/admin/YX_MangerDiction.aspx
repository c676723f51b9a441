<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_MangerDiction" %>
<%@ Register Src="YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /></head>
<body>
<form id="form1" runat="server">
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<h3>管理员权限</h3>
<asp:CheckBox ID="CheckBox1" runat="server" Text="系统设置" /><br />
<asp:CheckBox ID="CheckBox2" runat="server" Text="商品管理" /><br />
<asp:CheckBox ID="CheckBox3" runat="server" Text="会员管理" /><br />
<asp:CheckBox ID="CheckBox4" runat="server" Text="订单管理" /><br />
<asp:CheckBox ID="CheckBox5" runat="server" Text="频道文章" /><br />
<asp:CheckBox ID="CheckBox6" runat="server" Text="模板标签" /><br />
<asp:CheckBox ID="CheckBox7" runat="server" Text="广告链接" /><br />
<asp:CheckBox ID="CheckBox8" runat="server" Text="店铺管理" /><br />
<asp:CheckBox ID="CheckBox9" runat="server" Text="数据库维护" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<a href="YX_SystemMaster.aspx">返回管理员列表</a>
</form>
</body>
</html>
