<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.ModifySite" %>
<%@ Register Src="~/CMSAdmin/Count/ShowScript.ascx" TagName="ShowScript" TagPrefix="uc" %>
<asp:MultiView ID="theMultiView" runat="server">
    <asp:View ID="ViewEdit" runat="server">
        <p>网站名称：<asp:TextBox ID="TBsiteName" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorsiteName" runat="server" ControlToValidate="TBsiteName" ErrorMessage="请输入网站名称" Display="Dynamic" /></p>
        <p>网站地址：<asp:TextBox ID="TBsiteUrl" runat="server" Text="http://" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidatorsiteUrl" runat="server" ControlToValidate="TBsiteUrl" ErrorMessage="请输入网站地址" Display="Dynamic" /></p>
        <p>网站类型：<asp:DropDownList ID="DropDownListSiteType" runat="server" /></p>
        <asp:Button ID="ButtonSave" runat="server" Text="保存" OnClick="Button1_Click" />
    </asp:View>
    <asp:View ID="ViewSctipt" runat="server">
        <p>请把下面的脚本放在您网站的所有页面中：</p>
        <uc:ShowScript ID="theShowScript" runat="server" />
    </asp:View>
</asp:MultiView>
