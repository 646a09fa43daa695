<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitorGroupGoTo" %>
<asp:DropDownList ID="DropDownListMonitorGroup" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListMonitorGroup_SelectedIndexChanged" />
