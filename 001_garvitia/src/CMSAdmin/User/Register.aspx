<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.Register" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<%@ Register Src="~/CMSResource/owncontrol/ValidateCode.ascx" TagName="ValidateCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <p>用户名：<asp:TextBox ID="TBUserName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorUserName" runat="server" ControlToValidate="TBUserName" ErrorMessage="请输入用户名" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidatorUserName" runat="server" ControlToValidate="TBUserName" ValidationExpression="\w{3,20}" ErrorMessage="用户名为3到20个字母、数字或下划线" Display="Dynamic" /></p>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:Button ID="ButtonCheckUser" runat="server" Text="检查用户名" CausesValidation="false" OnClick="ButtonCheckUser_Click" />
            <asp:Label ID="LabCheckUser" runat="server" Visible="false" />
        </ContentTemplate>
    </asp:UpdatePanel>
    <p>密码：<asp:TextBox ID="TBUserPassword" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword" ErrorMessage="请输入密码" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword" ValidationExpression="\S{6,20}" ErrorMessage="密码为6到20个字符" Display="Dynamic" /></p>
    <p>确认密码：<asp:TextBox ID="TBUserPassword1" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword1" ControlToCompare="TBUserPassword" ErrorMessage="两次输入的密码不一样" Display="Dynamic" /></p>
    <p>邮箱：<asp:TextBox ID="TBUserEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidatorUserEmail" runat="server" ControlToValidate="TBUserEmail" ErrorMessage="请输入邮箱" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidatorUserEmail" runat="server" ControlToValidate="TBUserEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不对" Display="Dynamic" /></p>
    <p>验证码：<uc:ValidateCode ID="theValidateCode" runat="server" /></p>
    <p><asp:Label ID="LabError" runat="server" Visible="false" /></p>
    <asp:Button ID="ButtonReg" runat="server" Text="注册" OnClick="ButtonReg_Click" />
</asp:Content>
