<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.Reg" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <p>注册免费域名须先登录。域名不得转向违法网站；违反者，管理员可以锁定或删除域名，并把前缀或转发地址加入黑名单。</p>
    <p><a href="RegDomain.aspx">同意并注册免费域名</a></p>
</asp:Content>
