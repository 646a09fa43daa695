<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Count.Add" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<%@ Register Src="~/CMSAdmin/ModifySite.ascx" TagName="ModifySite" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <uc:ModifySite ID="theModifySite" runat="server" />
</asp:Content>
