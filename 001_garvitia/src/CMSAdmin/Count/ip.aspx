<%@ Page Language="C#" Inherits="_garvitia.admin.counts.IP" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <p><asp:RadioButton ID="RadioButtonPV" runat="server" GroupName="PVUV" Text="按PV" Checked="true" AutoPostBack="true" OnCheckedChanged="RadioButtonPV_CheckedChanged" />
        <asp:RadioButton ID="RadioButtonUV" runat="server" GroupName="PVUV" Text="按UV" AutoPostBack="true" OnCheckedChanged="RadioButtonPV_CheckedChanged" /></p>
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <asp:HiddenField ID="HFDate" runat="server" />
    <table>
        <tr><th>IP</th><th><asp:Label ID="LabPVUP" runat="server" /></th><th>比例</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChar" runat="server" />
</asp:Content>
