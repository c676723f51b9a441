-- 后台 链接/调查/投诉、频道与文章、网站信息（admin/Link, admin/channel, admin/WebInfo）用到的模板
USE YX
GO

-- 帮助中心 Help.aspx：GetAllTag("HelpCenter")。公告与帮助文章（YX_WebHelp）由标签 {#Hope_WebHelp*类型,条数#} 列出：
-- 类型 2 公告（后台 WebInfo/Announce.aspx），1 帮助（后台 WebInfo/YX_WebHelp.aspx）。
-- 模板已由别的文件放入时不再放入，只在其中没有这两个标签时把它们加在 </body> 前。
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'HelpCenter', N'0', N'帮助中心', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>帮助中心-{$Hope_Title$}</title>
</head>
<body>
<h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1>
<h2>帮助中心</h2>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
AND NOT EXISTS (SELECT 1 FROM YX_CMSModel WHERE YX_CMSModelName = N'HelpCenter')
GO

UPDATE YX_CMSModel SET YX_CMSContent = REPLACE(CAST(YX_CMSContent AS nvarchar(max)), N'</body>', N'<div id="announce"><h2>网站公告</h2>
{#Hope_WebHelp*2,10#}
</div>
<div id="help"><h2>帮助信息</h2>
{#Hope_WebHelp*1,50#}
</div>
</body>')
WHERE YX_CMSModelName = N'HelpCenter' AND CAST(YX_CMSContent AS nvarchar(max)) NOT LIKE N'%Hope_WebHelp%'
GO

-- 一个文章频道（后台菜单由 GetMentList 按所选模板方案列出）：静态文章页写在 Html/，YX_ChannelDir 是频道目录名
INSERT INTO YX_Channel (YX_ChannelName, YX_ChannelDir, YX_ChannelMode, YX_ChannelType, YX_ChannelOpen, YX_TemplateType)
SELECT N'新闻中心', N'News', 1, 1, 1, YX_ID
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 该频道的文章静态页模板 ArticleContent（频道模板）：YX_EditNews 与 YX_GetNewsHtml 替换的标签
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ArticleContent', N'1', N'文章页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$News_title$}</title>
</head>
<body>
<h1>{$News_title$}</h1>
<p>栏目：{$News_newtitle$} 时间：{$News_Addtime$} 阅读：{$News_ReadNums$}</p>
<div>{$News_Content$}</div>
<p>{$Show_PrvTitle$}</p>
<p>{$Show_NextTitle$}</p>
</body>
</html>', c.YX_TemplateType, c.YX_ID
FROM YX_Channel c WHERE c.YX_ChannelDir = N'News'
GO
