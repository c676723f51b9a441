<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_Default" %>
<%@ Register Src="~/admin/YX_CheckLogin.ascx" TagName="YX_CheckLogin" TagPrefix="uc1" %>
<html>
<head id="Head1" runat="server">
<title></title>
<script type="text/javascript">
function over(td) { }
function out(td) { }
function collapse(id) { var e = document.getElementById(id); if (e) e.style.display = e.style.display == 'none' ? '' : 'none'; }
</script>
</head>
<body>
<uc1:YX_CheckLogin ID="chk1" runat="server" />
<form id="form1" runat="server">
<table width="139" cellpadding="0" cellspacing="0">
<tr><td onclick="collapse('g_10')"><b>系统管理</b></td></tr>
<tr><td id="g_10"><div>
<p><a href="YX_readme.aspx" target="mainFrame">后台首页</a></p>
<p><a href="YX_SystemMaster.aspx" target="mainFrame">管理员管理</a></p>
<p><a href="YX_AddMaster.aspx" target="mainFrame">添加管理员</a></p>
<p><a href="YX_Login_info.aspx" target="mainFrame">登录日志</a></p>
<p><a href="WebInfo/Announce.aspx" target="mainFrame">网站公告</a></p>
<p><a href="WebInfo/YX_UserAnnounce.aspx" target="mainFrame">留言管理</a></p>
<p><a href="WebInfo/YX_WebHelp.aspx" target="mainFrame">帮助信息</a></p>
<p><a href="WebInfo/YX_BackDatabase.aspx" target="mainFrame">数据库备份</a></p>
<p><a href="WebInfo/YX_FileInfo.aspx" target="mainFrame">空间占用</a></p>
<p><a href="ManageImage.aspx" target="mainFrame">图片管理</a></p>
<p><a href="YX_SystemHtml.aspx" target="mainFrame">生成静态首页</a></p>
<p><a href="channel/YX_AdminChannel.aspx" target="mainFrame">频道管理</a></p>
<p><a href="YX_SitModel/YX_Tempalte.aspx?Flag=Admin" target="mainFrame">模板方案</a></p>
<p><a href="YX_SitModel/YX_Module.aspx" target="mainFrame">模块管理</a></p>
<p><a href="YX_SitModel/YX_Amin_CMS.aspx?YX_FS=Admin" target="mainFrame">自定义标签</a></p>
<p><a href="YX_SitModel/YX_Admin_SitCMS.aspx" target="mainFrame">全局标签</a></p>
<p><a href="YX_SitModel/YX_RankStore.aspx" target="mainFrame">店铺等级</a></p>
<p><a href="YX_SitModel/YX_SecondArea.aspx" target="mainFrame">二级域名</a></p>
<p><a href="YX_SitModel/YX_SendMail.aspx" target="mainFrame">邮件群发</a></p>
<p><a href="YX_SitModel/YX_pals.aspx" target="mainFrame">会员标记</a></p>
<p><a href="YX_labe/yx_labeview.aspx" target="mainFrame">标签管理</a></p>
<p><a href="YX_labe/Yx_edit.aspx" target="mainFrame">修改标签</a></p>
</div></td></tr>
<tr><td onclick="collapse('g_11')"><b>商城管理</b></td></tr>
<tr><td id="g_11"><div>
<p><a href="YX_Product/add.aspx" target="mainFrame">商品分类</a></p>
<p><a href="YX_Product/AddProduct.aspx?YX_FS=Admin" target="mainFrame">商品列表</a></p>
<p><a href="Yx_Pinglun.aspx" target="mainFrame">商品评论</a></p>
<p><a href="YX_Shop/YX_AdminShop.aspx" target="mainFrame">店铺管理</a></p>
<p><a href="YX_Shop/YX_AdminClass.aspx" target="mainFrame">店铺类别</a></p>
<p><a href="YX_Shop/YX_AdminTemp.aspx" target="mainFrame">店铺模板</a></p>
<p><a href="YX_Shop/YX_Consume.aspx" target="mainFrame">消费记录</a></p>
<p><a href="YX_credit.aspx" target="mainFrame">信用等级</a></p>
<p><a href="YX_user/YX_UserCollection.aspx" target="mainFrame">会员收藏</a></p>
<p><a href="Link/tsmng.aspx" target="mainFrame">投诉举报</a></p>
<p><a href="Ad/YX_AdminAd.aspx" target="mainFrame">广告管理</a></p>
<p><a href="Ad/YX_CreateJS.aspx" target="mainFrame">生成广告JS</a></p>
<p><a href="Link/YX_Link.aspx" target="mainFrame">友情链接</a></p>
<p><a href="Link/Inves.aspx" target="mainFrame">投票调查</a></p>
<p><a href="Messages/Yx_ManageMessages.aspx" target="mainFrame">站内短信</a></p>
<p><a href="Messages/Yx_SendVip.aspx" target="mainFrame">发送短信</a></p>
<p><a href="QQ/Yx_QQ.aspx" target="mainFrame">在线客服</a></p>
<p><a href="QQ/YX_MSN.aspx" target="mainFrame">MSN客服</a></p>
<p><a href="QQ/YX_MYT.aspx" target="mainFrame">贸易通客服</a></p>
<p><a href="Matches/YX_OnlineHK.aspx" target="mainFrame">汇款信息</a></p>
</div></td></tr>
<tr><td onclick="collapse('g_9')"><b>统计报表</b></td></tr>
<tr><td id="g_9"><div>
<p><a href="Statistics/YX_ProOrder.aspx" target="mainFrame">订购排行</a></p>
<p><a href="Statistics/YX_ProSale.aspx" target="mainFrame">销售排行</a></p>
<p><a href="Statistics/YX_Proview.aspx" target="mainFrame">浏览排行</a></p>
</div></td></tr>
<%= MenList %>
</table>
</form>
</body>
</html>
