<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.Snapshot" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorResultSnapshot.ascx" TagName="MonitorResultSnapshot" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>监控结果快照</title></head>
<body>
    <form id="form1" runat="server">
        <uc:MonitorResultSnapshot ID="theMonitorResultSnapshot" runat="server" />
    </form>
</body>
</html>
