<%@ Control Language="C#" Inherits="_garvitia.CMSResource.SourceCode.User.UserLogin" %>
<%@ Register Src="~/CMSResource/owncontrol/ValidateCode.ascx" TagName="ValidateCode" TagPrefix="uc" %>
<p>
    <asp:Label ID="UserNameLabel" runat="server" AssociatedControlID="UserName" Text="用户名：" />
    <asp:TextBox ID="UserName" runat="server" />
    <asp:RequiredFieldValidator ID="UserNameRequired" runat="server" ControlToValidate="UserName" ErrorMessage="请输入用户名" Display="Dynamic" />
</p>
<p>
    <asp:Label ID="PasswordLabel" runat="server" AssociatedControlID="Password" Text="密码：" />
    <asp:TextBox ID="Password" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="PasswordRequired" runat="server" ControlToValidate="Password" ErrorMessage="请输入密码" Display="Dynamic" />
</p>
<% if (isShowCode) { %>
<p>
    <asp:Label ID="Label1" runat="server" Text="验证码：" />
    <uc:ValidateCode ID="theValidateCode" runat="server" />
</p>
<% } %>
<p><asp:Literal ID="FailureText" runat="server" EnableViewState="false" /></p>
<asp:Button ID="LoginButton" runat="server" Text="登录" OnClick="LoginButton_Click" />
<% if (IsCanReg) { %><a href="/CMSAdmin/User/Register.aspx">注册用户</a><% } %>
<a href="/CMSAdmin/User/UserGetPassword.aspx">忘记密码</a>
