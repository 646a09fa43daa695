<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.ShowSite" %>
<script type="text/javascript">
    function DelConfirm() { return confirm("删除后该网站的统计资料将全部清除，确定删除吗？"); }
</script>
<table>
    <tr><th>网站名称</th><th>开始统计日期</th><th>统计代码</th><th>查看统计</th><th>删除</th></tr>
    <asp:Label ID="LabHtml" runat="server" />
</table>
<p><asp:HyperLink ID="HyperLinkAdd" runat="server" NavigateUrl="~/CMSAdmin/Count/Add.aspx" Text="添加统计网站" /></p>
