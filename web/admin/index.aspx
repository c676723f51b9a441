<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_index" %>
<html>
<head><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" name="Flag" value="Login" />
<table align="center">
<tr><td colspan="2"><b>管理员登录</b></td></tr>
<tr><td>用户名：</td><td><input type="text" name="username" maxlength="15" /></td></tr>
<tr><td>密　码：</td><td><input type="password" name="password" /></td></tr>
<tr><td>验证码：</td><td><input type="text" name="code1" size="6" /> <img src="Image.aspx" alt="验证码" onclick="this.src='Image.aspx?'+Math.random()" /></td></tr>
<tr><td colspan="2" align="center"><input type="submit" value="登录" /></td></tr>
</table>
</form>
</body>
</html>
