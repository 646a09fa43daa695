<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.InternetMonitor.FreeDownload" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <h2>网络监控免费下载</h2>
    <p>监控服务可以安装在自己的服务器上，连接同一个数据库即可监控其它线路。</p>
</asp:Content>
