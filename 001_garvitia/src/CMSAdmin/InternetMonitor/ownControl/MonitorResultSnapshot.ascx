<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorResultSnapshot" %>
<table>
    <tr><td>线路</td><td><asp:Label ID="LabServerLine" runat="server" /></td></tr>
    <tr><td>时间</td><td><asp:Label ID="LabcreatDate" runat="server" /></td></tr>
    <tr><td>是否成功</td><td><asp:Label ID="LabisSuccess" runat="server" /></td></tr>
    <tr><td>平均延时(ms)</td><td><asp:Label ID="LabAverageTimeout" runat="server" /></td></tr>
    <tr><td>最大延时(ms)</td><td><asp:Label ID="LabMaxtimeout" runat="server" /></td></tr>
    <tr><td>最小延时(ms)</td><td><asp:Label ID="LabMintimeout" runat="server" /></td></tr>
    <tr><td>监控次数</td><td><asp:Label ID="LabMonitorTimes" runat="server" /></td></tr>
    <tr><td>失败次数</td><td><asp:Label ID="LabErrorTimes" runat="server" /></td></tr>
    <tr><td>成功率</td><td><asp:Label ID="LabPer" runat="server" /></td></tr>
    <tr><td>结果</td><td><asp:Label ID="LabMessage" runat="server" /></td></tr>
</table>
<asp:MultiView ID="theMultiView" runat="server">
    <asp:View ID="ViewPing" runat="server">
        <p>IP：<asp:Label ID="LabIP" runat="server" /> 字节：<asp:Label ID="LabBuffer" runat="server" /> TTL：<asp:Label ID="LabTTL" runat="server" /></p>
    </asp:View>
    <asp:View ID="ViewSocket" runat="server">
        <p>IP：<asp:Label ID="LabSocketIP" runat="server" /></p>
    </asp:View>
    <asp:View ID="Viewweburl" runat="server" />
</asp:MultiView>
<p>每次结果：<br /><asp:TextBox ID="TextBoxEveryResult" runat="server" TextMode="MultiLine" Rows="6" Columns="60" ReadOnly="true" /></p>
