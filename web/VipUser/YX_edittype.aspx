<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_edittype" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>推荐商品 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server">
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Panel ID="insertpro" runat="server">
<h3>推荐商品：<asp:Label ID="Label1" runat="server" /></h3>
<p><asp:Image ID="Image1" runat="server" Width="60" Height="60" /><asp:Label ID="Label3" runat="server" /></p>
<p>商品分类：<asp:Label ID="Label2" runat="server" /></p>
<p>当前推荐：<span id="commend"><% object product = Convert.ToInt32(Request["YX_ID"]); foreach (string column in new[] { "YX_Name", "YX_Price", "YX_Days", "YX_Special" }) Response.Write(Server.HtmlEncode(DrabeTra.SolsaLio_ExcUser.User_column("YX_Commend", product, column, "YX_ProductID").ToString()) + " "); %></span></p>
<p>推荐到：<br /><%= disclass() %></p>
<p>推荐名称：<asp:TextBox ID="TextBox2" runat="server" MaxLength="50" /></p>
<p>推荐价格：<asp:TextBox ID="TextBox1" runat="server" Columns="8" /> 元</p>
<p>推荐说明：<asp:TextBox ID="TextBox3" runat="server" MaxLength="200" Columns="60" /></p>
<p>推荐天数：<select name="dwValidDuration"><option value="7">7天</option><option value="14" selected="selected">14天</option><option value="30">30天</option></select></p>
<asp:Label ID="Label4" runat="server" />
<asp:Button ID="Button1" runat="server" Text="推荐" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<p>商品推荐成功！<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="selling_commodity.aspx">出售中的商品</asp:HyperLink></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
