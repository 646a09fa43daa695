<%@ Page Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.Mark" MasterPageFile="~/CMSWeb/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="ChildContent" runat="server">
    <ul><%= SiteTypeString %></ul>
    <asp:MultiView ID="theMultiView" runat="server">
        <asp:View ID="ViewDetail" runat="server">
            <h3><%: SelectSiteType %></h3>
            <table><tr><th>网站标题</th><th>域名</th><th>访问量</th><th>类别</th><th>注册日期</th></tr><%= SelectSiteTypeList %></table>
        </asp:View>
        <asp:View ID="ViewDefault" runat="server">
            <h3>访问排行</h3>
            <table><tr><th>网站标题</th><th>域名</th><th>访问量</th><th>类别</th><th>注册日期</th></tr><%= AccessList %></table>
            <h3>最新注册</h3>
            <table><tr><th>网站标题</th><th>域名</th><th>访问量</th><th>类别</th><th>注册日期</th></tr><%= DataList %></table>
        </asp:View>
    </asp:MultiView>
</asp:Content>
