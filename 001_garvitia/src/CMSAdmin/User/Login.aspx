<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.login" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<%@ Register Src="~/CMSResource/SourceCode/User/UserLogin.ascx" TagName="UserLogin" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <uc:UserLogin ID="theUserLogin" runat="server" />
</asp:Content>
