<%@ Page Language="C#" AutoEventWireup="true" Inherits="VipUser_yx_editbuy_type" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Proskin.ascx" TagName="Proskin" TagPrefix="uc1" %>
<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>修改求购 - <%= SetUrl() %></title>
<script type="text/javascript" src="classload.js"></script>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:HiddenField ID="yx_id" runat="server" />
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
<h3>修改求购信息</h3>
<p>商品分类：<asp:Label ID="classroot" runat="server" /> <asp:HyperLink ID="HyperLink1" runat="server">重新选择分类</asp:HyperLink></p>
<asp:HiddenField ID="yx_classid" runat="server" />
<p>求购商品：<asp:TextBox ID="sTitle" runat="server" MaxLength="60" Columns="60" /></p>
<asp:Panel ID="sx" runat="server" Visible="false"><p>商品属性：<%= product_sx() %></p></asp:Panel>
<asp:Panel ID="pp" runat="server" Visible="false"><p>商品品牌：<%= product_pp() %></p></asp:Panel>
<p>参考图片：<asp:Image ID="Image2" runat="server" Width="60" Height="60" /> <asp:FileUpload ID="photo" runat="server" /></p>
<p>求购说明：<br /><textarea id="content" runat="server" rows="10" cols="80"></textarea></p>
<p>页面风格：<uc1:Proskin ID="YX_proskin1" runat="server" /></p>
<p>求购数量：<asp:TextBox ID="dwNum" runat="server" /> 件</p>
<p>有效期：<asp:DropDownList ID="dwValidDuration" runat="server"><asp:ListItem Value="7">7天</asp:ListItem><asp:ListItem Value="14">14天</asp:ListItem></asp:DropDownList></p>
<p>所在地：<select name="prov"><option value="0">请选择省份</option></select> <select name="city"><option value="0">请选择城市</option></select></p>
<p>新旧要求：<asp:RadioButtonList ID="cNewType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">全新</asp:ListItem><asp:ListItem Value="2">二手</asp:ListItem><asp:ListItem Value="3">陈列品</asp:ListItem></asp:RadioButtonList></p>
<p>期望价格：<input type="text" id="dwPrice_bin" runat="server" size="10" /> 元</p>
<asp:Button ID="Button1" runat="server" Text="保存修改" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="panel3" runat="server" Visible="false">
<p>求购信息修改成功！<asp:HyperLink ID="HyperLink2" runat="server" Target="_blank">查看求购信息</asp:HyperLink> <a href="yx_buyer.aspx">我的求购</a></p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="foot_vip3" runat="server" />
</body>
</html>
