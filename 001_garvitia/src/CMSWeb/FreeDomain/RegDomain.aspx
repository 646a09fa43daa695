<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.RegDomain" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<%@ Register Src="~/CMSWeb/FreeDomain/EditDomain.ascx" TagName="EditDomain" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <uc:EditDomain ID="theEditDomain" runat="server" />
</asp:Content>
