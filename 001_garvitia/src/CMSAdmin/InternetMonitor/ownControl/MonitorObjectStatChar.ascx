<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectStatChar" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<p><uc:SelectDate ID="theSelectDate" runat="server" />
    线路：<asp:DropDownList ID="DropDownListServerLine" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListServerLine_SelectedIndexChanged" />
    <a href="<%= url %>">在线状态</a> <a href="<%= url %>&CharType=timeout">响应时间</a> <a href="<%= url %>&CharType=record">监控记录</a> <a href="<%= url %>&CharType=send">告警发送</a></p>
<asp:HiddenField ID="HFDate" runat="server" />
<asp:MultiView ID="theMultiView" runat="server">
    <asp:View ID="Viewactive" runat="server">
        <asp:Label ID="LabStatChar" runat="server" />
        <p>S 成功 E 出错 P 暂停 N 无数据。有数据<%= TotalOnLineReportMinute %>分钟，成功<%= TotalSuccessReportMinute %>分钟，出错<%= TotalErrorReportMinute %>分钟，成功率<%= SuccessPer %>%</p>
    </asp:View>
    <asp:View ID="ViewTimeout" runat="server">
        <asp:Label ID="LabChart" runat="server" />
    </asp:View>
    <asp:View ID="ViewRecord" runat="server">
        <p>结果类型：<asp:DropDownList ID="DropDownListEntityResultType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListEntityResultType_SelectedIndexChanged">
                <asp:ListItem Value="0" Text="全部" />
                <asp:ListItem Value="1" Text="监控结果" />
                <asp:ListItem Value="2" Text="暂停和恢复" />
            </asp:DropDownList></p>
        <table>
            <tr><th>时间</th><th>类型</th><th>是否成功</th><th>平均延时(ms)</th><th>信息</th><th>快照</th></tr>
            <%= EntityResultListString %>
        </table>
    </asp:View>
    <asp:View ID="ViewSend" runat="server">
        <p><asp:DropDownList ID="DropDownListSendType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListSendType_SelectedIndexChanged">
                <asp:ListItem Value="log" Text="告警日志" />
                <asp:ListItem Value="email" Text="告警邮件" />
            </asp:DropDownList>
            告警对象：<asp:DropDownList ID="DropDownListMonitorAlert" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListMonitorAlert_SelectedIndexChanged" /></p>
        <table>
            <tr><th>时间</th><th>类型</th><th>标题</th><th>内容</th></tr>
            <%= SysLogList %>
        </table>
    </asp:View>
</asp:MultiView>
