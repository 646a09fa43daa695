<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain.DayCount" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <table><tr><th>日期</th><th>访问量</th></tr><%= AllCount %></table>
</asp:Content>
