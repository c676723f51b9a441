-- 店面浏览页面的模板（商品列表、分类、搜索、商品页、新闻、缺货登记、团购…）
-- 每行：YX_CMSModel 中当前模板方案（YX_Template_SelectedFlag=1）下名为 GetAllTag/GetMob 名称的页面模板。
USE YX
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Erro', N'0', N'错误页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>出错了-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>出错了</h2><p>你访问的页面不存在或已关闭。<a href="{$Hope_SitUrl$}Default.aspx">返回首页</a></p></div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'HelpCenter', N'0', N'帮助中心', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>帮助中心-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>帮助中心</h2>
{#Hope_Article*0,10,30,0,0,1,0#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'LiPin', N'0', N'礼品', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>礼品-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>礼品</h2>
{#Hope_ShowPro*8,20,1#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Map', N'0', N'网站地图', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>网站地图-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>网站地图</h2>
<ul>
<li><a href="{$Hope_SitUrl$}Default.aspx">首页</a></li>
<li><a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a></li>
<li><a href="{$Hope_SitUrl$}HotSell.aspx">热卖商品</a></li>
<li><a href="{$Hope_SitUrl$}ProClass_list.aspx">官方集市</a></li>
<li><a href="{$Hope_SitUrl$}SearchKey.aspx">商品搜索</a></li>
<li><a href="{$Hope_SitUrl$}HighlevelSearch.aspx">高级搜索</a></li>
<li><a href="{$Hope_SitUrl$}News.aspx">新闻</a></li>
<li><a href="{$Hope_SitUrl$}Help.aspx">帮助中心</a></li>
<li><a href="{$Hope_SitUrl$}votes.aspx">调查结果</a></li>
</ul></div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Messages', N'0', N'留言', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>留言-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>网站公告</h2>
{#Hope_Article*0,10,30,0,0,1,0#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'News', N'0', N'新闻', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新闻-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>新闻</h2>
{#Hope_Article*0,20,30,0,0,1,0#}
{#Hope_ShowPro*4,20,0#}
<form action="{$Hope_SitUrl$}Mailsubscribe.aspx" method="get">
邮件订阅：<input type="text" name="mai" value="">
<select name="falg"><option value="addmail">订阅</option><option value="delmail">退订</option></select>
<input type="submit" value="确定">
</form>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'VipRegOk', N'0', N'注册成功', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>注册成功-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><p>恭喜 {$Hope_SiteUser$}，注册成功！<a href="{$Hope_SitUrl$}Yx_VipLogin.aspx">会员登录</a></p></div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Productlist_1', N'0', N'商品列表', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>{$Hope_Type$}</h2>
<form action="{$Hope_SitUrl$}SearchKey.aspx" method="get">
关键字：<input type="text" name="keyword" value="">
<input type="submit" value="搜索">
</form>
{#Hope_PagePro_List*20,30,0,ClassID,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ProClass', N'0', N'商品分类', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>商品分类-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>商品分类</h2>
{#Hope_PagePro_List*20,30,0,ClassId,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ProClass2', N'0', N'商品分类2', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>商品分类-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>商品分类</h2>
{#Hope_PagePro_List*20,30,0,ClassId,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ProClass_list', N'0', N'官方集市', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>官方集市</h2>
{#Hope_PagePro_List*20,30,0,ClassID,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Hotsell', N'0', N'热卖商品', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>热卖商品</h2>
{#Hope_ShowPro*20,30,0#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'History_Pro', N'0', N'浏览历史', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>浏览过的商品-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>你浏览过的商品</h2>
{#Hope_HistoryPro*10,30#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'SearchPage', N'0', N'搜索页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>搜索-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>商品搜索</h2>
<form action="{$Hope_SitUrl$}SearchKey.aspx" method="get">
关键字：<input type="text" name="keyword" value="">
<input type="submit" value="搜索">
</form>
{#Hope_PagePro_List*20,30,0,ClassID,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'HighlevelSearch', N'0', N'高级搜索', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>高级搜索</h2>
<ul><li id="search_pro"><a href="{$Hope_SitUrl$}HighlevelSearch.aspx">搜索商品</a></li><li id="search_shop"><a href="{$Hope_SitUrl$}HighlevelSearch.aspx?searchtype=shop">搜索店铺</a></li></ul>
<div id="searchpro">
<form action="{$Hope_SitUrl$}HSearchResult.aspx" method="get">
关键字：<input type="text" name="keyword" value=""><br>
价格：<input type="text" name="BeginPrice" value=""> - <input type="text" name="EndPrice" value=""><br>
<select name="SaleType1"><option value="">全部</option><option value="1">一口价</option></select>
<select name="OrderStyle"><option value="0">最新发布</option><option value="6">价格从低到高</option><option value="7">价格从高到低</option><option value="8">人气</option></select>
<input type="submit" value="搜索商品">
</form>
</div>
<div id="searchshop">
<form action="{$Hope_SitUrl$}ViewProductClassInfo.aspx" method="get">
店铺名称：<input type="text" name="keyword" value="">
<input type="hidden" name="keywordtype" value="1">
<input type="hidden" name="address" value="">
<input type="submit" value="搜索店铺">
</form>
</div>
{$Hope_searchtype$}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'HSearchResult', N'0', N'高级搜索结果', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>搜索结果-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>搜索结果</h2>
{#Hope_PagePro_List*20,30,0,ClassID,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'shopChildPage', N'0', N'搜索结果页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>{$Hope_Context$}{$Hope_Brand$}</h2>
{#Hope_PagePro_List*20,30,0,type,0,list_title,list_text#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Product_Comp', N'0', N'商品对比', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>商品对比-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>商品对比</h2>
{#Hope_ProComp*30#}
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'ShowProduct', N'0', N'商品页', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$Hope_Context$}{$Hope_Brand$}{$Hope_Type$}{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<script type="text/javascript">
function showBuyType(a,b){document.getElementById(''buytype'').innerHTML=(b!=1?(b==3?''已售完'':''已结束''):a==3?''<a href="{$Hope_SitUrl$}Basket_cj.aspx?YX_ID={$Hope_Show_ProID$}">我要出价</a>'':a==2?''<a href="{$Hope_SitUrl$}TanGou.aspx?YX_MID={$Hope_Show_ProID$}">团购订购</a>'':''<a href="{$Hope_SitUrl$}Basket.aspx?YX_ID={$Hope_Show_ProID$}">立即购买</a> <form action="{$Hope_SitUrl$}ShoppingCart.aspx" method="get"><input type="hidden" name="Action" value="Add"><input type="hidden" name="YX_ID" value="{$Hope_Show_ProID$}"><input type="text" name="num" value="1" size="3"><input type="submit" value="加入购物车"></form>'');}
function showBuyType2(a,b){}
</script>
<link href="{$Hope_SitUrl$}{$Hope_proskin$}" type="text/css" rel="stylesheet">
<div id="main">
<div id="path"><a href="{$Hope_SitUrl$}Productlist.aspx?ClassID={$Hope_Show_ClassID$}">{$Hope_Show_ClassName$}</a>{$Hope_pals$}<a href="{$Hope_pal$}">{$Hope_palname$}</a></div>
<h1 id="proname">{$Hope_Show_ProName$}</h1>
<img src="{$Hope_SitUrl$}{$Hope_Show_ProSPic$}" width="200" height="200" alt="{$Hope_Show_ProName$}">
<div id="price">{$YX_Progmfs$}：<span class="font14">{$Hope_Show_ProPic$}</span> 元</div>
{$YX_xxqk$}
{$YX_Proyfdyf$}
{$strpinpai$}
<div>编码：{$Hope_Show_ProBianMa$} 单位：{$Hope_Show_ProDw$} 重量：{$Hope_Show_ProWht$} 库存：{$Hope_Show_Prokc$}</div>
<div>新旧程度：{$YX_bx$} 所在地区：{$YX_area$} 浏览次数：<span id="viewnum">{$YX_viewnum$}</span></div>
<div>剩余时间：{$yx_sysj$}</div>
<ul>{$yx_strxx$}{$yx_strsx$}</ul>
{$yx_tgsl$}
<div id="buytype"></div>
{$YX_strgmfspic$}{$Hope_gmf$}
<div><a href="{$Hope_SitUrl$}ShowProduct.aspx?YX_MID={$Hope_Show_ProID$}&Proname={$Hope_Show_ProName$}&Flag=1">收藏此商品</a> | <a href="{$Hope_SitUrl$}Pinglun.aspx?YX_MID={$Hope_Show_ProID$}&YX_ProName={$Hope_Show_ProName$}">商品评论</a> | 卖家：{$Hope_ShopUser$}</div>
{$Hope_yx_zffs$}
{$YX_struserinfo$}
<div id="procon">{$Hope_Show_Procon$}</div>
<div id="proxxcon">{$Hope_Show_ProXXcon$}</div>
<h3>出价/购买记录</h3>
{$Hope_xxjls$}
<h3>咨询与评论</h3>
<div id="votes" title="{$Hope_Voteid$}">{$Hope_Votes$}</div>
<input type="hidden" id="classid" value="{$Hope_classid$}">
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'YX_ProVotere', N'0', N'回复留言', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>回复留言</title>
</head>
<body>
<div id="main"><h2>回复留言</h2>
<p>{$Hope_SiteUser$}</p>
{$Hope_ShowWriteVote$}
</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'TuanGou', N'0', N'团购', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>团购-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>团购订购</h2>
<div><img src="{$Hope_SitUrl$}{$Hope_ProSimg$}" width="100" height="100" alt="{$Hope_ProName$}"></div>
<div>商品：<span id="proname">{$Hope_ProName$}</span> 编码：{$Hope_ProBMa$} 价格：<span id="proprice">{$Hope_ProPrice$}</span> 元</div>
<div>{$Hope_ProContent$}</div>
<form action="{$Hope_SitUrl$}TanGou.aspx?Flag=Save&YX_MID={$Hope_ProID$}" method="post">
<input type="hidden" name="ID" value="{$Hope_ProID$}">
<input type="hidden" name="info" value="{$Hope_ProName$}">
订购数量：<input type="text" name="buy_num" value=""><br>
期望价格：<input type="text" name="holp_price" value=""><br>
公司名称：<input type="text" name="com_name" value=""><br>
联系人：<input type="text" name="lianxiren" value=""><br>
电子邮件：<input type="text" name="mail" value=""><br>
电话：<input type="text" name="tel" value=""><br>
邮编：<input type="text" name="zip" value=""><br>
地址：<input type="text" name="address" value=""><br>
备注：<textarea name="beizhu" rows="4" cols="40"></textarea><br>
<input type="submit" name="tgsubmit" value="提交订购">
</form>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'QueHuo', N'0', N'缺货登记', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>缺货登记-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>缺货登记</h2>
<form action="{$Hope_SitUrl$}QuHuo.aspx?Flag=Save" method="post">
分类1：<input type="text" name="name1" value=""> 商品名称：<input type="text" name="prodname1" value=""><br>
分类2：<input type="text" name="name2" value=""> 商品名称：<input type="text" name="prodname2" value=""><br>
分类3：<input type="text" name="name3" value=""> 商品名称：<input type="text" name="prodname3" value=""><br>
分类4：<input type="text" name="name4" value=""> 商品名称：<input type="text" name="prodname4" value=""><br>
分类5：<input type="text" name="name5" value=""> 商品名称：<input type="text" name="prodname5" value=""><br>
姓名：<input type="text" name="uid" value=""><br>
电话：<input type="text" name="tel" value=""><br>
电子邮件：<input type="text" name="email" value=""><br>
<input type="submit" name="qhsubmit" value="提交登记">
</form>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'YX_ShowNews', N'0', N'新闻内容', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>{$News_title$}-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main">
<h1 id="newstitle">{$News_title$}</h1>
<div>发布时间：{$News_Addtime$} 阅读次数：<span id="readnums">{$News_ReadNums$}</span></div>
<div id="newscontent">{$News_Content$}</div>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO

INSERT INTO YX_CMSModel (YX_CMSModelName, YX_CMSType, YX_CMSSM, YX_CMSContent, YX_TemplateType, ChannelID)
SELECT N'Show_ModeNews', N'0', N'新闻分类', N'<html>
<head>
<meta http-equiv="Content-Type" content="text/html; charset=utf-8">
<title>新闻{$News_UrlName$}-{$Hope_Title$}</title>
<link href="{$Hope_SitUrl$}{$Hope_Skin$}style/main.css" type="text/css" rel="stylesheet">
</head>
<body>
<div id="top"><a href="{$Hope_SitUrl$}Default.aspx">{$Hope_Title$}</a> | <a href="{$Hope_SitUrl$}Productlist.aspx">商品列表</a> | <a href="{$Hope_SitUrl$}SearchKey.aspx">搜索</a></div>
<div id="main"><h2>新闻分类 <span id="classname">{$News_UrlName$}</span></h2>
</div>
<div id="foot">{$Hope_Title$}</div>
</body>
</html>', YX_ID, 0
FROM YX_Template WHERE YX_ID = (SELECT MIN(YX_ID) FROM YX_Template WHERE YX_Template_SelectedFlag = 1)
GO
