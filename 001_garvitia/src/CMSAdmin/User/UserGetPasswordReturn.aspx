<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.UserGetPasswordReturn" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<%@ Register Src="~/CMSResource/owncontrol/ValidateCode.ascx" TagName="ValidateCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <asp:MultiView ID="theMultiView" runat="server">
        <asp:View ID="View1" runat="server">
            <p><asp:Label ID="LabMessage" runat="server" /></p>
        </asp:View>
        <asp:View ID="View2" runat="server">
            <p>用户名：<asp:TextBox ID="TBUserName" runat="server" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidatorUserName" runat="server" ControlToValidate="TBUserName" ErrorMessage="请输入用户名" Display="Dynamic" /></p>
            <p>新密码：<asp:TextBox ID="TBUserPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="RequiredFieldValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword" ErrorMessage="请输入新密码" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="RegularExpressionValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword" ValidationExpression="\S{6,20}" ErrorMessage="密码为6到20个字符" Display="Dynamic" /></p>
            <p>确认新密码：<asp:TextBox ID="TBUserPassword1" runat="server" TextMode="Password" />
                <asp:CompareValidator ID="CompareValidatorUserPassword" runat="server" ControlToValidate="TBUserPassword1" ControlToCompare="TBUserPassword" ErrorMessage="两次输入的密码不一样" Display="Dynamic" /></p>
            <p>验证码：<uc:ValidateCode ID="theValidateCode" runat="server" /></p>
            <p><asp:Label ID="LabError" runat="server" /></p>
            <asp:Button ID="Button1" runat="server" Text="修改密码" OnClick="Button1_Click" />
        </asp:View>
    </asp:MultiView>
    <asp:HiddenField ID="HiddenFieldUserID" runat="server" />
</asp:Content>
