<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_ShopBasis" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Assembly="WebPager" Namespace="Standny.WebControls" TagPrefix="cc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>店铺设置 - <%= SetUrl() %></title>
<%= fg() %>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<ul>
<li><a id="shopLink0" href="YX_ShopBasis.aspx?Action=1">基本设置</a></li>
<li><a id="shopLink1" href="YX_ShopBasis.aspx?Action=2">店铺公告</a></li>
<li><a id="shopLink2" href="YX_ShopBasis.aspx?Action=3">店铺横幅</a></li>
<li><a id="shopLink3" href="YX_ShopBasis.aspx?Action=4">店铺风格</a></li>
<li><a id="shopLink4" href="YX_ShopBasis.aspx?Action=5">友情链接</a></li>
<li><a id="shopLink5" href="YX_ShopBasis.aspx?Action=6">店铺分类</a></li>
</ul>
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="Panel1" runat="server" Visible="false">
<h3>基本设置</h3>
<p>店铺名称：<asp:TextBox ID="TextBox1" runat="server" MaxLength="50" /></p>
<p>店铺类别：<asp:DropDownList ID="DropDownList1" runat="server" /></p>
<p>主营品牌：<asp:DropDownList ID="DropDownList3" runat="server" /></p>
<p>主营项目：<asp:TextBox ID="Xiangmu" runat="server" MaxLength="60" /></p>
<p>店标：<asp:Image ID="img1" runat="server" /> <asp:FileUpload ID="file" runat="server" />（jpg、gif、bmp，500K 以内）</p>
<p>店铺介绍：<br /><textarea id="content" name="content" runat="server" rows="8" cols="80"></textarea></p>
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<asp:Button ID="Button7" runat="server" Text="查看我的店铺" OnClick="Button7_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<h3>店铺公告</h3>
<textarea id="content1" name="content1" runat="server" rows="8" cols="80"></textarea><br />
<asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server" Visible="false">
<h3>店铺横幅</h3>
<p>显示横幅：<input type="radio" id="bannerradio1" name="banner_display_radio" value="1" runat="server" />显示
<input type="radio" id="bannerradio2" name="banner_display_radio" value="0" runat="server" />不显示</p>
<p>横幅方式：<input type="radio" name="banermode" value="0" checked="checked" />文字 <input type="radio" name="banermode" value="1" />自定义</p>
<p>横幅标题：<input type="text" id="zpwz" name="zpwz" runat="server" maxlength="40" /></p>
<p>联系方式：<input type="text" id="lxfs" name="lxfs" runat="server" maxlength="60" /></p>
<p>宣传语：<input type="text" id="xcy" name="xcy" runat="server" maxlength="60" /></p>
<p>自定义横幅：<br /><textarea id="content2" name="content2" runat="server" rows="6" cols="80"></textarea></p>
<asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" />
</asp:Panel>
<asp:Panel ID="Panel4" runat="server" Visible="false">
<h3>店铺风格</h3>
<asp:DropDownList ID="DropDownList2" runat="server" />
<div id="style_preview"><asp:Image ID="Image1" runat="server" Width="132" /></div>
<asp:Button ID="Button8" runat="server" Text="保存" OnClick="Button8_Click" />
</asp:Panel>
<asp:Panel ID="Panel5" runat="server" Visible="false">
<h3>友情链接（已有 <asp:Label ID="Label1" runat="server" /> 个）</h3>
<p>店主用户名：<asp:TextBox ID="shopusername" runat="server" /> <asp:Button ID="Button4" runat="server" Text="添加" OnClick="Button4_Click" /></p>
<asp:DataList ID="DataList2" runat="server" DataKeyField="YX_id" OnDeleteCommand="DataList2_DeleteCommand">
<ItemTemplate><input type="checkbox" name="YX_CH" value='<%# Eval("YX_id") %>' /> <%# Eval("YX_Webname") %>（<%# Eval("YX_SetUsername") %>）
<asp:LinkButton ID="del" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
</asp:DataList>
<cc1:WebPager ID="WebPager2" runat="server" PageSize="10" OnPageChanged="WebPager2_PageChanged" />
<asp:Button ID="Button6" runat="server" Text="删除选中" OnClick="Button6_Click" />
</asp:Panel>
<asp:Panel ID="Panel6" runat="server" Visible="false">
<h3>店铺分类 <a href="YX_ShopBasis.aspx?Action=7">已分类商品</a> <a href="YX_ShopBasis.aspx?Action=8">未分类商品</a></h3>
<p>分类名称：<asp:TextBox ID="TextBox2" runat="server" MaxLength="50" /> 排序：<asp:TextBox ID="TextBox3" runat="server" Text="0" Width="40" />
<asp:Button ID="Button5" runat="server" Text="添加分类" OnClick="Button5_Click" /></p>
<asp:DataList ID="DataList1" runat="server" DataKeyField="YX_SHOPClassid" OnEditCommand="DataList1_EditCommand" OnDeleteCommand="DataList1_DeleteCommand">
<ItemTemplate><asp:TextBox ID="shopname" runat="server" Text='<%# Eval("YX_Shopname") %>' />
<asp:TextBox ID="shoporder" runat="server" Text='<%# Eval("YX_Shoporder") %>' Width="40" />
<asp:Button ID="edit" runat="server" CommandName="Edit" Text="修改" />
<asp:Button ID="del" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate>
</asp:DataList>
<cc1:WebPager ID="WebPager1" runat="server" PageSize="10" OnPageChanged="WebPager1_PageChanged" />
</asp:Panel>
<asp:Panel ID="Panel7" runat="server" Visible="false">
<h3>已分类商品</h3>
<asp:DataList ID="DataList3" runat="server" OnEditCommand="DataList3_EditCommand" OnDeleteCommand="DataList3_DeleteCommand" OnItemDataBound="DataList3_ItemDataBound">
<ItemTemplate><asp:Label ID="hiddenid" runat="server" Text='<%# Eval("YX_ID") %>' Visible="false" />
<%# Eval("YX_ProductName") %>（<%# productstat(Convert.ToInt32(Eval("YX_zt"))) %>）
<asp:DropDownList ID="DropDownList4" runat="server" />
<asp:Button ID="edit" runat="server" CommandName="Edit" Text="修改分类" /></ItemTemplate>
</asp:DataList>
</asp:Panel>
<asp:Panel ID="Panel8" runat="server" Visible="false">
<h3>未分类商品</h3>
<asp:DataList ID="DataList4" runat="server">
<ItemTemplate><%# Eval("YX_ProductName") %>（<%# productstat(Convert.ToInt32(Eval("YX_zt"))) %>）</ItemTemplate>
</asp:DataList>
</asp:Panel>
<cc1:WebPager ID="WebPager3" runat="server" PageSize="10" />
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<% skin(); %>
</body>
</html>
