<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorObjectModify" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitotObjectMenu.ascx" TagName="DropDownListMonitotObjectMenu" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitorObjectGoTo.ascx" TagName="DropDownListMonitorObjectGoTo" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/Email/SelectEmailAcount.ascx" TagName="SelectEmailAcount" TagPrefix="uc" %>
<asp:Panel ID="thePanel" runat="server">
    <h3><asp:Label ID="LabMessage" runat="server" /></h3>
    <asp:Panel ID="PanelMonitotObjectMenu" runat="server" Visible="false">
        <uc:DropDownListMonitorObjectGoTo ID="theDropDownListMonitorObjectGoTo" runat="server" />
        <uc:DropDownListMonitotObjectMenu ID="theDropDownListMonitotObjectMenu" runat="server" />
    </asp:Panel>
    <p>名称：<asp:TextBox ID="TBMonitorObjectName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorMonitorObjectName" runat="server" ControlToValidate="TBMonitorObjectName" ErrorMessage="请输入名称" Display="Dynamic" />
        <asp:Button ID="ButtonDel" runat="server" Text="删除监控对象" OnClick="ButtonDel_Click" CausesValidation="false" /></p>
    <p>默认监控对象：<asp:DropDownList ID="DropDownListisDefault" runat="server">
            <asp:ListItem Value="False" Text="非默认" />
            <asp:ListItem Value="True" Text="默认" />
        </asp:DropDownList>
        监控：<asp:DropDownList ID="DropDownListisRun" runat="server">
            <asp:ListItem Value="True" Text="运行" />
            <asp:ListItem Value="False" Text="暂停" />
        </asp:DropDownList></p>
    <p>监控周期（秒）：<asp:TextBox ID="TBMonitorCycle" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorMonitorCycle" runat="server" ControlToValidate="TBMonitorCycle" ErrorMessage="请输入监控周期" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidatorMonitorCycle" runat="server" ControlToValidate="TBMonitorCycle" Type="Integer" MinimumValue="60" MaximumValue="3600" Display="Dynamic" /></p>
    <p>记录周期（分钟）：<asp:TextBox ID="TBMonitorValueRecordCycle" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorMonitorValueRecordCycle" runat="server" ControlToValidate="TBMonitorValueRecordCycle" ErrorMessage="请输入记录周期" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidatorMonitorValueRecordCycle" runat="server" ControlToValidate="TBMonitorValueRecordCycle" Type="Integer" MinimumValue="0" MaximumValue="60" Display="Dynamic" /></p>
    <p>每次监控次数：<asp:TextBox ID="TBTimes" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorTimes" runat="server" ControlToValidate="TBTimes" ErrorMessage="请输入监控次数" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidatorTimes" runat="server" ControlToValidate="TBTimes" Type="Integer" MinimumValue="1" MaximumValue="10" Display="Dynamic" /></p>
    <p>失败次数：<asp:TextBox ID="TBErrrortimes" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorErrrortimes" runat="server" ControlToValidate="TBErrrortimes" ErrorMessage="请输入失败次数" Display="Dynamic" />
        <asp:CompareValidator ID="CompareValidatorErrrortimes" runat="server" ControlToValidate="TBErrrortimes" ControlToCompare="TBTimes" Operator="LessThanEqual" Type="Integer" ErrorMessage="失败次数不能大于监控次数" Display="Dynamic" /></p>
    <p>连续失败几次转为离线：<asp:TextBox ID="TBContinuerrrorcount" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorContinuerrrorcount" runat="server" ControlToValidate="TBContinuerrrorcount" ErrorMessage="请输入连续失败次数" Display="Dynamic" />
        <asp:RangeValidator ID="RangeValidatorContinuerrrorcount" runat="server" ControlToValidate="TBContinuerrrorcount" Type="Integer" MinimumValue="2" MaximumValue="10" Display="Dynamic" /></p>
    <p>建立时间：<asp:Label ID="LabCreatDate" runat="server" /></p>
    <asp:Panel ID="PanelMonitorObjectModify" runat="server">
        <p>离线后重试间隔：<asp:Label ID="LabErrorPauseTime" runat="server" /></p>
    </asp:Panel>
</asp:Panel>
<asp:MultiView ID="theMultiView" runat="server">
    <asp:View ID="ViewList" runat="server">
        <table>
            <tr><th>监控对象</th><th>类型</th><th>运行</th><th>默认</th><th>状态</th><th>最后监控结果</th><th>最后告警</th><th>操作</th></tr>
            <%= MonitorObjectList %>
        </table>
    </asp:View>
    <asp:View ID="ViewPing" runat="server">
        <p>服务器（域名或IP）：<asp:TextBox ID="TBPingServer" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorPingServer" runat="server" ControlToValidate="TBPingServer" ErrorMessage="请输入服务器" Display="Dynamic" />
            <asp:Label ID="LabServer" runat="server" /></p>
    </asp:View>
    <asp:View ID="ViewWebUrl" runat="server">
        <p>网址：http://<asp:TextBox ID="TBWebUrlServer" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorWebUrlServer" runat="server" ControlToValidate="TBWebUrlServer" ErrorMessage="请输入网址" Display="Dynamic" />
            <asp:Label ID="LabWebUrlServer" runat="server" /></p>
    </asp:View>
    <asp:View ID="ViewSocket" runat="server">
        <p>服务器（域名或IP）：<asp:TextBox ID="TBSocketServer" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorSocketServer" runat="server" ControlToValidate="TBSocketServer" ErrorMessage="请输入服务器" Display="Dynamic" />
            端口：<asp:TextBox ID="TBSocketPort" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorSocketPort" runat="server" ControlToValidate="TBSocketPort" ErrorMessage="请输入端口" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidatorSocketPort" runat="server" ControlToValidate="TBSocketPort" ValidationExpression="\d{1,5}" ErrorMessage="端口是数字" Display="Dynamic" />
            <asp:Label ID="LabSocketServer" runat="server" /></p>
    </asp:View>
</asp:MultiView>
<asp:CustomValidator ID="CustomValidatorServer" runat="server" OnServerValidate="CustomValidatorPingServer_ServerValidate" Display="None" />
<asp:Panel ID="PanelSelectEmailAcount" runat="server">
    <p>告警邮箱：<uc:SelectEmailAcount ID="theSelectEmailAcount" runat="server" /></p>
</asp:Panel>
<asp:Button ID="ButtonSave" runat="server" Text="保存" OnClick="ButtonSave_Click" />
<asp:Panel ID="PanelRecord" runat="server" Visible="false">
    <h4>最后监控结果</h4>
    <table>
        <tr><th>线路</th><th>时间</th><th>是否成功</th><th>信息</th></tr>
        <%= EntityResultListString %>
    </table>
    <h4>最后告警</h4>
    <table>
        <%= EntityLogListString %>
    </table>
</asp:Panel>
