<%@ Page Language="C#" Inherits="_garvitia.admins.counts._default" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <p>网站：<asp:Label ID="LabSiteName" runat="server" /> 开始统计：<asp:Label ID="LabstartData" runat="server" /> 统计天数：<asp:Label ID="LabtotalDays" runat="server" /></p>
    <table>
        <tr><th></th><th>PV</th><th>UV</th><th>IP</th></tr>
        <tr><td>今天</td><td><asp:Label ID="LabPV" runat="server" /></td><td><asp:Label ID="LabUV" runat="server" /></td><td><asp:Label ID="LabIP" runat="server" /></td></tr>
        <tr><td>昨天此时</td><td><asp:Label ID="LabYCPV" runat="server" /></td><td><asp:Label ID="LabYCUV" runat="server" /></td><td><asp:Label ID="LabYCIP" runat="server" /></td></tr>
        <tr><td>昨天</td><td><asp:Label ID="LabYPV" runat="server" /></td><td><asp:Label ID="LabYUV" runat="server" /></td><td><asp:Label ID="LabYIP" runat="server" /></td></tr>
        <tr><td>预计今天</td><td><asp:Label ID="LabgjPV" runat="server" /></td><td><asp:Label ID="LabgjUV" runat="server" /></td><td><asp:Label ID="LabgjIP" runat="server" /></td></tr>
        <tr><td>本月</td><td><asp:Label ID="LabMonthPV" runat="server" /></td><td><asp:Label ID="LabMonthUV" runat="server" /></td><td><asp:Label ID="LabMonthIP" runat="server" /></td></tr>
        <tr><td>总计</td><td><asp:Label ID="LabtotalPV" runat="server" /></td><td><asp:Label ID="LabtotalUV" runat="server" /></td><td><asp:Label ID="LabtotalIP" runat="server" /></td></tr>
        <tr><td>平均每天</td><td><asp:Label ID="LabaveragePV" runat="server" /></td><td><asp:Label ID="LabaverageUV" runat="server" /></td><td><asp:Label ID="LabaverageIP" runat="server" /></td></tr>
        <tr><td>历史最高</td><td><asp:Label ID="LabmaxPV" runat="server" />(<asp:Label ID="LabmaxPVData" runat="server" />)</td><td><asp:Label ID="LabmaxUV" runat="server" />(<asp:Label ID="LabmaxUVData" runat="server" />)</td><td><asp:Label ID="LabmaxIP" runat="server" />(<asp:Label ID="LabmaxIPData" runat="server" />)</td></tr>
    </table>
    <p>今天老访客：<asp:Label ID="LabOldClient" runat="server" />(<asp:Label ID="LabOldClientPersend" runat="server" />%)
        人均访问页数：<asp:Label ID="LabDateaveragePV" runat="server" /> 平均访问时长：<asp:Label ID="LabaverageAccess" runat="server" /></p>
    <asp:Label ID="LabChar" runat="server" />
</asp:Content>
