<%@ Control Language="C#" Inherits="_garvitia.CMSWeb.FreeDomain.EditDomain" %>
<%@ Register Src="~/CMSResource/owncontrol/ValidateCode.ascx" TagName="ValidateCode" TagPrefix="uc" %>
<p>域名前缀：<asp:TextBox ID="TBDomainName" runat="server" MaxLength="50" />.freesite.example
    <asp:RequiredFieldValidator ID="RequiredFieldValidatorDomainName" runat="server" ControlToValidate="TBDomainName" ErrorMessage="请输入域名前缀" Display="Dynamic" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidatorDomainName" runat="server" ControlToValidate="TBDomainName" ValidationExpression="[A-Za-z0-9\-]{2,50}" ErrorMessage="域名前缀为2到50个字母、数字或减号" Display="Dynamic" /></p>
<p>网站标题：<asp:TextBox ID="TBDomainTitle" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidatorDomainTitle" runat="server" ControlToValidate="TBDomainTitle" ErrorMessage="请输入网站标题" Display="Dynamic" /></p>
<p>网站简介：<asp:TextBox ID="TBDomainNotes" runat="server" TextMode="MultiLine" /></p>
<p>转发地址：<asp:TextBox ID="TBDomainToUrl" runat="server" MaxLength="255" Text="http://" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidatorDomainToUrl" runat="server" ControlToValidate="TBDomainToUrl" ErrorMessage="请输入转发地址" Display="Dynamic" /></p>
<p>是否公开：<asp:DropDownList ID="DropDownListIsPublic" runat="server">
    <asp:ListItem Value="True" Text="公开" />
    <asp:ListItem Value="False" Text="不公开" />
</asp:DropDownList></p>
<p>网站类别：<asp:DropDownList ID="DropDownListSiteType" runat="server" DataTextField="SiteTypeName" DataValueField="SiteTypeKey" /></p>
<p>验证码：<uc:ValidateCode ID="ValidateCode" runat="server" /></p>
<asp:Button ID="ButtonSave" runat="server" Text="提交" OnClick="ButtonSave_Click" />
<p>转发地址符合下列免审核网址的，立即开通：</p>
<table><tr><th>说明</th><th>网址</th></tr><asp:Label ID="LabFreeAuditsUrl" runat="server" /></table>
