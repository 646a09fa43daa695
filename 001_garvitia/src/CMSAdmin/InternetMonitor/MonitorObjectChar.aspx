<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.MonitorObjectChar" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorObjectSample.ascx" TagName="MonitorObjectSample" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorObjectStatChar.ascx" TagName="MonitorObjectStatChar" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <uc:MonitorObjectSample ID="theMonitorObjectSample" runat="server" />
    <uc:MonitorObjectStatChar ID="theMonitorObjectStatChar" runat="server" />
</asp:Content>
