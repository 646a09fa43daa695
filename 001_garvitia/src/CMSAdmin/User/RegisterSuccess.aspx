<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.RegisterSuccess" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <p><%= HttpUtility.HtmlEncode(Request["m"]) %></p>
    <a href="/CMSAdmin/">进入管理后台</a>
</asp:Content>
