<%@ Page Language="C#" Inherits="_garvitia.CMSMaster.FreeDomain._default" MasterPageFile="~/CMSMaster/FreeDomain/FreeDomain.Master" %>
<asp:Content ContentPlaceHolderID="FreeDomainChild" runat="server">
    <p>域名前缀：<asp:TextBox ID="TBDomainName" runat="server" />
        状态：<asp:DropDownList ID="DropDownListDomainStat" runat="server">
            <asp:ListItem Value="-1" Text="全部" />
            <asp:ListItem Value="0" Text="未审核" />
            <asp:ListItem Value="1" Text="自动审核开通" />
            <asp:ListItem Value="2" Text="手工审核开通" />
            <asp:ListItem Value="3" Text="锁定" />
            <asp:ListItem Value="4" Text="审核不通过" />
        </asp:DropDownList>
        <asp:Button ID="ButtonSelect" runat="server" Text="查询" OnClick="ButtonSelect_Click" /></p>
    <p>共 <asp:Label ID="LabCount" runat="server" /> 个域名</p>
    <asp:GridView ID="theGridView" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" OnPageIndexChanging="theGridView_PageIndexChanging">
        <Columns>
            <asp:TemplateField HeaderText="域名">
                <ItemTemplate><a href='Counts.aspx?DomainName=<%# Eval("DomainName") %>'><%# Eval("DomainName") %></a> <a href='<%# FormatDomainName(Eval("DomainName")) %>' target="_blank">【前缀加入黑名单】</a></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="DomainTitle" HeaderText="网站标题" />
            <asp:BoundField DataField="DomainToUrl" HeaderText="转发地址" />
            <asp:TemplateField HeaderText="类别">
                <ItemTemplate><%# FormatSiteType(Eval("SiteTypeKey")) %> <a href='<%# FormatDomainToUrlDeal(Eval("DomainToUrl")) %>' target="_blank">【转发地址加入黑名单】</a></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="用户">
                <ItemTemplate><%# FormatUserID(Eval("UserID")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="状态">
                <ItemTemplate><%# FormatDomainStat(Eval("DomainStat")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate><a href='<%# FormatDomainStatUrl(Eval("DomainStat"), Eval("FreeDomainKey")) %>'><%# FormatDomainStatUrlText(Eval("DomainStat")) %></a><a href='<%# FormatDomainStatUrlNoAduit(Eval("DomainStat"), Eval("FreeDomainKey")) %>'><%# FormatDomainStatUrlTextNoAduit(Eval("DomainStat")) %></a>
                    <a href='Deal.aspx?dealType=Lock&amp;FreeDomainKey=<%# Eval("FreeDomainKey") %>'>【锁定】</a>
                    <a href='Deal.aspx?dealType=Del&amp;FreeDomainKey=<%# Eval("FreeDomainKey") %>'>【删除】</a>
                    <a href='ModifyFreeDomain.aspx?UserID=<%# Eval("UserID") %>&amp;DomainName=<%# Eval("DomainName") %>'>【修改】</a></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Content>
