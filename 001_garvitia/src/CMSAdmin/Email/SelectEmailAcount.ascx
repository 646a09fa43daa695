<%@ Control Language="C#" Inherits="_garvitia.CMSAdmin.Email.SelectEmailAcount" %>
<asp:CheckBoxList ID="CheckBoxListEmailAcount" runat="server" />
