<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.DomainInfo" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <h2><%: DomainTitle %></h2>
    <p>域名：<a href="http://<%: DomainName %>.freesite.example"><%: DomainName %>.freesite.example</a></p>
    <p>类别：<%: SiteTypeName %></p>
    <p>访问量：<%: DomainAccess %></p>
    <p>简介：<%: DomainNotes %></p>
</asp:Content>
