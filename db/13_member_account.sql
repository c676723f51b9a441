-- 会员中心（VipUser/）第一部分：注册、帐户、站内信息、收藏、积分的页面模板，以及会员中心的页头、页脚
USE YX
GO

-- 会员中心页头：YX_WebInfo.YX_Top 指向它（Top_vip.ascx 的 showviptop()），模板页以 {$Hope_VipTop$} 引用
INSERT INTO YX_ModCMS (YX_ModCMSName, YX_ModCMSSM, YX_ModCMSCode, YX_TemplateType, ChannelType)
SELECT N'{$Hope_VipTop$}', N'会员中心页头', N'<div id="vip_top">
<a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> 会员中心 |
<a href="{$Hope_SitUrl$}VipUser/Managevip_index.aspx">会员中心首页</a> |
<a href="{$Hope_SitUrl$}VipUser/Default_vip.aspx">管理首页</a> |
<a href="{$Hope_SitUrl$}Default.aspx?Flag=LoginOut">退出登录</a>
</div>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 会员中心页脚：YX_WebInfo.YX_Foot 指向它（YX_Foot_vip.ascx 的 showvipfoot()），模板页以 {$Hope_VipFoot$} 引用
INSERT INTO YX_ModCMS (YX_ModCMSName, YX_ModCMSSM, YX_ModCMSCode, YX_TemplateType, ChannelType)
SELECT N'{$Hope_VipFoot$}', N'会员中心页脚', N'<div id="vip_foot">{$Hope_Title$} 会员中心</div>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

UPDATE YX_WebInfo SET YX_Top = (SELECT MIN(YX_ID) FROM YX_ModCMS WHERE YX_ModCMSName = N'{$Hope_VipTop$}'),
    YX_Foot = (SELECT MIN(YX_ID) FROM YX_ModCMS WHERE YX_ModCMSName = N'{$Hope_VipFoot$}')
GO

