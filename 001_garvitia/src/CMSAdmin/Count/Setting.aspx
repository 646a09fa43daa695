<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.counts.Setting" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/CMSAdmin/ModifySite.ascx" TagName="ModifySite" TagPrefix="uc" %>
<%@ Register Src="~/CMSAdmin/Count/ShowScript.ascx" TagName="ShowScript" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <asp:Panel ID="PanelEdit" runat="server">
        <uc:ModifySite ID="theModifySite" runat="server" />
    </asp:Panel>
    <p>统计代码：</p>
    <uc:ShowScript ID="theShowScript" runat="server" />
    <p>删除<asp:TextBox ID="TextBoxDetail" runat="server" Text="30" Columns="4" />天以前的访问明细
        <asp:RegularExpressionValidator ID="RegularExpressionValidatorDetail" runat="server" ControlToValidate="TextBoxDetail" ValidationExpression="\d+" ErrorMessage="请输入天数" Display="Dynamic" />
        <asp:Button ID="ButtonDetail" runat="server" Text="删除" OnClick="ButtonDetail_Click" /></p>
    <p>删除<asp:TextBox ID="TextBoxTotal" runat="server" Text="365" Columns="4" />天以前的统计数据
        <asp:RegularExpressionValidator ID="RegularExpressionValidatorDetailTotal" runat="server" ControlToValidate="TextBoxTotal" ValidationExpression="\d+" ErrorMessage="请输入天数" Display="Dynamic" />
        <asp:Button ID="ButtonTotal" runat="server" Text="删除" OnClick="ButtonTotal_Click" /></p>
    <p><asp:Button ID="ButtonClear" runat="server" Text="全部数据清零" CausesValidation="false" OnClientClick="return confirm('确定要清除该网站的全部统计数据吗？');" OnClick="ButtonClear_Click" /></p>
</asp:Content>
