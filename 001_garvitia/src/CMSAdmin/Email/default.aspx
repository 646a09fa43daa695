<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Email._default" MasterPageFile="~/CMSAdmin/Email/Email.Master" %>
<%@ Register Src="~/CMSAdmin/Email/EmailAcountEdit.ascx" TagName="EmailAcountEdit" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderEmail" runat="server">
    <script type="text/javascript">function DelConfirm() { return window.confirm('确定删除该邮件帐号吗？'); }</script>
    <table>
        <tr><th>邮件帐号</th><th>SMTP服务器</th><th>抄送</th><th>操作</th></tr>
        <%= EmailList %>
    </table>
    <uc:EmailAcountEdit ID="theEmailAcountEdit" runat="server" />
</asp:Content>
