<%@ Page Language="C#" Inherits="_garvitia.admin.counts.keywords" MasterPageFile="~/CMSAdmin/Count/count.Master" %>
<%@ Register Src="~/owncontrol/SelectDate.ascx" TagName="SelectDate" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCount" runat="server">
    <p>搜索引擎：<asp:DropDownList ID="DropDownListKeywords" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownListKeywords_SelectedIndexChanged">
        <asp:ListItem Text="所有" Value="所有" />
    </asp:DropDownList></p>
    <uc:SelectDate ID="theSelectDate" runat="server" />
    <asp:HiddenField ID="HFDate" runat="server" />
    <asp:MultiView ID="theMultiView" runat="server">
        <asp:View ID="Viewall" runat="server">
            <table>
                <tr><th>关键词</th><th>总数</th><th>谷歌</th><th>百度</th><th>雅虎</th><th>其他</th><th>比例</th></tr>
                <asp:Label ID="LabHtml" runat="server" />
            </table>
            <asp:Label ID="LabAll" runat="server" />
        </asp:View>
        <asp:View ID="Viewone" runat="server">
            <table>
                <tr><th>关键词</th><th>来源网址</th><th>PV</th><th>比例</th></tr>
                <asp:Label ID="LabkeywordHtml" runat="server" />
            </table>
            <asp:Label ID="LabOne" runat="server" />
        </asp:View>
    </asp:MultiView>
</asp:Content>
