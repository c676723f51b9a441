<%@ Control Language="C#" AutoEventWireup="true" Inherits="VipUser_Left_vip" %>
<div id="left_vip">
<h3>我是买家</h3>
<ul>
<li><a href="Default_vip.aspx">管理首页</a></li>
<li><a href="Yx_VipOder.aspx">我的订单</a></li>
<li><a href="yx_buygoods.aspx">发布求购</a></li>
<li><a href="yx_buyer.aspx">我的求购</a></li>
<li><a href="my_collect_list.aspx">我的收藏</a></li>
<li><a href="yx_cerditedit.aspx">信用评价</a></li>
<li><a href="law_list.aspx">投诉举报</a></li>
</ul>
<h3>我的帐户</h3>
<ul>
<li><a href="Yx_VipInfo.aspx">个人资料</a></li>
<li><a href="Yx_ProVipInfo.aspx">收货地址</a></li>
<li><a href="Yx_ModiPass.aspx">修改密码</a></li>
<li><a href="Yx_Messages.aspx">站内信息</a></li>
<li><a href="Yx_VipSend.aspx">给管理员留言</a></li>
<li><a href="YX_VipJF.aspx">积分兑换</a></li>
<li><a href="YX_Entrust.aspx">增值服务</a></li>
<li><a href="my_bankmng.aspx">银行帐户</a></li>
<li><a href="YX_alipay.aspx">支付设置</a></li>
</ul>
<h3>我是卖家</h3>
<asp:HyperLink ID="HyperLink1" runat="server" Target="_blank">我的店铺</asp:HyperLink>
<asp:Panel ID="mg" runat="server">
<ul>
<li><a href="YX_Sell.aspx">我要卖</a></li>
<li><a href="selling_commodity.aspx">出售中的商品</a></li>
<li><a href="violation_commodity.aspx">违规的商品</a></li>
<li><a id="sellLink15" href="leavingmsg_seller.aspx">买家留言</a></li>
<li><a id="sellLink14" href="leavingmsg_seller.aspx">店铺留言</a></li>
<li><a href="YX_ShopBasis.aspx">店铺设置</a></li>
<li><a href="YX_Consume.aspx">消费者保障</a></li>
</ul>
</asp:Panel>
</div>
