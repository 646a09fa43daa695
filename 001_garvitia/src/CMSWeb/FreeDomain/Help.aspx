<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.Help" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<%@ Register Src="~/CMSWeb/FreeDomain/diff.ascx" TagName="diff" TagPrefix="uc" %>
<%@ Register Src="~/CMSWeb/FreeDomain/service.ascx" TagName="service" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <uc:diff ID="diff1" runat="server" />
    <uc:service ID="service1" runat="server" />
</asp:Content>
