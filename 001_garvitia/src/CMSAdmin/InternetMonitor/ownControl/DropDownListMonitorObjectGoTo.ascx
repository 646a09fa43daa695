<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitorObjectGoTo" %>
<asp:DropDownList ID="DropDownListMonitorObject" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListMonitorObject_SelectedIndexChanged" />
