<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_YX_Shop_YX_AdminTemp" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>商铺模板</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<p><a href="YX_AdminTemp.aspx?YX_FS=Add">添加模板</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="radio" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_ShopTemplateName" HeaderText="模板名称" />
<asp:TemplateColumn HeaderText="预览"><ItemTemplate><img src="../../<%# Eval("YX_ShopTempPic") %>" width="80" height="60" alt="" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_CssName" HeaderText="样式" />
<asp:TemplateColumn HeaderText="默认"><ItemTemplate><%# SelRank(Convert.ToInt32(Eval("YX_Default"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate>
<a href="YX_AdminTemp.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_ID") %>">修改</a>
<a href="YX_AdminTemp.aspx?YX_FS=SZ&YX_MID=<%# Eval("YX_ID") %>">设为默认</a>
<a href="YX_AdminTemp.aspx?YX_FS=Del&YX_MID=<%# Eval("YX_ID") %>" onclick="return confirm('确定删除？')">删除</a>
</ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button1" runat="server" Text="设为默认模板" OnClick="Button1_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
模板名称：<asp:TextBox ID="TextBox1" runat="server" /><br />
样式名称：<asp:TextBox ID="TextBox2" runat="server" /><br />
模板说明：<asp:TextBox ID="TextBox3" runat="server" /><br />
<asp:Label ID="Label3" runat="server" Visible="false">当前图片：</asp:Label><asp:TextBox ID="imgUrl" runat="server" Visible="false" />
<% if (imgUrl.Visible) { %><iframe src="YX_Upfile.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><% } %><br />
上传预览图：<asp:FileUpload ID="photo" runat="server" /><br />
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:Button ID="botton" runat="server" Text="保存" OnClick="botton_Click" />
</asp:Panel>
</form>
</body>
</html>
