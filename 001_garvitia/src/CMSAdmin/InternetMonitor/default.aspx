<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor._default" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorGroupList.ascx" TagName="MonitorGroupList" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/NewAllMonitorAlert.ascx" TagName="NewAllMonitorAlert" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <uc:MonitorGroupList ID="theMonitorGroupList" runat="server" />
    <uc:NewAllMonitorAlert ID="theNewAllMonitorAlert" runat="server" />
</asp:Content>
