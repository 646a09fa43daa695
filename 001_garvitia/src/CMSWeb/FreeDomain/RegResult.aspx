<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.RegResult" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <asp:MultiView ID="theMultiView" runat="server">
        <asp:View ID="View1" runat="server">
            <p>域名 <%: DomainName %>.freesite.example 已经开通，转向 <%: DomainToUrl %>。</p>
        </asp:View>
        <asp:View ID="View2" runat="server">
            <p>域名 <%: DomainName %>.freesite.example 已经提交，转向 <%: DomainToUrl %>，等待管理员审核。</p>
        </asp:View>
    </asp:MultiView>
    <p><%= Modify %></p>
</asp:Content>
