<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.EditUserPassword" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <p>旧密码：<asp:TextBox ID="TextBoxOldPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorServer5" runat="server" ControlToValidate="TextBoxOldPassword" ErrorMessage="请输入旧密码" Display="Dynamic" /></p>
    <p>新密码：<asp:TextBox ID="TextBoxNewPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorServer3" runat="server" ControlToValidate="TextBoxNewPassword" ErrorMessage="请输入新密码" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="TextBoxNewPassword" ValidationExpression="\S{6,20}" ErrorMessage="密码为6到20个字符" Display="Dynamic" /></p>
    <p>确认新密码：<asp:TextBox ID="TextBoxNewPassword1" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidatorUserPassword" runat="server" ControlToValidate="TextBoxNewPassword1" ControlToCompare="TextBoxNewPassword" ErrorMessage="两次输入的密码不一样" Display="Dynamic" /></p>
    <p><asp:Label ID="LabeMessage" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="修改密码" OnClick="Button1_Click" />
</asp:Content>
