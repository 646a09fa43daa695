<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain._default" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <p>免费二级域名：注册一个“前缀.freesite.example”形式的域名，转向您的网站。转发地址在免审核网址中的立即开通，其它的由管理员审核后开通。</p>
    <p><a href="Reg.aspx">注册免费域名</a></p>
</asp:Content>
