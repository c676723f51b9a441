<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_violation_commodity" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>违规的商品 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form action="violation_commodity.aspx" method="get">
商品名称：<input type="text" name="sTitle" /> <input type="submit" value="搜索" />
</form>
<form id="form1" runat="server">
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("YX_ID") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="商品"><ItemTemplate><%# dispic(Eval("YX_spic")) %> <%# Eval("YX_ProductName") %><%# gmfs(Convert.ToInt32(Eval("YX_progmfs"))) %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ProPrice" HeaderText="价格" />
<asp:BoundColumn DataField="YX_xjsj" HeaderText="下架时间" />
<asp:BoundColumn DataField="YX_wgyy" HeaderText="违规原因" />
</Columns>
</asp:DataGrid>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
<asp:Button ID="Button2" runat="server" Text="重新上架" OnClick="Button2_Click" />
<input type="submit" name="submitdel" value="删除" onclick="if(!confirm('确定删除选中的商品吗？'))return false;this.form.action='violation_commodity.aspx?del=del';this.form.__VIEWSTATE.disabled=true;" />
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
