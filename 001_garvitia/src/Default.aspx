<%@ Page Language="C#" Inherits="_garvitia._default" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <p>已注册免费域名 <%= TotalDomainCount[0] %> 个，总访问量 <%= TotalDomainCount[1] %> 次。</p>
    <ul>
        <li><a href="/CMSWeb/FreeDomain/default.aspx">免费二级域名</a></li>
        <li><a href="/CMSWeb/Count/default.aspx">免费网站统计</a></li>
        <li><a href="/CMSWeb/InternetMonitor/default.aspx">网络监控</a></li>
    </ul>
</asp:Content>
