<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.Counts" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<%@ Register Src="~/CMSAdmin/FreeDomain/FreeDomainCounts.ascx" TagName="FreeDomainCounts" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <uc:FreeDomainCounts ID="theFreeDomainCounts" runat="server" />
</asp:Content>
