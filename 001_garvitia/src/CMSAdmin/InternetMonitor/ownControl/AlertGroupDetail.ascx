<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.AlertGroupDetail" %>
<%@ Register Src="~/CMSAdmin/Email/SelectEmailAcount.ascx" TagName="SelectEmailAcount" TagPrefix="uc" %>
<p><asp:HyperLink ID="HyperLinkMonitorAlertAdd" runat="server" Text="添加自定义告警对象" /></p>
<table>
    <tr><th>告警对象</th><th>线路</th><th>属性</th><th>默认</th><th>运行</th><th>操作</th></tr>
    <%= AlertGroupList %>
</table>
<asp:MultiView ID="theMultiView" runat="server">
    <asp:View ID="Viewgroup" runat="server">
        <h4><asp:Label ID="LabeGroupModifyTtiel" runat="server" />自定义告警对象</h4>
        <p>名称：<asp:TextBox ID="TBMonitorAlertName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorMonitorAlertName" runat="server" ControlToValidate="TBMonitorAlertName" ErrorMessage="请输入名称" Display="Dynamic" /></p>
        <p>线路：<asp:DropDownList ID="DropDownListMonitorServerLine" runat="server" /></p>
        <p>当<asp:DropDownList ID="DropDownListProperty" runat="server">
                <asp:ListItem Value="AverageTimeout" Text="平均延时(ms)" />
                <asp:ListItem Value="Maxtimeout" Text="最大延时(ms)" />
                <asp:ListItem Value="Mintimeout" Text="最小延时(ms)" />
                <asp:ListItem Value="SuccessTimes" Text="成功次数" />
                <asp:ListItem Value="ErrorTimes" Text="失败次数" />
            </asp:DropDownList>
            在<asp:TextBox ID="TBAlertValueMin" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorTBAlertValueMin" runat="server" ControlToValidate="TBAlertValueMin" ErrorMessage="请输入最小值" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidatorAlertValueMin" runat="server" ControlToValidate="TBAlertValueMin" ValidationExpression="\d+" ErrorMessage="请输入数字" Display="Dynamic" />
            与<asp:TextBox ID="TBAlertValueMax" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorAlertValueMax" runat="server" ControlToValidate="TBAlertValueMax" ErrorMessage="请输入最大值" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidatorAlertValueMax" runat="server" ControlToValidate="TBAlertValueMax" ValidationExpression="\d+" ErrorMessage="请输入数字" Display="Dynamic" />
            <asp:CompareValidator ID="CompareValidatorAlertValue" runat="server" ControlToValidate="TBAlertValueMax" ControlToCompare="TBAlertValueMin" Operator="GreaterThanEqual" Type="Integer" ErrorMessage="最大值不能小于最小值" Display="Dynamic" />
            之间时告警</p>
        <p>连续符合<asp:TextBox ID="TBAlertSuccessTimes" runat="server" />次后暂停告警
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorAlertSuccessTimes" runat="server" ControlToValidate="TBAlertSuccessTimes" ErrorMessage="请输入次数" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidatorAlertSuccessTimes" runat="server" ControlToValidate="TBAlertSuccessTimes" ValidationExpression="\d+" ErrorMessage="请输入数字" Display="Dynamic" /></p>
        <p>运行：<asp:DropDownList ID="DropDownListIsRun" runat="server">
                <asp:ListItem Value="True" Text="运行" />
                <asp:ListItem Value="False" Text="暂停" />
            </asp:DropDownList>
            发送方式：<asp:DropDownList ID="DropDownListMessageType" runat="server">
                <asp:ListItem Value="3" Text="所有可用都发" />
                <asp:ListItem Value="2" Text="只发邮箱" />
                <asp:ListItem Value="1" Text="只发报警器" />
                <asp:ListItem Value="0" Text="只发系统日志" />
            </asp:DropDownList></p>
        <p>建立时间：<asp:Label ID="LabCreatDate" runat="server" /></p>
        <asp:Panel ID="PanelSelectEmailAcount" runat="server" Visible="false">
            <p>告警邮箱：<uc:SelectEmailAcount ID="theSelectEmailAcount" runat="server" /></p>
        </asp:Panel>
        <asp:Button ID="ButtonGroupSave" runat="server" Text="保存" OnClick="ButtonGroupSave_Click" />
    </asp:View>
    <asp:View ID="Viewacount" runat="server">
        <asp:Panel ID="PanelModifyEmail" runat="server" Visible="false">
            <h4><asp:Label ID="LabStat" runat="server" /></h4>
            <p>邮箱：<asp:RadioButtonList ID="RadioButtonListEmailAcount" runat="server" />
                <asp:Label ID="LabAlertKey" runat="server" /></p>
            <p>启用：<asp:DropDownList ID="DropDownListisActive" runat="server">
                    <asp:ListItem Value="True" Text="启用" />
                    <asp:ListItem Value="False" Text="停用" />
                </asp:DropDownList></p>
            <asp:Panel ID="PanelDefault" runat="server">
                <p>连续告警次数：<asp:TextBox ID="TBContinuErrrorCount" runat="server" Text="3" />
                    <asp:RangeValidator ID="RangeValidatorContinuErrrorCount" runat="server" ControlToValidate="TBContinuErrrorCount" Type="Integer" MinimumValue="1" MaximumValue="100" ErrorMessage="请输入1和100之间的数字" Display="Dynamic" /></p>
            </asp:Panel>
            <p>单次恢复时通知：<asp:DropDownList ID="DropDownListisSendEveryReSuccess" runat="server">
                    <asp:ListItem Value="False" Text="否" />
                    <asp:ListItem Value="True" Text="是" />
                </asp:DropDownList>
                离线恢复时通知：<asp:DropDownList ID="DropDownListisSendReSuccess" runat="server">
                    <asp:ListItem Value="True" Text="是" />
                    <asp:ListItem Value="False" Text="否" />
                </asp:DropDownList></p>
            <p>建立时间：<asp:Label ID="LabAccountCreatDate" runat="server" /></p>
            <asp:CustomValidator ID="CustomValidator" runat="server" OnServerValidate="CustomValidator_ServerValidate" Display="Dynamic" />
            <asp:Button ID="ButtonSave" runat="server" Text="保存" OnClick="ButtonSave_Click" />
        </asp:Panel>
    </asp:View>
    <asp:View ID="Viewtemplate" runat="server">
        <asp:Panel ID="PanelContext" runat="server" Visible="false">
            <h4><asp:Label ID="LabContext" runat="server" /></h4>
            <p>告警对象：<asp:Label ID="LabelMonitorAlertName" runat="server" />
                告警接受帐号：<asp:Label ID="LabContextAlertCountKey" runat="server" /></p>
            <p>告警类型：<asp:DropDownList ID="DropDownListContextType" runat="server" AutoPostBack="true" Visible="false" OnSelectedIndexChanged="DropDownListContextType_SelectedIndexChanged" />
                <asp:Label ID="LabContextType" runat="server" /></p>
            <asp:MultiView ID="MultiViewLCT" runat="server">
                <asp:View ID="ViewLCTDefault" runat="server">
                    <p>可用标签：{GroupName} {MonitorObjectName} {ServerLine} {AlertDateTime} {ResultCurrentErrorCount} {ResultSuccessPer} {ResultAverageTimeout}</p>
                </asp:View>
                <asp:View ID="ViewLCTNODefault" runat="server">
                    <p>可用标签：{GroupName} {MonitorObjectName} {ServerLine} {AlertDateTime} {MonitorAlertName} {MAPropertyName} {MAAlertValueMin} {MAAlertValueMax} {MAResultSuccessTimes}</p>
                </asp:View>
            </asp:MultiView>
            <p>标题：<asp:TextBox ID="TBTemplateTitle" runat="server" Columns="80" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidatorTemplateTitle" runat="server" ControlToValidate="TBTemplateTitle" ErrorMessage="请输入标题" Display="Dynamic" /></p>
            <p>内容：<asp:TextBox ID="TBTemplateContext" runat="server" TextMode="MultiLine" Rows="6" Columns="80" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidatorTemplateContext" runat="server" ControlToValidate="TBTemplateContext" ErrorMessage="请输入内容" Display="Dynamic" /></p>
            <asp:Button ID="ButtonContext" runat="server" Text="保存" OnClick="ButtonContext_Click" />
        </asp:Panel>
    </asp:View>
</asp:MultiView>
