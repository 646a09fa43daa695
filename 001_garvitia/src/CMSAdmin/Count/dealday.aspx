<%@ Page Language="C#" Inherits="_garvitia.admin.counts.dealday" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:Timer ID="TimerDay" runat="server" Interval="100" OnTick="TimerDay_Tick" />
    <%= ajaxrun %>
</asp:Content>
