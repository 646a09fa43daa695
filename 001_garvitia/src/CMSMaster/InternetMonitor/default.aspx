<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.InternetMonitor._default" MasterPageFile="~/CMSMaster/InternetMonitor/InternetMonitorMaster.Master" %>
<asp:Content ContentPlaceHolderID="PublicChild" runat="server">
    <table>
        <tr><th>序号</th><th>监控组</th><th>类型</th><th>运行</th><th>激活</th><th>建立时间</th><th>用户</th></tr>
        <%= MonitorGroupListString %>
    </table>
    <p>监控对象总数：<asp:Label ID="LabeMonitorObjectCount" runat="server" /></p>
</asp:Content>
