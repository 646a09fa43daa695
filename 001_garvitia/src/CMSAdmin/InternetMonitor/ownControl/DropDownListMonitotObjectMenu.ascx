<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.DropDownListMonitotObjectMenu" %>
<asp:DropDownList ID="DDLMonitotObjectMenu" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListMonitotObjectMenu_SelectedIndexChanged">
    <asp:ListItem Value="" Text="监控对象菜单" />
    <asp:ListItem Value="edit" Text="修改监控对象" />
    <asp:ListItem Value="alert" Text="告警管理" />
    <asp:ListItem Value="active" Text="在线状态报表" />
    <asp:ListItem Value="timeout" Text="响应时间图表" />
    <asp:ListItem Value="record" Text="监控记录" />
    <asp:ListItem Value="send" Text="告警发送记录" />
</asp:DropDownList>
