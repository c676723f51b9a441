<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.Vipuser_Vipuseryz" %>
<%@ Register Src="Top_vip.ascx" TagName="Top_vip" TagPrefix="uc1" %>
<%@ Register Src="Left_vip.ascx" TagName="Left_vip" TagPrefix="uc1" %>
<%@ Register Src="YX_Foot_vip.ascx" TagName="Foot_vip" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
<title>开店认证 - <%= SetUrl() %></title>
</head>
<body>
<uc1:Top_vip ID="top_vip1" runat="server" />
<uc1:Left_vip ID="left_vip2" runat="server" />
<form id="form1" runat="server" enctype="multipart/form-data">
<asp:Panel ID="Panel1" runat="server">
<h3>开店认证（实名认证）</h3>
<table>
<tr><td>真实姓名：</td><td><asp:TextBox ID="sName" runat="server" /></td></tr>
<tr><td>证件类型：</td><td><select name="cIdentitycardType"><option value="身份证">身份证</option><option value="护照">护照</option><option value="军官证">军官证</option></select></td></tr>
<tr><td>证件号码：</td><td><input name="sIdentityCardNum" type="text" /></td></tr>
<tr><td>联系电话：</td><td><input name="Telephone" type="text" /></td></tr>
<tr><td>联系地址：</td><td><input name="Address" type="text" size="50" /></td></tr>
<tr><td>证件照片：</td><td><asp:FileUpload ID="photo" runat="server" />（jpg、gif、bmp，300K 以内）</td></tr>
<tr><td></td><td><asp:Button ID="Button1" runat="server" Text="提交认证" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="Panel2" runat="server" Visible="false">
<p>认证资料已提交，请等待管理员审核。</p>
</asp:Panel>
</form>
<uc1:Foot_vip ID="Foot_vip1" runat="server" />
</body>
</html>
