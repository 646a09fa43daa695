<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectSample" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitorGroupGoTo.ascx" TagName="DropDownListMonitorGroupGoTo" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitorObjectGoTo.ascx" TagName="DropDownListMonitorObjectGoTo" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitotObjectMenu.ascx" TagName="DropDownListMonitotObjectMenu" TagPrefix="uc" %>
<p>监控组：<uc:DropDownListMonitorGroupGoTo ID="theDropDownListMonitorGroupGoTo" runat="server" />
    <asp:HyperLink ID="HyperLinkMonitorGroup" runat="server" />
    <asp:Image ID="ImageMonirotGroupIsRun" runat="server" />
    <asp:Image ID="ImageMonirotGroupActiveType" runat="server" />
    <asp:Label ID="LabMonirotGroupUpdate" runat="server" /></p>
<p>监控对象：<uc:DropDownListMonitorObjectGoTo ID="theDropDownListMonitorObjectGoTo" runat="server" />
    <asp:HyperLink ID="HyperLinkMonitorObject" runat="server" />
    <asp:Label ID="LabMonitorObjectType" runat="server" />
    <asp:Image ID="ImageMonitorObjectIsRun" runat="server" />
    <asp:Image ID="ImageMonitorObjectIsDefault" runat="server" />
    <asp:Image ID="ImageMonitorObjectAlertStat" runat="server" />
    <uc:DropDownListMonitotObjectMenu ID="theDropDownListMonitotObjectMenu" runat="server" /></p>
<p>最后监控结果：<asp:Label ID="LabelMonitorLastRecord" runat="server" /></p>
