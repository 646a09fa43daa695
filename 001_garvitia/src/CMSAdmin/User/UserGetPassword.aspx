<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.User.UserGetPassword" MasterPageFile="~/CMSWeb/Public/Web.Master" %>
<%@ Register Src="~/CMSResource/owncontrol/ValidateCode.ascx" TagName="ValidateCode" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderMaster" runat="server">
    <p>用户名：<asp:TextBox ID="TBUserName" runat="server" /></p>
    <p>注册邮箱：<asp:TextBox ID="TBUserEmail" runat="server" /></p>
    <p>验证码：<uc:ValidateCode ID="theValidateCode" runat="server" /></p>
    <p><asp:Label ID="LabError" runat="server" /></p>
    <asp:Button ID="ButtonGet" runat="server" Text="取回密码" OnClick="ButtonGet_Click" />
</asp:Content>
