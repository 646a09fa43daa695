<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Public.Log._default" MasterPageFile="~/CMSMaster/Public/CMSMaster.Master" %>
<asp:Content ContentPlaceHolderID="PublicChild" runat="server">
    <%= fileList %>
</asp:Content>
