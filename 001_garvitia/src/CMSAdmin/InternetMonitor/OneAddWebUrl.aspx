<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.InternetMonitor.OneAddWebUrl" MasterPageFile="~/CMSAdmin/InternetMonitor/InternetMonitor.Master" %>
<%@ Register Src="~/CMSAdmin/Email/SelectEmailAcount.ascx" TagName="SelectEmailAcount" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderInternet" runat="server">
    <h3>一步添加网站监控</h3>
    <p>名称：<asp:TextBox ID="TBGroupName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorGroupName" runat="server" ControlToValidate="TBGroupName" ErrorMessage="请输入名称" Display="Dynamic" /></p>
    <p>网址：http://<asp:TextBox ID="TBWebUrlServer" runat="server" />（如 www.example.com）
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorWebUrlServer" runat="server" ControlToValidate="TBWebUrlServer" ErrorMessage="请输入网址" Display="Dynamic" />
        <asp:CustomValidator ID="CustomValidatorServer" runat="server" ControlToValidate="TBWebUrlServer" OnServerValidate="CustomValidatorServer_ServerValidate" Display="Dynamic" /></p>
    <p>告警邮箱：<uc:SelectEmailAcount ID="theSelectEmailAcount" runat="server" /></p>
    <asp:Button ID="ButtonSave" runat="server" Text="添加" OnClick="ButtonSave_Click" />
</asp:Content>
