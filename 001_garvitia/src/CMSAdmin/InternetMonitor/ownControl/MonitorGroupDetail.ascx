<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.ownControl.MonitorGroupDetail" %>
<%@ Register Src="~/CMSAdmin/InternetMonitor/ownControl/DropDownListMonitorGroupGoTo.ascx" TagName="DropDownListMonitorGroupGoTo" TagPrefix="uc" %>
<p>监控组：<uc:DropDownListMonitorGroupGoTo ID="theDropDownListMonitorGroupGoTo" runat="server" />
    <asp:HyperLink ID="HyperLinkList" runat="server" Text="监控对象列表" />
    <asp:HyperLink ID="HyperLinkPing" runat="server" Text="添加Ping监控" />
    <asp:HyperLink ID="HyperLinkWeb" runat="server" Text="添加网页监控" />
    <asp:HyperLink ID="HyperLinkSocket" runat="server" Text="添加TCP端口监控" /></p>
<p>名称：<asp:TextBox ID="TBGroupName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TBGroupName" ErrorMessage="请输入监控组名称" Display="Dynamic" ValidationGroup="MonitorGroup" />
    <asp:Button ID="ButtonEdit" runat="server" Text="修改名称" OnClick="ButtonEdit_Click" ValidationGroup="MonitorGroup" />
    <asp:Button ID="ButtonDel" runat="server" Text="删除监控组" OnClick="ButtonDel_Click" CausesValidation="false" /></p>
<p>服务器：<asp:TextBox ID="TBServer" runat="server" />
    <asp:Button ID="ButtonServer" runat="server" Text="修改服务器" OnClick="ButtonServer_Click" CausesValidation="false" /></p>
<p>类型：<asp:Label ID="LabGroupType" runat="server" />
    线路：<asp:Label ID="LabsrverLine" runat="server" />
    建立时间：<asp:Label ID="LabcreatDate" runat="server" /></p>
<p>运行状态：<asp:Label ID="Labisrun" runat="server" />
    <asp:Button ID="ButtonisRun" runat="server" OnClick="ButtonisRun_Click" CausesValidation="false" />
    激活是否生效：<asp:Label ID="LabactiveType" runat="server" />
    <asp:Button ID="ButtonactiveType" runat="server" OnClick="ButtonactiveType_Click" CausesValidation="false" />
    <asp:Label ID="LabUpdate" runat="server" /></p>
