<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.FreeDomain.Default" MasterPageFile="~/CMSAdmin/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderFreeDomain" runat="server">
    <script type="text/javascript">function p_del() { return confirm('确定要删除这个域名吗？'); }</script>
    <table><tr><th>序号</th><th>域名</th><th>状态</th><th>操作</th></tr><%= ListFreeDomain %></table>
</asp:Content>
