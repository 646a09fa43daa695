<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.LawlessKeywordList" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <asp:GridView ID="theGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="30" OnPageIndexChanging="theGridView_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="LawlessKeyWordName" HeaderText="黑名单" />
            <asp:BoundField DataField="LawlessKeyWordType" HeaderText="类型（1 域名前缀，2 转发地址）" />
        </Columns>
    </asp:GridView>
</asp:Content>