-- 会员注册 VipUser/VipReg.aspx：GetAllTag("VipReg")；表单交给 VipReg.aspx?Action=Add（prov、city 为地区 YX_Area 编号，0 为未选）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'VipReg', N'0', N'会员注册', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<h1>会员注册</h1>
<form action="{$Hope_SitUrl$}VipUser/VipReg.aspx?Action=Add" method="post">
<table>
<tr><td>用户名：</td><td><input name="vipname" type="text"></td></tr>
<tr><td>密码：</td><td><input name="vippassword" type="password"></td></tr>
<tr><td>昵称：</td><td><input name="nickname" type="text"></td></tr>
<tr><td>密码提示问题：</td><td><input name="vippwdquestion" type="text"></td></tr>
<tr><td>提示问题答案：</td><td><input name="vippwdanswer" type="text"></td></tr>
<tr><td>电子邮件：</td><td><input name="vipemail" type="text"></td></tr>
<tr><td>QQ：</td><td><input name="vipqq" type="text" value="0"></td></tr>
<tr><td>所在地：</td><td><select name="prov"><option value="0">省份</option></select> <select name="city"><option value="0">城市</option></select></td></tr>
<tr><td></td><td><input type="submit" value="注册"></td></tr>
</table>
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 会员中心首页 VipUser/Managevip_index.aspx：GetMob("Managevip_index", TemplateID())
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Managevip_index', N'0', N'会员中心首页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>会员中心 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>会员中心</h1>
<ul>
<li><a href="{$Hope_SitUrl$}VipUser/Default_vip.aspx">管理首页</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_VipInfo.aspx">个人资料</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_ModiPass.aspx">修改密码</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_Messages.aspx">站内信息</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_VipSend.aspx">给管理员留言</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_VipCollection.aspx">我收藏的商品</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/my_collect_list.aspx">我的收藏夹</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/YX_VipJF.aspx">积分兑换</a></li>
<li><a href="{$Hope_SitUrl$}VipUser/Yx_VipOder.aspx">我的订单</a></li>
</ul>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 个人资料 VipUser/Yx_VipInfo.aspx：GetAllTag("Yx_VipInfo")；表单交给 Yx_VipInfo.aspx?Action=Update（电话分 dq 区号与 viptel 号码）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipInfo', N'0', N'个人资料', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>个人资料 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>个人资料</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_VipInfo.aspx?Action=Update" method="post">
<table>
<tr><td>真实姓名：</td><td><input name="viprealname" type="text" value="{$Hope_UserTName$}"></td></tr>
<tr><td>性别：</td><td>{$Hope_UserSex$}</td></tr>
<tr><td>生日：</td><td><input name="vipborn" type="text" value="{$Hope_UserBirthday$}"></td></tr>
<tr><td>电子邮件：</td><td><input name="vipemail" type="text" value="{$Hope_UserEmail$}"></td></tr>
<tr><td>个人主页：</td><td><input name="viphome" type="text" value="{$Hope_UserWebSit$}"></td></tr>
<tr><td>电话：</td><td><input name="dq" type="text" size="5" value="{$Hope_Userdq$}">-<input name="viptel" type="text" value="{$Hope_UserTel$}"></td></tr>
<tr><td>手机：</td><td><input name="vipmobile" type="text" value="{$Hope_UserMovePhoto$}"></td></tr>
<tr><td>QQ：</td><td><input name="vipqq" type="text" value="{$Hope_UserQQ$}"></td></tr>
<tr><td>MSN：</td><td><input name="vipmsn" type="text" value="{$Hope_UserMSN$}"></td></tr>
<tr><td>邮编：</td><td><input name="vippost" type="text" value="{$Hope_UserPost$}"></td></tr>
<tr><td>所在地：</td><td><select name="prov"><option value="{$prov$}">省份</option></select> <select name="city"><option value="{$city$}">城市</option></select></td></tr>
<tr><td>密码提示问题：</td><td><input name="vipquestion" type="text" value="{$Hope_UserQuestion$}"></td></tr>
<tr><td>提示问题答案：</td><td><input name="vipanswer" type="text" value="{$Hope_UserAnswer$}"></td></tr>
<tr><td></td><td><input type="submit" value="保存"></td></tr>
</table>
</form>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 修改密码 VipUser/Yx_ModiPass.aspx：GetAllTag("Yx_ModiPass")；表单交给 Yx_ModiPass.aspx?Action=Update
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_ModiPass', N'0', N'修改密码', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>修改密码 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>修改密码</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_ModiPass.aspx?Action=Update" method="post">
<table>
<tr><td>原密码：</td><td><input name="oldpassword" type="password"></td></tr>
<tr><td>新密码：</td><td><input name="newpassword" type="password"></td></tr>
<tr><td></td><td><input type="submit" value="修改"></td></tr>
</table>
</form>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 找回密码第一步 VipUser/Yx_FindPass.aspx：GetAllTag("Yx_FindPass")；表单交给 Yx_FindPass.aspx?Action=Select，答对后转到 FindPass2.aspx
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_FindPass', N'0', N'找回密码', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>找回密码 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<h1>找回密码</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_FindPass.aspx?Action=Select" method="post">
<table>
<tr><td>用户名：</td><td><input name="vipuser" type="text"></td></tr>
<tr><td>密码提示问题：</td><td><input name="question" type="text"></td></tr>
<tr><td>提示问题答案：</td><td><input name="Daan" type="text"></td></tr>
<tr><td></td><td><input type="submit" value="下一步"></td></tr>
</table>
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 找回密码第二步 VipUser/FindPass2.aspx：GetMob("Yx_FindPass2", TemplateID())；表单交给 FindPass2.aspx?Action=Ok
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_FindPass2', N'0', N'设置新密码', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>设置新密码 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<h1>设置新密码</h1>
<form action="{$Hope_SitUrl$}VipUser/FindPass2.aspx?Action=Ok" method="post">
<table>
<tr><td>新密码：</td><td><input name="pass1" type="password"></td></tr>
<tr><td></td><td><input type="submit" value="确定"></td></tr>
</table>
</form>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 站内信息 VipUser/Yx_Messages.aspx：GetAllTag("Yx_Messages")，{$Hope_MessagesBind$} 为信息列表（删除链接调用 isdel()）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_Messages', N'0', N'站内信息', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>站内信息 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<script type="text/javascript">function isdel() { return confirm(''确定删除吗？''); }</script>
<h1>站内信息</h1>
{$Hope_MessagesBind$}
<p><a href="{$Hope_SitUrl$}VipUser/Yx_VipSend.aspx">给管理员留言</a></p>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 给管理员留言 VipUser/Yx_VipSend.aspx：GetAllTag("Yx_VipSend")；表单交给 Yx_VipSend.aspx?Action=Send
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipSend', N'0', N'给管理员留言', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>给管理员留言 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>给管理员留言</h1>
<form action="{$Hope_SitUrl$}VipUser/Yx_VipSend.aspx?Action=Send" method="post">
<table>
<tr><td>标题：</td><td><input name="Yx_MTitle" type="text" size="50"></td></tr>
<tr><td>内容：</td><td><textarea name="Yx_MContent" rows="6" cols="50"></textarea></td></tr>
<tr><td></td><td><input type="submit" value="发送"></td></tr>
</table>
</form>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 我收藏的商品 VipUser/Yx_VipCollection.aspx：GetAllTag("Yx_VipCollection")，{$Hope_UserVipCollection$} 为收藏列表（删除交给 DelColl.aspx）
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipCollection', N'0', N'我收藏的商品', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>我收藏的商品 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>我收藏的商品</h1>
{$Hope_UserVipCollection$}
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 积分兑换 VipUser/YX_VipJF.aspx：GetAllTag("Yx_VipJF")，{$Hope_UserJF$} 积分，{$Hope_UserLP$} 我兑换的礼品，{$Hope_Lp$} 可兑换的礼品
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipJF', N'0', N'积分兑换', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>积分兑换 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>积分兑换</h1>
<p>我的积分：{$Hope_UserJF$}</p>
<h2>我兑换的礼品</h2>
{$Hope_UserLP$}
<h2>可兑换的礼品</h2>
{$Hope_Lp$}
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 帐户充值 VipUser/YX_Worth.aspx?orderid=&money=：GetAllTag("Worth")；{$Hope_Brand$} 为网银在线的提交按钮，表单交给 payonline/chinabank/Send.aspx
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Worth', N'0', N'帐户充值', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>帐户充值 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
{$Hope_VipTop$}
<h1>帐户充值</h1>
<form action="{$Hope_SitUrl$}payonline/chinabank/Send.aspx" method="post">
<input type="hidden" name="v_oid" value="{$Hope_Orderid$}">
<input type="hidden" name="v_amount" value="{$Hope_Money$}">
<table>
<tr><td>充值单号：</td><td>{$Hope_Orderid$}</td></tr>
<tr><td>充值金额：</td><td>{$Hope_Money$}元</td></tr>
<tr><td></td><td>{$Hope_Brand$}</td></tr>
</table>
</form>
{$Hope_VipFoot$}
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

