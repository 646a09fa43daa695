<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts.Area" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <p>国家：<asp:DropDownList ID="DropDownListCountry" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListCountry_SelectedIndexChanged">
            <asp:ListItem Text="所有" Value="所有" />
            <asp:ListItem Text="中国" Value="中国" />
        </asp:DropDownList>
        省份：<asp:DropDownList ID="DropDownListProvince" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListProvince_SelectedIndexChanged" /></p>
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <asp:HiddenField ID="HFDate" runat="server" />
    <table>
        <tr><th>地区</th><th>PV</th><th>PV比例</th><th>UV</th><th>UV比例</th><th>IP</th><th>IP比例</th><th>人均页数</th></tr>
        <asp:Label ID="LabHtml" runat="server" />
    </table>
    <asp:Label ID="LabChart" runat="server" />
</asp:Content>
