<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.FreeDomain.FreeDomainCounts" %>
<p>域名：<asp:Label ID="LabFreeDomainName" runat="server" /> 总访问量：<asp:Label ID="LabDomainAccess" runat="server" /></p>
<asp:GridView ID="theGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="30" OnPageIndexChanging="theGridView_PageIndexChanging" OnRowDataBound="theGridView_RowDataBound">
    <Columns>
        <asp:BoundField DataField="CountDate" HeaderText="日期" />
        <asp:BoundField DataField="Counts" HeaderText="访问量" />
    </Columns>
</asp:GridView>
