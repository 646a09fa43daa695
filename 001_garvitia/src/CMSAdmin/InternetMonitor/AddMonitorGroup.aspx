<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.AddMonitorGroup" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <h3>添加监控组</h3>
    <p>监控组名称：<asp:TextBox ID="TBGroupName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorGroupName" runat="server" ControlToValidate="TBGroupName" ErrorMessage="请输入监控组名称" Display="Dynamic" /></p>
    <p>服务器（域名或IP）：<asp:TextBox ID="TBServer" runat="server" /></p>
    <asp:Button ID="ButtonSave" runat="server" Text="添加" OnClick="Button1_Click" />
</asp:Content>
