<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.InternetMonitor.Source" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <h2>网络监控源码</h2>
    <p>网络监控由网站和监控服务两部分组成：网站管理监控组、监控对象和告警，监控服务按监控组定时执行Ping、TCP端口和网页监控并发送告警。</p>
</asp:Content>
