<%@ Page Language="C#" Inherits="_garvitia.admins.counts.last" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <asp:GridView ID="GridVC_wid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
        OnPageIndexChanging="GridVC_wid_PageIndexChanging" OnRowDataBound="GridVC_wid_RowDataBound">
        <Columns>
            <asp:BoundField DataField="pagein" HeaderText="访问时间" />
            <asp:BoundField DataField="ips" HeaderText="IP" />
            <asp:BoundField DataField="UrlFrom" HeaderText="来源" />
            <asp:BoundField DataField="UrlCur" HeaderText="受访页面" />
            <asp:BoundField DataField="ip" HeaderText="地区" />
        </Columns>
    </asp:GridView>
</asp:Content>
