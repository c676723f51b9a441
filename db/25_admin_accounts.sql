-- 会员中心“站内信息”阅读页 VipUser/Yx_VipNews.aspx：GetAllTag("Yx_VipNews")（后台 admin/Messages/Yx_SendVip.aspx 发给会员的信息在此阅读）
USE YX
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Yx_VipNews', N'0', N'会员中心站内信息', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>站内信息 - {$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<h2>{$Hope_UserInfo_title$}</h2>
<div id="content">{$Hope_UserInfo_Content$}</div>
<div id="back">回复：{$Hope_UserHFContent$}</div>
<a href="{$Hope_SitUrl$}VipUser/Yx_Messages.aspx">返回</a>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 首页 Default.aspx 的在线客服栏：{$Hope_Service$} 列出后台 admin/QQ/ 管理的客服 QQ、MSN、贸易通帐号
UPDATE YX_CMSModel SET YX_CMSContent = REPLACE(YX_CMSContent, N'<div id="foot">', N'<div id="service">
<h2>在线客服</h2>
{$Hope_Service$}
</div>
<div id="foot">')
WHERE YX_CMSModelName = N'default' AND YX_CMSContent NOT LIKE N'%{$Hope_Service$}%'
GO
