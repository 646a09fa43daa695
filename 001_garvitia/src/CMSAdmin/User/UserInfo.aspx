<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.UserInfo" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <p>用户名：<asp:Label ID="LabUserName" runat="server" /></p>
    <p>邮箱：<asp:TextBox ID="TBUserEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TBUserEmail" ErrorMessage="请输入邮箱" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TBUserEmail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不对" Display="Dynamic" /></p>
    <asp:Button ID="Button1User" runat="server" Text="修改" OnClick="Button1User_Click" />
</asp:Content>
