<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts._default" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<%@ Register Src="~/CMSAdmin/ShowSite.ascx" TagName="ShowSite" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <uc:ShowSite ID="ShowSite1" runat="server" />
</asp:Content>
