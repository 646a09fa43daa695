<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.InternetMonitor.EmailSMS" MasterPageFile="~/CMSWeb/Public/Web.Master" Title="邮件和短信告警" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <h2>邮件和短信告警</h2>
    <p>监控对象出错、离线、恢复正常或符合自定义告警时，发送邮件到您设置的告警邮箱。</p>
</asp:Content>
