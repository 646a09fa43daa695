<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.Email.EmailAcountEdit" %>
<p><asp:Label ID="LabModifyType" runat="server" />邮件帐号</p>
<p>邮件帐号：<asp:TextBox ID="TBEmailAccount" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidatorTBEmailAccount" runat="server" ControlToValidate="TBEmailAccount" ErrorMessage="请输入邮件帐号" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidatorTBEmailAccount" runat="server" ControlToValidate="TBEmailAccount" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮件帐号格式不对" Display="Dynamic" /></p>
<p>SMTP服务器：<asp:TextBox ID="TBEmailSMTP" runat="server" /></p>
<p>邮件帐号密码：<asp:TextBox ID="TBEmailPassword" runat="server" TextMode="Password" /></p>
<p>抄送：<asp:TextBox ID="TBEmailCC" runat="server" /></p>
<p><asp:CustomValidator ID="CustomValidator" runat="server" ControlToValidate="TBEmailAccount" OnServerValidate="CustomValidator_ServerValidate" Display="Dynamic" /></p>
<asp:Button ID="ButtonSave" runat="server" Text="保存" OnClick="ButtonSave_Click" />
