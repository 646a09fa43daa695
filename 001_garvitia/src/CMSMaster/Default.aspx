<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Default" MasterPageFile="~/CMSMaster/Public/CMSMaster.Master" %>
<asp:Content ContentPlaceHolderID="PublicChild" runat="server">
    <p>欢迎进入超级管理后台。</p>
    <ul>
        <li><a href="/CMSMaster/Count/Default.aspx">网站统计</a></li>
        <li><a href="/CMSMaster/FreeDomain/default.aspx">免费域名</a></li>
        <li><a href="/CMSMaster/InternetMonitor/default.aspx">网络监控</a></li>
    </ul>
</asp:Content>
