<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Ad_YX_AdminAd" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head runat="server"><title>广告管理</title></head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<p><a href="YX_AdminAd.aspx">广告列表</a> | <a href="YX_AdminAd.aspx?YX_FS=Add">添加图片/Flash/漂浮广告</a> | <a href="YX_AdminAd.aspx?YX_FS=Slide">添加幻灯片广告</a> | <a href="YX_AdminAd.aspx?YX_FS=dob">添加对联广告</a> | <a href="YX_CreateJS.aspx">生成广告JS</a></p>
<asp:Panel ID="Panel1" runat="server">
<p><a href="YX_AdminAd.aspx?YX_Flag=1">图片广告</a> | <a href="YX_AdminAd.aspx?YX_Flag=2">Flash广告</a> | <a href="YX_AdminAd.aspx?YX_Flag=3">幻灯片广告</a> | <a href="YX_AdminAd.aspx?YX_Flag=4">对联广告</a> | <a href="YX_AdminAd.aspx?YX_Flag=5">漂浮广告</a></p>
<asp:DataGrid ID="dg1" runat="server" AutoGenerateColumns="false" OnItemDataBound="dg1_ItemDataBound">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><input type="checkbox" name="YX_CH" value="<%# Eval("YX_ID") %>" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="YX_ID" HeaderText="编号" />
<asp:BoundColumn DataField="YX_AdName" HeaderText="广告名称" />
<asp:TemplateColumn HeaderText="类型"><ItemTemplate><%# RetAdName(Convert.ToInt32(Eval("YX_AdType"))) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="调用代码"><ItemTemplate>&lt;script src="Include/Ad/<%# Eval("YX_AdName") %>.JS"&gt;&lt;/script&gt;</ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href="YX_AdminAd.aspx?YX_FS=Edit&YX_MID=<%# Eval("YX_ID") %>">修改</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Label ID="Label1" runat="server" /> <asp:Label ID="Label2" runat="server" />
<asp:HyperLink ID="start" runat="server">首页</asp:HyperLink>
<asp:HyperLink ID="prev" runat="server">上一页</asp:HyperLink>
<asp:HyperLink ID="next" runat="server">下一页</asp:HyperLink>
<asp:HyperLink ID="max" runat="server">尾页</asp:HyperLink>
<asp:DropDownList ID="iPage" runat="server" AutoPostBack="true" OnSelectedIndexChanged="sic" />
<asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="Button2_Click" />
</asp:Panel>
<asp:Panel ID="Panel2" runat="server">
类型：<asp:RadioButton ID="RadioButton4" runat="server" GroupName="AddType" Text="图片广告" />
<asp:RadioButton ID="RadioButton5" runat="server" GroupName="AddType" Text="Flash广告" />
<asp:RadioButton ID="RadioButton7" runat="server" GroupName="AddType" Text="漂浮广告" /><br />
名称：<asp:TextBox ID="TextBox2" runat="server" /><br />
链接：<asp:TextBox ID="TextBox5" runat="server" /><br />
图片：<input type="hidden" id="T1" runat="server" /><iframe src="YX_UpFile2.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
宽度：<asp:TextBox ID="TextBox9" runat="server" /> 高度：<asp:TextBox ID="TextBox10" runat="server" /><br />
说明：<asp:TextBox ID="TextBox12" runat="server" /><br />
备注：<asp:TextBox ID="TextBox11" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click1" />
</asp:Panel>
<asp:Panel ID="Panel3" runat="server">
类型：<asp:RadioButton ID="RadioButton1" runat="server" GroupName="EditType" Text="图片广告" />
<asp:RadioButton ID="RadioButton2" runat="server" GroupName="EditType" Text="Flash广告" />
<asp:RadioButton ID="RadioButton6" runat="server" GroupName="EditType" Text="漂浮广告" /><br />
名称：<asp:TextBox ID="TextBox1" runat="server" /><br />
链接：<asp:TextBox ID="TextBox4" runat="server" /><br />
图片：<input type="text" id="imgUrl" runat="server" /><iframe src="YX_Upfile.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
宽度：<asp:TextBox ID="TextBox6" runat="server" /> 高度：<asp:TextBox ID="TextBox8" runat="server" /><br />
说明：<asp:TextBox ID="TextBox3" runat="server" /><br />
备注：<asp:TextBox ID="TextBox7" runat="server" /><br />
<asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click1" />
</asp:Panel>
<asp:Panel ID="Panel4" runat="server">
<asp:RadioButton ID="RadioButton12" runat="server" Text="幻灯片广告" /><br />
名称：<asp:TextBox ID="TextBox13" runat="server" /><br />
链接：<asp:TextBox ID="TextBox14" runat="server" /><br />
图片：<asp:TextBox ID="imgUrlx" runat="server" /><iframe src="YX_Upfile3.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
宽度：<asp:TextBox ID="TextBox15" runat="server" /> 高度：<asp:TextBox ID="TextBox16" runat="server" /><br />
说明：<asp:TextBox ID="TextBox17" runat="server" /><br />
备注：<asp:TextBox ID="TextBox18" runat="server" /><br />
<asp:Button ID="Button6" runat="server" Text="添加" OnClick="Button6_Click" />
</asp:Panel>
<asp:Panel ID="Panel5" runat="server">
<asp:RadioButton ID="RadioButton16" runat="server" Text="幻灯片广告" /><br />
名称：<asp:TextBox ID="TextBox19" runat="server" /><br />
链接：<asp:TextBox ID="TextBox20" runat="server" /><br />
图片：<asp:TextBox ID="imgUrlx2" runat="server" /><iframe src="YX_Upfile4.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
宽度：<asp:TextBox ID="TextBox21" runat="server" /> 高度：<asp:TextBox ID="TextBox22" runat="server" /><br />
说明：<asp:TextBox ID="TextBox23" runat="server" /><br />
备注：<asp:TextBox ID="TextBox24" runat="server" /><br />
<asp:Button ID="Button8" runat="server" Text="修改" OnClick="Button8_Click" />
</asp:Panel>
<asp:Panel ID="Panel6" runat="server">
<asp:RadioButton ID="RadioButton9" runat="server" Text="对联广告" /><br />
名称：<asp:TextBox ID="TextBox25" runat="server" /><br />
图片：<asp:TextBox ID="TextBox26" runat="server" /><iframe src="YX_Upfile5.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
链接：<asp:TextBox ID="TextBox27" runat="server" /><br />
宽度：<asp:TextBox ID="TextBox28" runat="server" /> 高度：<asp:TextBox ID="TextBox29" runat="server" /><br />
说明：<asp:TextBox ID="TextBox30" runat="server" /><br />
备注：<asp:TextBox ID="TextBox31" runat="server" /><br />
<asp:Button ID="Button10" runat="server" Text="添加" OnClick="Button10_Click" />
</asp:Panel>
<asp:Panel ID="Panel7" runat="server">
<asp:RadioButton ID="RadioButton3" runat="server" Text="对联广告" /><br />
名称：<asp:TextBox ID="TextBox32" runat="server" /><br />
图片：<asp:TextBox ID="TextBox33" runat="server" /><iframe src="YX_UpFile6.aspx" width="400" height="30" frameborder="0" scrolling="no"></iframe><br />
链接：<asp:TextBox ID="TextBox34" runat="server" /><br />
宽度：<asp:TextBox ID="TextBox35" runat="server" /> 高度：<asp:TextBox ID="TextBox36" runat="server" /><br />
说明：<asp:TextBox ID="TextBox37" runat="server" /><br />
备注：<asp:TextBox ID="TextBox38" runat="server" /><br />
<asp:Button ID="Button12" runat="server" Text="修改" OnClick="Button12_Click" />
</asp:Panel>
</form>
</body>
</html>
