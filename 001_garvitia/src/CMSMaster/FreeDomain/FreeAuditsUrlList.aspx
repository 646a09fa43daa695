<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.FreeAuditsUrlList" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <asp:GridView ID="theGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="30" OnPageIndexChanging="theGridView_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="FreeAuditsUrlName" HeaderText="免审核网址" />
            <asp:BoundField DataField="UrlType" HeaderText="匹配方式（1 开头，2 结尾）" />
            <asp:BoundField DataField="UrlNotes" HeaderText="说明" />
        </Columns>
    </asp:GridView>
</asp:Content>
