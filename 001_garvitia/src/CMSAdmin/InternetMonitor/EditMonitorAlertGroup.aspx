<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.EditMonitorAlertGroup" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorObjectSample.ascx" TagName="MonitorObjectSample" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/AlertGroupDetail.ascx" TagName="AlertGroupDetail" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <uc:MonitorObjectSample ID="theMonitorObjectSample" runat="server" />
    <uc:AlertGroupDetail ID="theAlertGroupDetail" runat="server" />
</asp:Content>
