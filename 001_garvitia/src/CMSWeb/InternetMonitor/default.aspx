<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.InternetMonitor._default" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <h2>网络监控</h2>
    <p>免费监控您的服务器和网站：Ping、TCP端口和网页是否正常访问，出错、离线和恢复时发邮件告警，并提供在线状态、响应时间报表。</p>
    <p><a href="/CMSAdmin/InternetMonitor/OneAddWebUrl.aspx">一步添加网站监控</a>
        <a href="/CMSWeb/InternetMonitor/Source.aspx">源码</a>
        <a href="/CMSWeb/InternetMonitor/FreeDownload.aspx">免费下载</a>
        <a href="/CMSWeb/InternetMonitor/EmailSMS.aspx">邮件和短信告警</a></p>
</asp:Content>
