-- 模板方案与页面模板（模板引擎 DrabeTra_CMS / ArticleCMS 读取）
-- YX_Template：模板方案，YX_Template_SelectedFlag=1 为当前方案，YX_Template_Dir 为皮肤目录 Skin/<目录>/
-- YX_CMSModel：页面模板，按 YX_CMSModelName（GetAllTag 的名称）与 YX_TemplateType（方案 YX_ID）取 YX_CMSContent
-- 各页面的议题在本文件后追加自己页面的模板。
USE YX
GO

-- 当前模板方案（02_seed.sql 已放入 YX_ID=1 时不再重复）
INSERT INTO YX_Template (YX_Template_Name, YX_Template_Dir, YX_Template_Desc, YX_Template_SelectedFlag)
SELECT N'默认模板', N'default', N'默认模板', 1
WHERE NOT EXISTS (SELECT 1 FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

-- 首页 Default.aspx：GetAllTag("default")
INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'default', N'0', N'首页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top">
<h1><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a></h1>
<a href="{$Hope_SitUrl$}Yx_VipLogin.aspx">会员登录</a> | <a href="{$Hope_SitUrl$}Default.aspx?Flag=LoginOut">退出登录</a>
</div>
<div id="products">
<h2>最新商品</h2>
{#Hope_ShowPro*8,20,0#}
</div>
<div id="articles">
<h2>最新文章</h2>
{#Hope_Article*0,5,20,0,0,1,0#}
</div>
<div id="inves">
<h2>网站调查</h2>
<form action="{$Hope_SitUrl$}Default.aspx" method="get">
{$Hope_Inves$}
<input type="submit" value="投票">
</form>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
