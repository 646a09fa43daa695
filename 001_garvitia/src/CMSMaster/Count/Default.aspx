<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.Count._default" MasterPageFile="~/CMSMaster/Count/Count.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <table>
        <tr><th>网站名称</th><th>开始统计日期</th><th>用户</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
</asp:Content>
