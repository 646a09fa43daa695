<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin._default" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <p>欢迎进入用户管理后台。</p>
</asp:Content>
