<%@ Control Language="C#" Inherits="_garvitia.CMSResource.owncontrol.ValidateCode" %>
<asp:TextBox ID="TBValidateCode" runat="server" MaxLength="4" />
<img src="/CMSResource/owncontrol/ValidateCodeFrame.aspx?isHaveLetter=<%= isHaveLetter.ToString().ToLower() %>" alt="" />
<a href="#" onclick="var i=this.previousElementSibling;i.src=i.src.split('&')[0]+'&r='+Math.random();return false;"><asp:Label ID="LabReflash" runat="server" /></a>
<asp:RequiredFieldValidator ID="RequiredFieldValidatorValidateCode" runat="server" ControlToValidate="TBValidateCode" Display="Dynamic" />
