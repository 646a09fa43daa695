<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Public.Log.Read" MasterPageFile="~/CMSMaster/Public/CMSMaster.Master" %>
<asp:Content ContentPlaceHolderID="PublicChild" runat="server">
    <p><%= Server.HtmlEncode(logFile) %></p>
    <pre><%= Server.HtmlEncode(logFileContext) %></pre>
</asp:Content>
