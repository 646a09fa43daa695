<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Public.User.Default" MasterPageFile="~/CMSMaster/Public/CMSMaster.Master" %>
<asp:Content ContentPlaceHolderID="PublicChild" runat="server">
    <asp:GridView ID="theGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="theGridView_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="UserID" HeaderText="用户ID" />
            <asp:BoundField DataField="UserName" HeaderText="用户名" />
            <asp:BoundField DataField="UserEmail" HeaderText="邮箱" />
            <asp:BoundField DataField="RegDate" HeaderText="注册时间" />
            <asp:BoundField DataField="UserStat" HeaderText="状态" />
        </Columns>
    </asp:GridView>
</asp:Content>
