<%@ Page Language="C#" AutoEventWireup="true" EnableEventValidation="false" Inherits="VipUser_YX_editsell_type" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Src="shopclass.ascx" TagName="shopclass" TagPrefix="uc1" %>
<%@ Register Src="YX_Proskin.ascx" TagName="Proskin" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>修改商品 - <%= SetUrl() %></title>
<script type="text/javascript" src="classload.js"></script>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:HiddenField ID="yx_id" runat="server" />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Panel ID="selectype" runat="server" Visible="false">
<h3>重新选择商品分类</h3>
<table><tr>
<td><%= ss() %></td>
<td><select id="DropDownList2" name="DropDownList2" size="14" style="width:180px" onchange="load(this.value,'Select1',2)"><option value=""></option></select></td>
<td><select id="Select1" name="Select1" size="14" style="width:180px" onchange="load(this.value,'Select2',3)"><option value=""></option></select></td>
<td><select id="Select2" name="Select2" size="14" style="width:180px"><option value=""></option></select></td>
</tr></table>
<asp:Button ID="nextID" runat="server" Text="下一步" OnClick="nextID_Click" />
</asp:Panel>
<asp:Label ID="Error" runat="server" ForeColor="Red" />
<asp:Panel ID="insertpro" runat="server" Visible="false">
<h3>修改商品信息 <asp:Image ID="Image1" runat="server" /></h3>
<p>商品分类：<asp:Label ID="classroot" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server">重新选择分类</asp:HyperLink></p>
<asp:HiddenField ID="yx_classid" runat="server" />
<asp:HiddenField ID="yx_gmfs" runat="server" />
<asp:HiddenField ID="hidpic" runat="server" />
<p>商品名称：<asp:TextBox ID="sTitle" runat="server" MaxLength="60" Columns="60" /></p>
<asp:Panel ID="sx" runat="server" Visible="false"><p>商品属性：<%= product_sx() %></p></asp:Panel>
<asp:Panel ID="pp" runat="server" Visible="false"><p>商品品牌：<%= product_pp() %></p></asp:Panel>
<p>商品图片：<asp:Image ID="Image2" runat="server" Width="60" Height="60" /> <asp:FileUpload ID="photo" runat="server" /></p>
<p>商品描述：<br /><asp:TextBox ID="content" runat="server" Visible="false" /><textarea name="content" rows="10" cols="80"><%= HttpUtility.HtmlEncode(content.Text) %></textarea></p>
<p>商品页风格：<uc1:Proskin ID="YX_proskin1" runat="server" /></p>
<p>商品数量：<asp:TextBox ID="dwNum" runat="server" /> 件（团购数量 <asp:Label ID="Label1" runat="server" />）</p>
<p>有效期：<asp:DropDownList ID="dwValidDuration" runat="server"><asp:ListItem Value="7">7天</asp:ListItem><asp:ListItem Value="14">14天</asp:ListItem></asp:DropDownList></p>
<p>所在地：<select name="prov"><option value="0">请选择省份</option></select> <select name="city"><option value="0">请选择城市</option></select></p>
<p>新旧程度：<asp:RadioButtonList ID="cNewType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">全新</asp:ListItem><asp:ListItem Value="2">二手</asp:ListItem><asp:ListItem Value="3">陈列品</asp:ListItem></asp:RadioButtonList></p>
<p>保修：<asp:RadioButtonList ID="cRepairType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem></asp:RadioButtonList>
发票：<asp:RadioButtonList ID="cInvoiceType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem></asp:RadioButtonList></p>
<p>店铺分类：<uc1:shopclass ID="Shopclass1" runat="server" /></p>
<p>上架：<asp:RadioButtonList ID="pro_sjsj" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">立即上架</asp:ListItem><asp:ListItem Value="1">放入仓库</asp:ListItem></asp:RadioButtonList></p>
<p>运费：<asp:RadioButtonList ID="cTransportType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">卖家承担运费</asp:ListItem><asp:ListItem Value="2">买家承担运费</asp:ListItem></asp:RadioButtonList>
<span id="cdcf">平邮 <asp:TextBox ID="dwNormalMailPrice" runat="server" Columns="5" /> 元 快递 <asp:TextBox ID="dwExpressMailPrice" runat="server" Columns="5" /> 元</span></p>
<asp:Panel ID="aprice" runat="server" Visible="false">
<p>一口价：<asp:TextBox ID="dwPrice_bin" runat="server" Columns="10" /> 元</p>
<asp:Panel ID="gmadmin" runat="server" Visible="false"><p>每人限购：<asp:TextBox ID="dwOpNum" runat="server" Columns="5" /> 件（0 为不限）</p></asp:Panel>
</asp:Panel>
<asp:Panel ID="Auction" runat="server" Visible="false">
<p>起拍价：<asp:TextBox ID="dwPrice_auc" runat="server" Columns="10" /> 元 加价幅度：<asp:TextBox ID="dwPriceToAdd" runat="server" Columns="10" /> 元</p>
</asp:Panel>
<p>付款方式：<asp:RadioButtonList ID="cSendType" runat="server" RepeatLayout="Flow"><asp:ListItem Value="1">款到发货（支持银行转帐、邮局汇款等）</asp:ListItem><asp:ListItem Value="2">货到付款（支持物流公司代收货款）</asp:ListItem><asp:ListItem Value="3">见商品详情描述</asp:ListItem></asp:RadioButtonList></p>
<asp:Button ID="Button1" runat="server" Text="保存修改" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<p>商品修改成功！<asp:HyperLink ID="HyperLink2" runat="server" Target="_blank">查看商品</asp:HyperLink> <a href="selling_commodity.aspx">出售中的商品</a></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
<% yh(); %>
</body>
</html>
