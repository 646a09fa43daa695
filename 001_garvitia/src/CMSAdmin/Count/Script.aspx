<%@ Page Language="C#" Inherits="_garvitia.CMSAdmin.Count.Script" MasterPageFile="~/CMSAdmin/CMSAdmin.Master" %>
<%@ Register Src="~/CMSAdmin/Count/ShowScript.ascx" TagName="ShowScript" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderCMSAdmin" runat="server">
    <p>统计代码：请把下面的脚本放在您网站的所有页面中</p>
    <uc:ShowScript ID="theShowScript" runat="server" />
</asp:Content>
