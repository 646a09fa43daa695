<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.FreeDomainDown" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <p>免费域名下载</p>
</asp:Content>
