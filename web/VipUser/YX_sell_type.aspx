<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_YX_sell_type" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Src="shopclass.ascx" TagName="shopclass" TagPrefix="uc1" %>
<%@ Register Src="YX_Proskin.ascx" TagName="Proskin" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>发布商品 - <%= SetUrl() %></title>
<script type="text/javascript" src="classload.js"></script>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Panel ID="selectype" runat="server" Visible="false">
<h3>第一步：选择商品分类</h3>
<asp:DropDownList ID="ddl" runat="server" />
<table><tr>
<td><%= ss() %></td>
<td><select id="DropDownList2" name="DropDownList2" size="14" style="width:180px" onchange="load(this.value,'Select1',2)"><option value=""></option></select></td>
<td><select id="Select1" name="Select1" size="14" style="width:180px" onchange="load(this.value,'Select2',3)"><option value=""></option></select></td>
<td><select id="Select2" name="Select2" size="14" style="width:180px"><option value=""></option></select></td>
</tr></table>
<asp:Label ID="Error" runat="server" ForeColor="Red" />
<asp:Button ID="nextID" runat="server" Text="下一步，填写商品信息" OnClick="nextID_Click" />
</asp:Panel>
<asp:Panel ID="insertpro" runat="server" Visible="false">
<h3>第二步：填写商品信息 <asp:Image ID="Image1" runat="server" /></h3>
<p>商品分类：<asp:Label ID="classroot" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server">重新选择分类</asp:HyperLink></p>
<asp:HiddenField ID="yx_classid" runat="server" />
<asp:HiddenField ID="yx_gmfs" runat="server" />
<p>商品名称：<input type="text" name="stitle" size="60" maxlength="60" /></p>
<asp:Panel ID="sx" runat="server" Visible="false"><p>商品属性：<%= product_sx() %></p></asp:Panel>
<asp:Panel ID="pp" runat="server" Visible="false"><p>商品品牌：<%= product_pp() %></p></asp:Panel>
<p>商品图片：<asp:FileUpload ID="photo" runat="server" /></p>
<p>商品描述：<br /><textarea name="content" rows="10" cols="80"></textarea></p>
<p>商品页风格：<uc1:Proskin ID="YX_proskin1" runat="server" /></p>
<p>商品数量：<asp:TextBox ID="dwNum" runat="server" Text="1" /> 件
<asp:CheckBox ID="CheckBox1" runat="server" Text="团购" /> 团购数量：<input type="text" name="num" value="" /></p>
<p>有效期：<select name="dwValidDuration"><option value="7">7天</option><option value="14" selected="selected">14天</option></select></p>
<p>所在地：<select name="prov"><option value="0">请选择省份</option></select> <select name="city"><option value="0">请选择城市</option></select></p>
<p>新旧程度：<input type="radio" name="cNewType" value="1" checked="checked" />全新 <input type="radio" name="cNewType" value="2" />二手 <input type="radio" name="cNewType" value="3" />陈列品</p>
<p>保修：<input type="radio" name="cRepairType" value="1" />有 <input type="radio" name="cRepairType" value="0" checked="checked" />无
发票：<input type="radio" name="cInvoiceType" value="1" />有 <input type="radio" name="cInvoiceType" value="0" checked="checked" />无</p>
<p>店铺分类：<uc1:shopclass ID="Shopclass1" runat="server" /></p>
<p>上架：<input type="radio" name="pro_sjsj" value="0" checked="checked" />立即上架 <input type="radio" name="pro_sjsj" value="1" />放入仓库</p>
<p>运费：<input type="radio" name="cTransportType" value="1" checked="checked" />卖家承担运费
<input type="radio" name="cTransportType" value="2" />买家承担运费：平邮 <input type="text" name="dwNormalMailPrice" value="0" size="5" /> 元
快递 <input type="text" name="dwExpressMailPrice" value="0" size="5" /> 元 EMS <input type="text" name="dwEMSMailPrice" value="0" size="5" /> 元</p>
<asp:Panel ID="aprice" runat="server" Visible="false">
<p>一口价：<input type="text" name="dwPrice_bin" size="10" /> 元 每人限购：<input type="text" name="dwOpNum" value="0" size="5" /> 件（0 为不限）</p>
</asp:Panel>
<asp:Panel ID="Auction" runat="server" Visible="false">
<p>起拍价：<input type="text" name="dwPrice_auc" size="10" /> 元 加价幅度：<input type="text" name="dwPriceToAdd" size="10" /> 元</p>
</asp:Panel>
<p>付款方式：<br /><%= Transactions() %></p>
<asp:Button ID="Button1" runat="server" Text="发布商品" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<p>商品发布成功！<asp:HyperLink ID="HyperLink2" runat="server" Target="_blank">查看商品</asp:HyperLink> <a href="YX_Sell.aspx">继续发布</a> <a href="selling_commodity.aspx">出售中的商品</a></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
