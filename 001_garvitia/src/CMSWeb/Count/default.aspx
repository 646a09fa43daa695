<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.Count._default" MasterPageFile="~/CMSWeb/Count/Count.Master" %>
<%@ Register Src="~/CMSWeb/Count/PublicNotes.ascx" TagName="PublicNotes" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <h1>免费网站统计</h1>
    <uc:PublicNotes ID="PublicNotes1" runat="server" />
    <p><a href="/CMSAdmin/User/Register.aspx">注册</a>后进入<a href="/CMSAdmin/Count/">网站统计</a>添加您的网站。</p>
</asp:Content>
