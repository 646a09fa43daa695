<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.ModifyFreeDomain" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<%@ Register Src="~/CMSWeb/FreeDomain/EditDomain.ascx" TagName="EditDomain" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <uc:EditDomain ID="theEditDomain" runat="server" />
</asp:Content>
