<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.NewAllMonitorAlert" %>
<h4>最新告警</h4>
<table>
    <%= EntityLogListString %>
</table>
