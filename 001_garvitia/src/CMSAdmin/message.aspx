<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Message" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <p><asp:Label ID="LabMessage" runat="server" /></p>
    <asp:HyperLink ID="HyperLink" runat="server" Text="返回" />
</asp:Content>
