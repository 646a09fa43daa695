<%@ Page Language="C#" Inherits="_garvitia.admin.counts.day" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <table>
        <tr><th>日期</th><th>PV</th><th>UV</th><th>IP</th><th>老访客</th><th>平均访问时长</th><th>人均页数</th><th>搜索引擎</th><th>直接输入</th><th>其他网站</th><th>搜索引擎IP</th><th>直接输入IP</th><th>其他网站IP</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChart" runat="server" />
</asp:Content>
