<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.FreeDomain.Counts" MasterPageFile="~/CMSAdmin/FreeDomain/FreeDomain.Master" %>
<%@ Register Src="~/CMSAdmin/FreeDomain/FreeDomainCounts.ascx" TagName="FreeDomainCounts" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderFreeDomain" runat="server">
    <uc:FreeDomainCounts ID="theFreeDomainCounts" runat="server" />
</asp:Content>
