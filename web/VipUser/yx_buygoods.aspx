<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_buygoods" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Proskin.ascx" TagName="Proskin" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>发布求购 - <%= SetUrl() %></title>
<script type="text/javascript" src="classload.js"></script>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="selectype" runat="server" Visible="false">
<h3>第一步：选择求购商品的分类</h3>
<asp:DropDownList ID="ddl" runat="server" />
<table><tr>
<td><%= ss() %></td>
<td><select id="DropDownList2" name="DropDownList2" size="14" style="width:180px" onchange="load(this.value,'Select1',2)"><option value=""></option></select></td>
<td><select id="Select1" name="Select1" size="14" style="width:180px" onchange="load(this.value,'Select2',3)"><option value=""></option></select></td>
<td><select id="Select2" name="Select2" size="14" style="width:180px"><option value=""></option></select></td>
</tr></table>
<asp:Label ID="Error" runat="server" ForeColor="Red" />
<asp:Button ID="nextID" runat="server" Text="下一步，填写求购信息" OnClick="nextID_Click" />
</asp:Panel>
<asp:Panel ID="insertpro" runat="server" Visible="false">
<h3>第二步：填写求购信息</h3>
<p>商品分类：<asp:Label ID="classroot" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server">重新选择分类</asp:HyperLink></p>
<asp:HiddenField ID="yx_classid" runat="server" />
<p>求购商品：<input type="text" name="stitle" size="60" maxlength="60" /></p>
<asp:Panel ID="sx" runat="server" Visible="false"><p>商品属性：<%= product_sx() %></p></asp:Panel>
<asp:Panel ID="pp" runat="server" Visible="false"><p>商品品牌：<%= product_pp() %></p></asp:Panel>
<p>参考图片：<asp:FileUpload ID="photo" runat="server" /></p>
<p>求购说明：<br /><textarea name="content" rows="10" cols="80"></textarea></p>
<p>页面风格：<uc1:Proskin ID="YX_proskin1" runat="server" /></p>
<p>求购数量：<asp:TextBox ID="dwNum" runat="server" Text="1" /> 件</p>
<p>有效期：<select name="dwValidDuration"><option value="7">7天</option><option value="14" selected="selected">14天</option></select></p>
<p>所在地：<select name="prov"><option value="0">请选择省份</option></select> <select name="city"><option value="0">请选择城市</option></select></p>
<p>新旧要求：<input type="radio" name="cNewType" value="1" checked="checked" />全新 <input type="radio" name="cNewType" value="2" />二手 <input type="radio" name="cNewType" value="3" />陈列品</p>
<p>期望价格：<input type="text" name="dwPrice_bin" size="10" /> 元</p>
<asp:Button ID="Button1" runat="server" Text="发布求购" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<p>求购信息发布成功！<asp:HyperLink ID="HyperLink2" runat="server" Target="_blank">查看求购信息</asp:HyperLink> <a href="yx_buyer.aspx">我的求购</a></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip" runat="server" />
</body>
</html>
