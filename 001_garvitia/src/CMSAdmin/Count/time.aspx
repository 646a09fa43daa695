<%@ Page Language="C#" Inherits="_garvitia.admins.counts.time" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <table>
        <tr><th>时段</th><th>PV</th><th>UV</th><th>IP</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChar" runat="server" />
</asp:Content>
