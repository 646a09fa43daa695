<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts.Client" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <p>客户端：<asp:DropDownList ID="DropDownListClient" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListClient_SelectedIndexChanged">
        <asp:ListItem Text="浏览器" Value="browser" />
        <asp:ListItem Text="浏览器版本" Value="brver" />
        <asp:ListItem Text="语言" Value="lang" />
        <asp:ListItem Text="操作系统" Value="os" />
        <asp:ListItem Text="屏幕分辨率" Value="screen" />
    </asp:DropDownList></p>
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <asp:HiddenField ID="HFDate" runat="server" />
    <table>
        <tr><th><asp:Label ID="LabType" runat="server" /></th><th>PV</th><th>PV比例</th><th>UV</th><th>UV比例</th><th>IP</th><th>IP比例</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChart" runat="server" />
</asp:Content>
