<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.Count.download" MasterPageFile="~/CMSWeb/Count/Count.Master" %>
<%@ Register Src="~/CMSWeb/Count/PublicNotes.ascx" TagName="PublicNotes" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <h1>网站统计下载</h1>
    <uc:PublicNotes ID="PublicNotes1" runat="server" />
</asp:Content>
