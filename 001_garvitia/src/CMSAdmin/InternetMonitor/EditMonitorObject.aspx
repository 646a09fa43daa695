<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.EditMonitorObject" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorGroupDetail.ascx" TagName="MonitorGroupDetail" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/MonitorObjectModify.ascx" TagName="MonitorObjectModify" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <uc:MonitorGroupDetail ID="theMonitorGroupDetail" runat="server" />
    <uc:MonitorObjectModify ID="theMonitorObjectModify" runat="server" />
</asp:Content>
