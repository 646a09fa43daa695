<%@ Page Language="C#" Inherits="_garvitia.admin.counts.SE" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <table>
        <tr><th>搜索引擎</th><th>PV</th><th>PV比例</th><th>UV</th><th>UV比例</th><th>IP</th><th>IP比例</th><th>人均页数</th><th>平均访问时长</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChart" runat="server" />
</asp:Content>
